/*
 * Drives the enrolment pages end to end through a signed-in Browser and checks both the HTML
 * returned and the rows left in the database. Most facts call Reset, which empties the enrolment
 * tables and adds year 1 as the active year, then seed their own rows with Browser.Sql. Seeded
 * rows refer to that year by the text '1'. The document fact skips Reset and finds its upload by
 * the largest id. ReportData, Options and Report serve the report facts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class EnrolTests
    {
        /// <summary>Clears the enrolment base data; with a year, 2026届 (1) is added as the active year.</summary>
        internal static void Reset(bool year = true)
        {
            // Rows that refer to others go first: payments before students, students before
            // classes and schools, specialities before their groups, schools before areas.
            // Es_Original is not cleared.
            foreach (string table in new[] { "Es_Charge", "Es_Student", "Es_Class", "Es_Speciality", "Es_SpecialityClass", "Es_Shool", "Es_Area", "Es_Year" })
                Browser.Sql("delete from " + table);
            // Without a year, the base page sends the first fact to the add-year page.
            if (year) Browser.Sql("insert into Es_Year (St_YearId, St_YearName, St_YearTimeStart, St_YearTimeEnd, St_YearStates, St_YearSort) values (1, '2026届', '2026-01-01', '2026-12-31', '激活', 1)");
        }

        private static Page Tab(Browser b, int tab)
        {
            // Loads the base page afresh and posts back its tab strip with the index; the facts
            // use 0 for years, 1 for areas and schools, 2 for speciality groups and specialities,
            // and 3 for classes.
            return b.PostBack(b.Get("Enrol/Eno_Base_1.aspx"), "TabSBase", tab.ToString());
        }

        [Fact]
        public void TheFirstYearStartsTheBaseDataAndASecondCarriesItsDataOver()
        {
            // No year exists, so opening the base page redirects to the page that adds one.
            Reset(false);
            Browser b = Browser.SignedIn();
            Page first = b.Get("Enrol/Eno_Base_1.aspx");
            Assert.EndsWith("/Enrol/Eno_Base_10.aspx", first.Url);
            Page years = b.Click(first, "BtnConfirm", Fields("TxtYearName", "2026届", "RadDateStart", "2026-01-01", "RadDateEnd", "2026-12-31"));
            Assert.EndsWith("/Enrol/Eno_Base_1.aspx", years.Url);
            // The first year is stored but not made active.
            Assert.Contains("<td>2026届</td><td>没激活</td>", years.Html);

            // Year 1's base data, ids 11, 21, 31 and 41 referring to each other, which adding a
            // second year copies.
            Browser.Sql("insert into Es_Area (St_AreaId, St_AreaName, St_AreaYear) values (11, '东区', '1')");
            Browser.Sql("insert into Es_Shool (St_SchoolId, St_SchoolName, St_SchoolPopedom, St_SchoolYear) values (21, '第一中学', '11', '1')");
            Browser.Sql("insert into Es_SpecialityClass (St_SpecialityClassId, St_SpecialityClassName, St_SpecialityClassYear) values (31, '工科', '1')");
            Browser.Sql("insert into Es_Speciality (St_SpecialityId, St_SpecialityClass, St_SpecialityName, St_SpecialityYear) values (41, '31', '机械', '1')");
            Page add = b.Get("Enrol/Eno_Base_10.aspx");
            // Both clicks post the same add page, so the second does not build on the first one's
            // response; a name already used is refused whatever the dates.
            Assert.Contains("该年度名称已经存在", b.Click(add, "BtnConfirm", Fields("TxtYearName", "2026届", "RadDateStart", "2027-01-01", "RadDateEnd", "2027-12-31")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "BtnConfirm", Fields("TxtYearName", "2027届", "RadDateStart", "2027-01-01", "RadDateEnd", "2027-12-31")).Html);
            // The new year takes the next sort value, 2; its id is read back because the copies
            // refer to it.
            string year = Browser.Sql("select St_YearId from Es_Year where St_YearName='2027届' and St_YearSort=2").ToString();
            // The join holds only if the copied school points at the copied area and both carry
            // the new year's id, so the copy remaps references to new rows.
            Assert.Equal("第一中学东区", Browser.Sql("select concat(s.St_SchoolName, a.St_AreaName) from Es_Shool s join Es_Area a on a.St_AreaId=s.St_SchoolPopedom"
                + " where s.St_SchoolYear='" + year + "' and a.St_AreaYear='" + year + "'"));
            // The same holds for the copied speciality and its group.
            Assert.Equal("机械工科", Browser.Sql("select concat(s.St_SpecialityName, c.St_SpecialityClassName) from Es_Speciality s join Es_SpecialityClass c on c.St_SpecialityClassId=s.St_SpecialityClass"
                + " where s.St_SpecialityYear='" + year + "' and c.St_SpecialityClassYear='" + year + "'"));
        }

        [Fact]
        public void AYearIsEditedOnlyOneIsActiveAndOneHoldingDataIsKept()
        {
            // Year 1 is active from Reset; year 2 is added inactive and closed to input.
            Reset();
            Browser.Sql("insert into Es_Year (St_YearId, St_YearName, St_YearTimeStart, St_YearTimeEnd, St_YearStates, St_YearUserStates, St_YearSort, St_Change) values (2, '2027届', '2027-01-01', '2027-12-31', '没激活', '不可录入', 2, '招生人员')");
            Browser b = Browser.SignedIn();
            Page edit = b.Get("Enrol/Eno_Base_11.aspx?ID=2");
            // Activating year 2 while year 1 is active is refused.
            Assert.Contains("只能有一个年度为激活状态", b.Click(edit, "BtnConfirm", Fields("DropState", "激活")).Html);
            // This click posts the original edit page again, so DropState goes as first rendered
            // and the year stays inactive, as the next assertion shows.
            Assert.Contains("CloseAndRebind();", b.Click(edit, "BtnConfirm", Fields("TxtYearName", "2027级", "DropInput", "可录入", "TxtNotes", "秋季")).Html);
            Assert.Equal("2027级没激活可录入秋季", Browser.Sql("select concat(St_YearName, St_YearStates, St_YearUserStates, St_YearRemark) from Es_Year where St_YearId=2"));
            // A class in year 2 counts as data held by that year.
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassYear) values (54, '预留班', '2')");
            // Grid row 1 is the renamed year, as the last assertion shows; each delete posts back
            // a freshly loaded tab so the grid matches the current rows.
            Assert.Contains("该年度中已有数据，不能删除", b.PostBack(Tab(b, 0), "RGdYear", "Command$Delete$1").Html);
            Browser.Sql("delete from Es_Class where St_ClassId=54");
            Assert.DoesNotContain("<td>2027级</td>", b.PostBack(Tab(b, 0), "RGdYear", "Command$Delete$1").Html);
        }

        [Fact]
        public void AreasAndSchoolsAreAddedEditedAndKeptWhileInUse()
        {
            // New areas and schools are filed under the active year 1, which the id lookups below
            // rely on.
            Reset();
            Browser b = Browser.SignedIn();
            Page area = b.Get("Enrol/Eno_Base_6.aspx");
            Assert.Contains("CloseAndRebind();", b.Click(area, "BtnConfirm", Fields("TxtAreaName", "西区")).Html);
            // Posting the same add page with the same name again is refused within the year.
            Assert.Contains("该区域名称已经存在", b.Click(area, "BtnConfirm", Fields("TxtAreaName", "西区")).Html);
            string areaId = Browser.Sql("select St_AreaId from Es_Area where St_AreaName='西区' and St_AreaYear='1'").ToString();
            // The area edit page takes its id as IDD, the school edit page below as ID.
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Base_61.aspx?IDD=" + areaId), "BtnConfirm", Fields("TxtAreaName", "西城区")).Html);

            Page school = b.Get("Enrol/Eno_Base_9.aspx");
            Assert.Contains("CloseAndRebind();", b.Click(school, "BtnConfirm", Fields("DropArea", areaId, "TxtSName", "实验中学")).Html);
            Assert.Contains("已经存在", b.Click(school, "BtnConfirm", Fields("DropArea", areaId, "TxtSName", "实验中学")).Html);
            string schoolId = Browser.Sql("select St_SchoolId from Es_Shool where St_SchoolName='实验中学' and St_SchoolPopedom='" + areaId + "'").ToString();
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Base_8.aspx?ID=" + schoolId), "BtnConfirm", Fields("TxtSName", "实验二中")).Html);

            Page tab = Tab(b, 1);
            // The school row shows its name, the year's name and its area's new name.
            Assert.Contains("<td>实验二中</td><td>2026届</td><td>西城区</td>", tab.Html);
            // An area that has a school cannot be deleted.
            Assert.Contains("该区域中已有数据，不能删除", b.Click(tab, "BtnDelete", Fields("LstArea", areaId)).Html);
            // A student whose St_School holds the school's id blocks deleting it; grid row 0 is
            // the only school.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_School, St_StudentYear) values (64, 'K064', '报考生', '" + schoolId + "', '1')");
            Assert.Contains("该学校中已有学生，不能删除", b.PostBack(tab, "RGrdSchool", "Command$Delete$0").Html);
            Browser.Sql("delete from Es_Student where St_StudentId=64");
            // With the student gone, the same command deletes the school.
            Assert.DoesNotContain("实验二中", b.PostBack(tab, "RGrdSchool", "Command$Delete$0").Html);
        }

        [Fact]
        public void SpecialityClassesAndSpecialitiesAreAddedEditedAndKeptWhileInUse()
        {
            Reset();
            Browser b = Browser.SignedIn();
            Page group = b.Get("Enrol/Eno_Base_2.aspx");
            Assert.Contains("CloseAndRebind();", b.Click(group, "BtnConfirm", Fields("TxtSpsName", "理科")).Html);
            // A group name already used in the year is refused.
            Assert.Contains("该专业大类名称已经存在", b.Click(group, "BtnConfirm", Fields("TxtSpsName", "理科")).Html);
            string groupId = Browser.Sql("select St_SpecialityClassId from Es_SpecialityClass where St_SpecialityClassName='理科'").ToString();
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Base_3.aspx?IDD=" + groupId), "BtnConfirm", Fields("TxtSpsName", "理工")).Html);

            Page speciality = b.Get("Enrol/Eno_Base_4.aspx");
            Assert.Contains("CloseAndRebind();", b.Click(speciality, "BtnConfirm", Fields("DropSpecialtys", groupId, "TxtSpName", "数控")).Html);
            Assert.Contains("该专业名称已经存在", b.Click(speciality, "BtnConfirm", Fields("DropSpecialtys", groupId, "TxtSpName", "数控")).Html);
            string id = Browser.Sql("select St_SpecialityId from Es_Speciality where St_SpecialityName='数控'").ToString();
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Base_5.aspx?ID=" + id), "BtnConfirm", Fields("TxtSpName", "数控技术")).Html);

            Page tab = Tab(b, 2);
            Assert.Contains("<td>数控技术</td><td>2026届</td><td>理工</td>", tab.Html);
            // The group holds a speciality, so deleting it is refused.
            Assert.Contains("该专业大类中已有数据，不能删除", b.Click(tab, "BtnDelSpecialtys", Fields("LstSpecialtys", groupId)).Html);
            // St_SpecialityLogs holds the chosen speciality's id; grid row 0 is the only
            // speciality.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_SpecialityLogs, St_StudentYear) values (65, 'K065', '报考生', '" + id + "', '1')");
            Assert.Contains("该专业中已有学生，不能删除", b.PostBack(tab, "RGrdSpecialty", "Command$Delete$0").Html);
            Browser.Sql("delete from Es_Student where St_StudentId=65");
            // With the student gone, the same command deletes the speciality.
            Assert.DoesNotContain("数控技术", b.PostBack(tab, "RGrdSpecialty", "Command$Delete$0").Html);
        }

        [Fact]
        public void ClassesAreAddedEditedAndNamesKeptUnique()
        {
            Reset();
            Browser b = Browser.SignedIn();
            Page add = b.Get("Enrol/Eno_Base_12.aspx");
            // DropClYear files the new class under year 1.
            Assert.Contains("CloseAndRebind();", b.Click(add, "BtnConfirm", Fields("DropClYear", "1", "TxtClassName", "机电1班")).Html);
            Assert.Contains("该班级名称已经存在", b.Click(add, "BtnConfirm", Fields("DropClYear", "1", "TxtClassName", "机电1班")).Html);
            string id = Browser.Sql("select St_ClassId from Es_Class where St_ClassName='机电1班'").ToString();
            // The class edit page takes its id as IDD and also posts RadBtnState.
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Base_13.aspx?IDD=" + id), "BtnConfirm", Fields("TxtClassName", "机电一班", "RadBtnState", "是")).Html);
            // The renamed class appears as an option on the class tab.
            Assert.Contains(">机电一班</option>", Tab(b, 3).Html);
            Assert.Contains("TxtClassName", b.Get("Enrol/Eno_Base_14.aspx").Html);
        }

        [Fact]
        public void TheClassImportAssignsTheActiveYearsStudentsAndRefusesUnknownNumbers()
        {
            Reset();
            // Both classes share a name: 50 belongs to year 2 and 51 to the active year 1. Exam
            // number K001 also exists in both years (61 and 63), so the import must match the
            // active year's rows. St_Student_Class holds the text 'null', not SQL NULL.
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassState, St_ClassYear) values (50, '机电1班', '是', '2'), (51, '机电1班', '是', '1')");
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_StudentYear, St_Student_Class) values (61, 'K001', '张三', '1', 'null'), (62, 'K002', '李四', '1', 'null'), (63, 'K001', '往届', '2', 'null')");
            Browser b = Browser.SignedIn();
            Page tab = Tab(b, 3);
            // A file named .txt is refused.
            Assert.Contains("只可以选择Excel文件", b.Click(tab, "BtnUpStudent", null, ("FileUpClass", "classes.txt", new byte[] { 1 })).Html);
            byte[] bad = StructureTests.Xls(new[] { "准考证号", "班级名称" }, new[] { "K001", "机电1班" }, new[] { "K999", "机电1班" });
            // One unknown exam number fails the whole sheet: the next assertion finds nobody in
            // class 51, so the valid K001 row was not applied either.
            Assert.Contains("准考证号:K999不存在", b.Click(tab, "BtnUpStudent", null, ("FileUpClass", "classes.xls", bad)).Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Es_Student where St_Student_Class='51'"));
            byte[] quoted = StructureTests.Xls(new[] { "准考证号", "班级名称" }, new[] { "K001", "机电'2班" });
            Assert.Contains("alert('班级名:机电\\u00272班不存在\\n请检查！')", b.Click(tab, "BtnUpStudent", null, ("FileUpClass", "classes.xls", quoted)).Html);
            byte[] good = StructureTests.Xls(new[] { "准考证号", "班级名称" }, new[] { "K001", "机电1班" }, new[] { "K002", "机电1班" });
            Assert.Contains("Excle表导入成功", b.Click(tab, "BtnUpStudent", null, ("FileUpClass", "classes.xls", good)).Html);
            // The active year's K001 and K002, 61 and 62, are filed under class 51, that year's
            // class of the name; 63 is not.
            Assert.Equal("61,62", Browser.Sql("select group_concat(St_StudentId order by St_StudentId) from Es_Student where St_Student_Class='51'"));
            // A class with students cannot be deleted.
            Assert.Contains("该班级中已有学生，不能删除", b.Click(Tab(b, 3), "BtnDelClass", Fields("LstClass", "51")).Html);
        }

        [Fact]
        public void AStudentIsMovedToAnotherClass()
        {
            Reset();
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassState, St_ClassYear) values (51, '机电1班', '是', '1'), (52, '机电2班', '是', '1')");
            // The apostrophe in the name is doubled to stay inside the SQL literal.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_StudentYear, St_Student_Class) values (61, 'K001', 'O''Neil', '1', '51')");
            Browser.Sql("insert into Es_Year (St_YearId, St_YearName, St_YearStates, St_YearSort) values (2, '2027届', '没激活', 2)");
            Browser b = Browser.SignedIn();
            // Choosing year 1 in DropTYear is a postback of that list with the new value in the
            // form.
            Page move = b.PostBack(b.Get("Enrol/Eno_Base_15.aspx"), "DropTYear", "", Fields("DropTYear", "1"));
            Page none = b.Click(move, "BtnSelect", Fields("DropTClass", "51", "TxtStuName", "无此人"));
            // A search matching nobody leaves only a placeholder entry; transferring with it
            // selected is refused as if no student were chosen.
            Assert.Contains("请选择要调班的学生！", b.Click(none, "BtnTransfer", Fields("LstStaySelect", "没有符合条件的结果")).Html);
            move = b.Click(move, "BtnSelect", Fields("DropTClass", "51"));
            // The apostrophe is HTML-encoded in the option text.
            Assert.Contains(">O&#39;Neil(K001)</option>", move.Html);
            // Before a target year is chosen, the target list holds only a placeholder; selecting
            // it is refused and the class stays 51.
            Assert.Contains("请选择学生要调到的班级！", b.Click(move, "BtnTransfer", Fields("LstStaySelect", "61", "DropTGClass", "尚未添加")).Html);
            Assert.Equal("51", Browser.Sql("select St_Student_Class from Es_Student where St_StudentId=61"));
            // Choosing the target year by postback comes before the transfer to class 52 is
            // accepted.
            move = b.PostBack(move, "DropTGYear", "", Fields("DropTGYear", "1"));
            move = b.Click(move, "BtnTransfer", Fields("LstStaySelect", "61", "DropTGClass", "52"));
            Assert.Contains("alert('学生O\\u0027Neil(K001)调到班级机电2班成功！')", move.Html);
            Assert.DoesNotContain("(K001)</option>", move.Html);
            Assert.Equal("52", Browser.Sql("select St_Student_Class from Es_Student where St_StudentId=61"));
        }
    
        [Fact]
        public void ADocumentIsUploadedRenamedDownloadedAndDeleted()
        {
            Browser b = Browser.SignedIn();
            Page upload = b.Get("Enrol/Eno_Original_Upload.aspx");
            // An .exe file is refused.
            Assert.Contains("只可以选择文件", b.Click(upload, "BtnOk", Fields("TxtName", "招生简章"), ("FileUdOriginal", "plan.exe", new byte[] { 1 })).Html);
            byte[] file = { 80, 75, 3, 4, 0, 255, 9 };
            Assert.Contains("CloseAndRebind()", b.Click(upload, "BtnOk", Fields("TxtName", "招生简章", "TextBox2", "初稿"), ("FileUdOriginal", "plan.docx", file)).Html);
            // Es_Original is not cleared between runs, so the newest row of this name is this
            // upload.
            string id = Browser.Sql("select max(St_OriginalId) from Es_Original where St_OriginalName='招生简章'").ToString();

            Page view = b.Get("Enrol/Eno_Original_View.aspx?ID=" + id);
            Assert.Contains("CloseAndRebind();", b.Click(view, "BtnOk", Fields("TxtName", "招生简章2027", "txtRemarks", "定稿")).Html);
            // The view page saves the new name and remark; the stored extension follows the
            // uploaded file name, and hex() of the stored file must equal the uploaded bytes.
            Assert.Equal("招生简章2027定稿.docx504B0304" + "00FF09", Browser.Sql("select concat(St_OriginalName, St_OriginalRemark, St_OriginalTemp, hex(St_OriginalFile)) from Es_Original where St_OriginalId=" + id));

            // A second document, whose name the filter below leaves out.
            b.Click(upload, "BtnOk", Fields("TxtName", "宣传册"), ("FileUdOriginal", "brochure.doc", file));
            Page list = b.Get("Enrol/Eno_Original_1.aspx");
            // Posting back RadAjaxManager1 with Rebind raises its AjaxRequest; the response lists
            // the second document.
            Assert.Contains("<td>宣传册</td>", b.PostBack(list, "RadAjaxManager1", "Rebind").Html);
            // With the end date set to tomorrow, today's uploads fall inside the range, and the
            // name filter narrows the grid.
            Page found = b.Click(list, "BtnSelect", Fields("TxtFileName", "招生简章", "RdpEnd", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
            // Sorting by posting back the filtered page keeps the filter, so the other document
            // stays out.
            Assert.DoesNotContain("<td>宣传册</td>", b.PostBack(found, "RgdOriginal", "Sort$St_OriginalName").Html);
            Assert.Contains("开始时间段不能为空", b.Click(list, "BtnSelect", Fields("RdpStart", "")).Html);
            // RowIndex reads the uploaded document's grid row from the unfiltered list.
            string row = RowIndex(list, "St_OriginalId", id);
            Assert.Contains("<td>招生简章2027</td>", list.Html);
            // Download posts the grid field set to that row index; the body, read as text, begins
            // with the uploaded bytes.
            Assert.StartsWith("PK\u0003\u0004", b.Click(list, "BtnDownload", Fields("RgdOriginal", row)).Html);
            Assert.DoesNotContain("招生简章2027", b.PostBack(list, "RgdOriginal", "Command$Delete$" + row).Html);
            // Eno_Raw renders a form that posts back to itself.
            Assert.Contains("<form method=\"post\" action=\"Eno_Raw.aspx\"", b.Get("Enrol/Eno_Raw.aspx").Html);
        }

        [Fact]
        public void PaymentsAreAddedEditedAndDeletedThePaidTotalAndStateFollowing()
        {
            Reset();
            // K071 owes 3000 less 500 waived, so 2500 settles the fees; nothing is paid yet.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_StudentYear, St_Charge_All, St_derate, St_Actual, St_Charge_State, St_State)"
                + " values (71, 'K071', '王五', '1', '3000', '500', '0', '否', '是')");
            Browser b = Browser.SignedIn();
            // The add page identifies the student by exam number in IDD.
            Page add = b.Get("Enrol/Eno_Pay_Infor_2.aspx?IDD=K071");
            Assert.Contains("缴费金额输入有误", b.Click(add, "btnOk", Fields("txtPayName", "学费", "txtPay", "12a", "txtPayInvo", "F001", "dtpPayTime", "2026-09-01")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnOk", Fields("txtPayName", "学费", "txtPay", "2000", "txtPayInvo", "F001", "dtpPayTime", "2026-09-01")).Html);
            // Invoice number F001 is already taken by the first payment.
            Assert.Contains("缴费发票号已存在", b.Click(add, "btnOk", Fields("txtPayName", "住宿费", "txtPay", "400", "txtPayInvo", "F001", "dtpPayTime", "2026-09-02")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnOk", Fields("txtPayName", "住宿费", "txtPay", "400", "txtPayInvo", "F002", "dtpPayTime", "2026-09-02")).Html);

            Page pay = b.Get("Enrol/Eno_Pay_Infor_1.aspx?ID=71");
            // The second payment is listed with sort 2.
            Assert.Contains("<td>2</td><td>住宿费</td><td>400</td><td>2026-09-02</td><td>F002</td>", pay.Html);
            // Adding a payment already updates the paid total: 2000 + 400 = 2400.
            Assert.Equal("2400", Browser.Sql("select St_Actual from Es_Student where St_StudentId=71"));
            string second = Browser.Sql("select St_ChargeId from Es_Charge where St_ChargeNum='F002'").ToString();
            // The second payment is edited to 500 on its own page, given the payment id and the
            // exam number.
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("Enrol/Eno_Pay_Infor_3.aspx?ID=" + second + "&IDD=K071"), "btnTab1Confirm0", Fields("txtPay", "500")).Html);
            // After btnClear the total reads 2000 + 500 = 2500, equal to the 3000 - 500 due, and
            // the paid-off flag is yes.
            pay = b.Click(b.Get("Enrol/Eno_Pay_Infor_1.aspx?ID=71"), "btnClear");
            Assert.Equal("2500是", Browser.Sql("select concat(St_Actual, St_Charge_State) from Es_Student where St_StudentId=71"));

            // Row 1 is the 500 payment; after deleting it and pressing btnClear again, 2000
            // remains and the flag is back to no.
            b.PostBack(pay, "grdPay", "Command$Delete$1");
            b.Click(b.Get("Enrol/Eno_Pay_Infor_1.aspx?ID=71"), "btnClear");
            Assert.Equal("2000否", Browser.Sql("select concat(St_Actual, St_Charge_State) from Es_Student where St_StudentId=71"));
        }

        [Fact]
        public void TheStudentListShowsAYearsStudentsInBothTabsWithTheirFilters()
        {
            Reset();
            // Year 2 sorts before year 1 and holds every row seeded here.
            Browser.Sql("insert into Es_Year (St_YearId, St_YearName, St_YearStates, St_YearSort) values (2, '2025届', '没激活', 0)");
            Browser.Sql("insert into Es_Area (St_AreaId, St_AreaName, St_AreaYear) values (11, '东区', '2')");
            Browser.Sql("insert into Es_Shool (St_SchoolId, St_SchoolName, St_SchoolPopedom, St_SchoolYear) values (21, '第一中学', '11', '2')");
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassState, St_ClassYear) values (53, '会计1班', '是', '2')");
            // K081 has paid its 3000 in full; K082 has paid 1000 of 3000 and is flagged unpaid.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_Sex, St_School, St_SchoolLog, St_StudentYear, St_Charge_All, St_derate, St_Actual, St_Charge_State, St_State, St_Student_Class)"
                + " values (81, 'K081', '赵六', '男', '21', '第一中学', '2', '3000', '0', '3000', '是', '是', 'null'), (82, 'K082', '钱七', '女', '21', '第一中学', '2', '3000', '0', '1000', '否', '是', 'null')");
            Browser b = Browser.SignedIn();
            Page list = b.Get("Enrol/Eno_InforWrite_1.aspx");
            Assert.Contains("<td>K081</td><td>赵六</td><td>男</td><td>东区</td><td>第一中学</td>", list.Html);
            // The name filter for year 2 keeps only the other student.
            Assert.DoesNotContain(">K081<", b.Click(list, "btnInquire1", Fields("DropAdmYear", "2", "txtName1", "钱")).Html);

            // The strip's second tab shows the fee columns.
            Page fees = b.PostBack(list, "RadTabStrip1", "1");
            // Unpaid students of year 2 in every class: only K082, with due, waived, paid and
            // flag.
            fees = b.Click(fees, "btnInquire2", Fields("DropTheYear", "2", "DropClass", "全部", "DropCroClear", "否"));
            Assert.Contains("<td>K082</td><td>钱七</td><td>3000</td><td>0</td><td>1000</td><td>否</td>", fees.Html);
            Assert.DoesNotContain(">K081<", fees.Html);
            // Payment rows for both students, keyed by exam number.
            Browser.Sql("insert into Es_Charge (St_ChargeId, St_ChargeExam, St_Charge, St_ChargeNum) values (81, 'K081', '3000', 'R81'), (82, 'K082', '1000', 'R82')");
            // Row 0 of the first list is K081; deleting it removes the student and its payment and
            // leaves K082's.
            Assert.DoesNotContain(">K081<", b.PostBack(list, "grdBaseInfor", "Command$Delete$0").Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Es_Student where St_StudentId=81"));
            Assert.Equal("K082", Browser.Sql("select group_concat(St_ChargeExam) from Es_Charge"));
        }

        [Fact]
        public void AStudentIsAddedWithTheFirstPaymentAndItsPaidOffStateFollowsAnEdit()
        {
            Reset();
            // Year 2 holds every base row here; area 13 has no school.
            Browser.Sql("insert into Es_Year (St_YearId, St_YearName, St_YearStates, St_YearSort) values (2, '2027届', '没激活', 2)");
            Browser.Sql("insert into Es_Area (St_AreaId, St_AreaName, St_AreaYear) values (12, '南区', '2')");
            Browser.Sql("insert into Es_Shool (St_SchoolId, St_SchoolName, St_SchoolPopedom, St_SchoolYear) values (22, '第二中学', '12', '2')");
            Browser.Sql("insert into Es_Area (St_AreaId, St_AreaName, St_AreaYear) values (13, '北区', '2')");
            Browser.Sql("insert into Es_SpecialityClass (St_SpecialityClassId, St_SpecialityClassName, St_SpecialityClassYear) values (32, '财经', '2')");
            Browser.Sql("insert into Es_Speciality (St_SpecialityId, St_SpecialityClass, St_SpecialityName, St_SpecialityYear) values (42, '32', '会计', '2')");
            Browser b = Browser.SignedIn();
            Page add = b.Get("Enrol/Eno_Infor_Write_1_0.aspx");
            // The new student's fields; the year, school and speciality lists stay as the page
            // renders them.
            var student = Fields("txtStuName", "孙八", "txtExamNumber", "K091", "txtIDNumber", "110101201001010011", "txtExamTotal", "600", "txtAddress", "南街1号",
                "txtPostcode", "100000", "txtTell", "5550001", "txtFeepayable", "3000", "txtderate", "500", "txtPayName", "学费", "txtPay", "2500", "txtPayNum", "F091");
            // btnCom saves the student with its first payment and closes the window.
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnCom", student).Html);
            student["txtPayNum"] = "F092";
            // btnNext posts the same exam number with a fresh payment number and is refused for
            // the exam number.
            Assert.Contains("此准考证号已存在", b.Click(add, "btnNext", student).Html);
            // The rendered lists gave year 2, its school and speciality 32/42; 2500 paid equals
            // 3000 due less 500 waived, so the flag is yes.
            Assert.Equal("孙八2第二中学3242是2500", Browser.Sql("select concat(St_Name, St_StudentYear, St_SchoolLog, St_Speciality, St_SpecialityLog, St_Charge_State, St_Actual) from Es_Student where St_Exam='K091'"));
            Assert.Equal("1学费2500", Browser.Sql("select concat(St_ChargeSort, St_ChargeNames, St_Charge) from Es_Charge where St_ChargeExam='K091' and St_ChargeNum='F091'"));
            // Another student with a new exam and payment number; paying 2600 exceeds the 2500 due
            // and is refused.
            var other = new Dictionary<string, string>(student) { ["txtExamNumber"] = "K093", ["txtPayNum"] = "F093", ["txtPay"] = "2600" };
            Assert.Contains("实际缴费已超出应缴费用", b.Click(add, "btnCom", other).Html);
            other["txtPay"] = "2500";
            other["dtpPayTime"] = "";
            Assert.Contains("缴费时间不能为空", b.Click(add, "btnCom", other).Html);
            // Neither refusal wrote a student or a payment row.
            Assert.Equal(0L, Browser.Sql("select (select count(*) from Es_Student where St_Exam='K093') + (select count(*) from Es_Charge where St_ChargeExam='K093')"));
            // Choosing area 13 by postback re-renders the form for an area without a school.
            Page north = b.PostBack(add, "dropGraSchool", "", Fields("dropGraSchool", "13"));
            // Without the override, the payment time is posted as the new page renders it.
            other.Remove("dtpPayTime");
            Assert.Contains("CloseAndRebind();", b.Click(north, "btnCom", other).Html);
            // The school name is empty, since area 13 has no school; 2500 settles the fees.
            Assert.Equal("|是", Browser.Sql("select concat(St_SchoolLog, '|', St_Charge_State) from Es_Student where St_Exam='K093'"));

            string id = Browser.Sql("select St_StudentId from Es_Student where St_Exam='K091'").ToString();
            Page edit = b.Get("Enrol/Eno_Infor_Write_1_1.aspx?ID=" + id);
            Assert.Contains("value=\"孙八\"", edit.Html);
            // Only the phone changes; the other fields go as rendered, so the flag and total stay.
            Assert.Contains("CloseAndRebind();", b.Click(edit, "btnOk", Fields("txtTell", "5550002")).Html);
            Assert.Equal("5550002是2500", Browser.Sql("select concat(St_Phone, St_Charge_State, St_Actual) from Es_Student where St_Exam='K091'"));
            // Each click posts the same edit page, so earlier changes are not carried; 2600
            // exceeds the 2500 due.
            Assert.Contains("实际缴费已超出应缴费用", b.Click(edit, "btnOk", Fields("txtPay", "2600")).Html);
            // Lowering the paid amount to 2000 leaves 500 owing, so the flag turns no.
            Assert.Contains("CloseAndRebind();", b.Click(edit, "btnOk", Fields("txtPay", "2000")).Html);
            Assert.Equal("否2000", Browser.Sql("select concat(St_Charge_State, St_Actual) from Es_Student where St_Exam='K091'"));

            // With the student's payments removed, the edit page takes a new first payment, which
            // must have a time.
            Browser.Sql("delete from Es_Charge where St_ChargeExam='K091'");
            edit = b.Get("Enrol/Eno_Infor_Write_1_1.aspx?ID=" + id);
            var payment = Fields("txtPayName", "学费", "txtPay", "2500", "txtPayNum", "F095", "dtpPayTime", "");
            Assert.Contains("缴费时间不能为空", b.Click(edit, "btnOk", payment).Html);
            payment["dtpPayTime"] = "2026-09-05";
            Assert.Contains("CloseAndRebind();", b.Click(edit, "btnOk", payment).Html);
            // The new payment gets sort 1 and restores the paid total to 2500.
            Assert.Equal("1学费2500F095", Browser.Sql("select concat(St_ChargeSort, St_ChargeNames, St_Charge, St_ChargeNum) from Es_Charge where St_ChargeExam='K091'"));
            Assert.Equal("是2500", Browser.Sql("select concat(St_Charge_State, St_Actual) from Es_Student where St_Exam='K091'"));
        }

        /// <summary>The active year with two areas, schools, specialities and classes, three students and their payments.</summary>
        private static void ReportData()
        {
            Reset();
            // Two areas with one school each: 21 in area 11, 22 in area 12.
            Browser.Sql("insert into Es_Area (St_AreaId, St_AreaName, St_AreaYear) values (11, '东区', '1'), (12, '西区', '1')");
            Browser.Sql("insert into Es_Shool (St_SchoolId, St_SchoolName, St_SchoolPopedom, St_SchoolYear) values (21, '第一中学', '11', '1'), (22, '第二中学', '12', '1')");
            Browser.Sql("insert into Es_SpecialityClass (St_SpecialityClassId, St_SpecialityClassName, St_SpecialityClassYear) values (31, '工科', '1')");
            Browser.Sql("insert into Es_Speciality (St_SpecialityId, St_SpecialityClass, St_SpecialityName, St_SpecialityYear) values (41, '31', '机械', '1'), (42, '31', '电子', '1')");
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassYear) values (51, '机械1班', '1'), (52, '电子1班', '1')");
            // K091 (score 600) and K092 (500) are at school 21 and in class 51; K093 (400) is at
            // school 22 and in class 52. K091 and K093 chose speciality 41. K092 owes 3000 - 500 -
            // 1000 = 1500.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_School, St_SchoolLog, St_Speciality, St_SpecialityLog, St_GradeAll, St_StudentYear, St_Student_Class,"
                + " St_Charge_All, St_derate, St_Actual, St_Charge_State, St_State, St_Time) values"
                + " (91, 'K091', '张一', '21', '第一中学', '31', '41', '600', '1', '51', '3000', '0', '3000', '是', '是', '2026-09-01'),"
                + " (92, 'K092', '李二', '21', '第一中学', '31', '42', '500', '1', '51', '3000', '500', '1000', '否', '是', '2026-09-01'),"
                + " (93, 'K093', '王三', '22', '第二中学', '31', '41', '400', '1', '52', '3000', '0', '0', '否', '是', '2026-09-02')");
            // K091's 3000 is split into payments of 2000 and 1000, K092's 1000 is one payment, and
            // K093 has none.
            Browser.Sql("insert into Es_Charge (St_ChargeId, St_ChargeSort, St_ChargeExam, St_ChargeNames, St_Charge, St_ChargeNum, St_ChargeTime) values"
                + " (1, '1', 'K091', '学费', '2000', 'R1', '2026-09-01'), (2, '2', 'K091', '住宿费', '1000', 'R2', '2026-09-03'), (3, '1', 'K092', '学费', '1000', 'R3', '2026-09-01')");
        }

        private static string Options(Page page, string list)
        {
            // The markup of one select up to its first closing tag, so assertions look at that
            // list alone; name must be the tag's first attribute.
            return Regex.Match(page.Html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        }

        /// <summary>A report's URL as the launcher opens it: its title, then each filter's name and value.</summary>
        private static string Report(string page, string title, params string[] filters)
        {
            // Two report pages read the title as queryString1, the rest as queryString2. Title and
            // values are escaped, so an & survives: Report("Eno_Reports_3.aspx", "a&b",
            // "St_StudentYear", "1") gives
            // Enrol/Eno_Reports_3.aspx?queryString2=a%26b&St_StudentYear=1.
            page += (page == "Eno_Reports_11.aspx" || page == "Eno_Reports_9.aspx" ? "?queryString1=" : "?queryString2=") + Uri.EscapeDataString(title);
            for (int i = 0; i < filters.Length; i += 2) page += "&" + filters[i] + "=" + Uri.EscapeDataString(filters[i + 1]);
            return "Enrol/" + page;
        }

        [Fact]
        public void TheReportLauncherCascadesAndItsStudentListShowsOneArea()
        {
            ReportData();
            Browser b = Browser.SignedIn();
            Page launcher = b.Get("Enrol/Eno_Reports_1.aspx");
            // The launcher's start date is pre-filled with the start of the active year that Reset
            // added.
            Assert.Contains("id=\"DtpDataStart\" value=\"2026-01-01\"", launcher.Html);
            // Choosing area 11 by postback limits the school list to that area's school.
            string schools = Options(b.PostBack(launcher, "DropRegional", "", Fields("DropRegional", "11")), "DropSchool");
            Assert.Contains(">第一中学</option>", schools);
            Assert.DoesNotContain(">第二中学</option>", schools);

            Page list = b.Get(Report("Eno_Reports_11.aspx", "2026届春&秋学生信息", "St_StudentYear", "1", "St_SchoolPopedom", "11",
                "St_TimeStart", "2026-01-01", "St_TimeEnd", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
            // The & in the title comes back HTML-encoded.
            Assert.Contains("2026届春&amp;秋学生信息", list.Html);
            Assert.Contains("<td>91</td><td>K091</td><td>张一</td>", list.Html);
            Assert.Contains("<td>东区</td>", list.Html);
            // K093 belongs to area 12 and is left out.
            Assert.DoesNotContain("K093", list.Html);
            Assert.DoesNotContain("家长姓名一", list.Html);
            // A column the page leaves out shows up in the export.
            Assert.Contains("家长姓名一", b.Click(list, "btnTabExport").Html);
            // A year with no students gives the no-data message.
            Assert.Contains("没有可以查询的数据", b.Get(Report("Eno_Reports_11.aspx", "2026届学生信息", "St_StudentYear", "9")).Html);

            // A student's card, by student id, shows the name and speciality.
            Page card = b.Get("Enrol/Eno_Reports_1_0.aspx?ID=91");
            Assert.Contains("张一", card.Html);
            Assert.Contains("机械", card.Html);
        }

        [Fact]
        public void TheStatisticsCountApplicantsPerSchoolSpecialityAndArea()
        {
            ReportData();
            Browser b = Browser.SignedIn();
            Page schools = b.Get(Report("Eno_Reports_3.aspx", "春&秋毕业学校统计", "St_StudentYear", "1"));
            Assert.Contains("春&amp;秋毕业学校统计", schools.Html);
            // School 21 has 2 of 3 students, mean score (600 + 500) / 2 = 550 and share 66.67%;
            // school 22 has 1, 400 and 33.33%.
            Assert.Contains("<td>第一中学</td><td>2</td><td>550</td><td>66.67%</td>", schools.Html);
            Assert.Contains("<td>第二中学</td><td>1</td><td>400</td><td>33.33%</td>", schools.Html);
            Assert.Contains("<td>总人数：3</td>", schools.Html);
            Page specialities = b.Get(Report("Eno_Reports_4.aspx", "专业统计", "St_StudentYear", "1"));
            // Speciality 41 has K091 and K093: 2 students, mean (600 + 400) / 2 = 500, 66.67%.
            Assert.Contains("<td>工科</td><td>机械</td><td>2</td><td>500</td><td>66.67%</td>", specialities.Html);
            Page areas = b.Get(Report("Eno_Reports_5.aspx", "春&秋区域统计", "St_StudentYear", "1", "St_SchoolPopedom", "12"));
            Assert.Contains("春&amp;秋区域统计", areas.Html);
            // Filtering to area 12 leaves K093 alone, so its share is 100.00% and area 11 is
            // absent.
            Assert.Contains("<td>西区</td><td>1</td><td>400</td><td>100.00%</td>", areas.Html);
            Assert.DoesNotContain("东区", areas.Html);
            Assert.Contains("没有可以查询的数据", b.Get(Report("Eno_Reports_5.aspx", "区域统计", "St_StudentYear", "9")).Html);
        }

        [Fact]
        public void TheClassFeeReportShowsDueAndOwedOfTheChosenClasses()
        {
            ReportData();
            Browser b = Browser.SignedIn();
            Page choose = b.Get("Enrol/Eno_Reports_6.aspx");
            // Adding class 51 moves it into the chosen list LstClass1.
            Assert.Contains("value=\"51\">机械1班</option>", Options(b.Click(choose, "BtnAdd", Fields("LstClass", "51")), "LstClass1"));

            Page fees = b.Get("Enrol/Eno_Reports_8.aspx?banjihao=51");
            // Columns are exam number, name, class, due, waived, paid, owed and flag; K092 owes
            // 3000 - 500 - 1000 = 1500, and K091 owes nothing.
            Assert.Contains("<td>K092</td><td>李二</td><td>机械1班</td><td>3000</td><td>500</td><td>1000</td><td>1500</td><td>否</td>", fees.Html);
            Assert.Contains("<td>K091</td><td>张一</td><td>机械1班</td><td>3000</td><td>0</td><td>3000</td><td>0</td><td>是</td>", fees.Html);
            Assert.DoesNotContain("K093", fees.Html);
            Page none = b.Get("Enrol/Eno_Reports_8.aspx?banjihao=");
            // With no class given, the page asks for one and stays at the same address.
            Assert.Contains("请选择班级", none.Html);
            Assert.EndsWith("banjihao=", none.Url);

            Page payments = b.Get("Enrol/Eno_Reports_1_1.aspx?ID=K091");
            Assert.Contains("<td>2</td><td>住宿费</td><td>1000</td><td>2026-09-03</td><td>R2</td>", payments.Html);
            // K091's payments total 2000 + 1000 = 3000.
            Assert.Contains("总金额：3000", payments.Html);
        }

        [Fact]
        public void ThePaymentReportListsAClassesPaymentsWithTheirSum()
        {
            ReportData();
            Browser b = Browser.SignedIn();
            // Class 51 in year 1 with a name filter that only K092 matches: its single payment and
            // a total of 1000.
            Page payments = b.Get(Report("Eno_Reports_9.aspx", "2026届缴费信息", "St_StudentYear", "1", "St_Student_Class", "51", "St_Name", "李"));
            Assert.Contains("<td>K092</td><td>李二</td><td>机械1班</td><td>学费</td><td>1000</td><td>2026-09-01</td><td>R3</td>", payments.Html);
            Assert.Contains("总金额：1000", payments.Html);
            Assert.DoesNotContain("K091", payments.Html);
            // Exporting on the XML report page answers with CancelEdit().
            Assert.Contains("CancelEdit();", b.Click(b.Get("Enrol/Eno_Reports_7.aspx"), "btnTab1Export0").Html);
        }

        [Fact]
        public void TheXmlReportShowsAColumnForEachFieldOfItsRows()
        {
            // St_1.xml, under the site folder named by SRMP_SITE or else web, feeds the XML
            // report; the test replaces it and restores it in finally, even when an assertion
            // fails.
            string file = Path.Combine(Environment.GetEnvironmentVariable("SRMP_SITE") ?? "web", "Enrol", "St_1.xml");
            string shipped = File.ReadAllText(file);
            File.WriteAllText(file, "<St_1><学生 准考证号=\"K101\" 姓名=\"周一\" /><学生 准考证号=\"K102\" 姓名=\"吴二\" /></St_1>");
            try
            {
                Page report = Browser.SignedIn().Get("Enrol/Eno_Reports_7.aspx");
                // Each attribute of a row element becomes a column, headed by the attribute's name
                // in the order the rows give.
                Assert.Contains("<th>准考证号</th><th>姓名</th>", report.Html);
                Assert.Contains("<td>K101</td><td>周一</td>", report.Html);
                Assert.Contains("<td>K102</td><td>吴二</td>", report.Html);
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }
    }
}
