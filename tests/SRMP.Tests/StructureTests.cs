using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class StructureTests
    {
        /// <summary>The tree path of the node with this text (the argument of its Click postback).</summary>
        private static string NodePath(Page tree, string text)
        {
            // Takes the digits and underscores after "Click$" in the node's postback argument, up
            // to the node text, which may be wrapped in <b>. The text goes into the pattern
            // unescaped, so it must hold no regex metacharacters. With no match the result is "",
            // giving a bare "Expand$" or "Click$".
            return Regex.Match(tree.Html, @"Click\$([0-9_]+)[^>]*>(<b>)?" + text + "<").Groups[1].Value;
        }

        /// <summary>
        /// Builds an .xls workbook in memory. Each inner array becomes one row of string cells, the
        /// first being the header.
        /// </summary>
        internal static byte[] Xls(params string[][] rows)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            MemoryStream file = new MemoryStream();
            book.Write(file);
            return file.ToArray();
        }

        /// <summary>
        /// Unit numbers are category * 10 + position + 1. For example, Unit(702, ..., "有人组织",
        /// "空组织") yields 7021 and 7022, which later lines use directly.
        /// </summary>
        private static void Unit(int category, string categoryName, params string[] units)
        {
            Browser.Sql("insert into Os_OrganizationalStructure values (" + category + ", '" + categoryName + "', '否', '')");
            for (int i = 0; i < units.Length; i++)
                Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, Established, History) values ("
                    + (category * 10 + i + 1) + ", '" + units[i] + "', " + category + ", '2020-09-01', '否')");
        }

        /// <summary>
        /// History 否 is a current membership and 是 a former one.
        /// </summary>
        private static void Member(int id, string log, int unit, string history = "否")
        {
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, AddTime, History) values ("
                + id + ", '" + log + "', " + unit + ", '2021-09-01', '" + history + "')");
        }

        [Fact]
        public void ACategoryUnitAndMemberAddedInThePopupsShowInTheTree()
        {
            Browser.AddUser("s701", "组织教工", "");
            Browser b = Browser.SignedIn();
            Page add = b.Get("Structure/Str_Manage_6.aspx");
            // The name is new, so this refusal rests on rbtnAdministrator being 是.
            Assert.Contains("行政类别已存在", b.Click(add, "btnConfirm", Fields("txtTypeName", "第二行政", "rbtnAdministrator", "是")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnConfirm", Fields("txtTypeName", "教学单位", "rbtnAdministrator", "否")).Html);
            string category = Browser.Sql("select OrganizationalStructureNo from Os_OrganizationalStructure where OrganizationalStructureName='教学单位'").ToString();

            Page unit = b.Get("Structure/Str_Manage_7.aspx?OrganizationalStructureNo=" + category);
            Assert.Contains("CloseAndRebind();", b.Click(unit, "btnSure", Fields("txtStructureName", "计算机系", "dtpTime", "2026-09-01")).Html);
            // EndTime is null picks the live unit if a dissolved one shares the name.
            string unitNo = Browser.Sql("select StructureNo from Os_Structure where StructureName='计算机系' and EndTime is null").ToString();

            Page people = b.Get("Structure/Str_Manage_9.aspx?StructureNo=" + unitNo);
            people = b.Click(people, "btnAdd", Fields("lstSelectionPop", "s701"));
            Assert.Matches("lstSelectedPop[^/]*<option[^>]*value=\"s701\"", people.Html);
            // btnAdd only moves s701 into lstSelectedPop. The membership is stored on btnSure with
            // an add time.
            Assert.Contains("CloseAndRebind();", b.Click(people, "btnSure", Fields("dtpAddTime", "2026-09-02")).Html);

            Page tree = b.Get("Structure/Str_Manage_1.aspx");
            // The category must be expanded first; before that its unit node is not in the tree
            // HTML and NodePath finds nothing.
            tree = b.PostBack(tree, "RadTreeView1", "Expand$" + NodePath(tree, "教学单位"));
            tree = b.PostBack(tree, "RadTreeView1", "Click$" + NodePath(tree, "计算机系"));
            Assert.Contains("组织教工", tree.Html);
            // Clicking node 0 drops s701 from the list, so members are listed per clicked node.
            Assert.DoesNotContain("组织教工", b.PostBack(tree, "RadTreeView1", "Click$0").Html);
        }

        [Fact]
        public void AUnitWithMembersOrACategoryWithUnitsIsNotDeleted()
        {
            Unit(702, "删除类别", "有人组织", "空组织");
            Member(7021, "admin", 7021);
            Browser b = Browser.SignedIn();
            Page tree = b.Get("Structure/Str_Manage_1.aspx");
            tree = b.PostBack(tree, "RadTreeView1", "Expand$" + NodePath(tree, "删除类别"));
            // Deletion is posted through RadAjaxManager1 with "delete". The selected node's path
            // goes in the RadTreeView1 field.
            Page refused = b.PostBack(tree, "RadAjaxManager1", "delete", Fields("RadTreeView1", NodePath(tree, "有人组织")));
            Assert.Contains("该组织存在人员，删除失败！", refused.Html);
            Assert.Contains("组织大类里面含有组织，删除失败！", b.PostBack(tree, "RadAjaxManager1", "delete", Fields("RadTreeView1", NodePath(tree, "删除类别"))).Html);

            Assert.Contains("删除成功！", b.PostBack(tree, "RadAjaxManager1", "delete", Fields("RadTreeView1", NodePath(tree, "空组织"))).Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_Structure where StructureNo=7022"));
            Assert.Equal(1L, Browser.Sql("select count(*) from Os_Structure where StructureNo=7021"));
        }

        [Fact]
        public void ATransferClosesTheMembershipAndOpensOneInTheNewUnitWithItsPositions()
        {
            Unit(703, "流动类别", "原组织", "新组织");
            Browser.Sql("insert into Os_DepartmentJob values (7031, '讲师', '否', 703), (7032, '教研室主任', '否', 703)");
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (7039, '人事处', 1, '否')");
            Browser.AddUser("s703", "流动教工", "");
            Member(7031, "s703", 7031);
            // A second membership in another category, so the detail page must show units beyond
            // the one opened.
            Member(7039, "s703", 7039);
            Browser b = Browser.SignedIn();

            // ID is a StructureTeacherId, not a user id.
            Page detail = b.Get("Structure/StructureManage3.aspx?ID=7031");
            Assert.Contains("流动教工—详细资料", detail.Html);
            Assert.Contains("人事处", detail.Html);

            Page move = b.Get("Structure/StructureManage4.aspx?ID=7031");
            move = b.Click(move, "btnAdd", Fields("lstAlljob", "讲师"));
            move = b.Click(move, "btnAdd", Fields("lstAlljob", "教研室主任"));
            Page moved = b.Click(move, "btnSure", Fields("dropAddDepartment", "7032", "dtpFlowTime", "2026-10-01"));
            Assert.Contains("CloseAndRebind();", moved.Html);
            // The old row 7031 is closed: History becomes 是 and LeaveTime takes the form's flow
            // date, so the result is "是" followed by that date.
            Assert.Equal("是2026-10-01", Browser.Sql("select concat(History, date(LeaveTime)) from Os_StructureTeacher where StructureTeacherId=7031"));
            // The transfer opens a new current row in unit 7032. Its positions are kept in the
            // order added, each followed by ';', giving "讲师;教研室主任;".
            Assert.Equal("讲师;教研室主任;", Browser.Sql("select Position from Os_StructureTeacher where TeachersNo='s703' and StructureNo=7032 and History='否' and LeaveTime is null"));
        }

        [Fact]
        public void AUnitIsDissolvedOnlyWithoutCurrentMembers()
        {
            Unit(704, "结束类别", "待结束组织");
            Member(7041, "admin", 7041);
            Browser b = Browser.SignedIn();
            Page end = b.Get("Structure/Str_Manage_8.aspx?StructureNo=7041");
            var fields = Fields("dtpEndTime", "2026-12-01", "txtEndCause", "合并", "txtRemarks", "并入新系");
            Assert.Contains("该组织内还存在人员,结束组织失败！", b.Click(end, "btnSure", fields).Html);

            // A row with History 是 no longer counts as a current member.
            Browser.Sql("update Os_StructureTeacher set History='是' where StructureTeacherId=7041");
            Assert.Contains("CloseAndRebind();", b.Click(end, "btnSure", fields).Html);
            Page detail = b.Get("Structure/Str_Manage5.aspx?StructureNo=7041");
            Assert.Contains("结束类别", detail.Html);
            Assert.Contains("结束原因：合并备注：并入新系", detail.Html);
            Assert.Equal("是", Browser.Sql("select History from Os_Structure where StructureNo=7041 and EndTime='2026-12-01'"));
        }

        [Fact]
        public void ACategorysPositionsAreAddedAndDeleted()
        {
            Unit(705, "职位类别");
            Browser b = Browser.SignedIn();
            Page jobs = b.Get("Structure/Str_Manage_10.aspx?OrganizationalStructureNo=705");
            Assert.Contains("请输入职位名称！", b.Click(jobs, "btnAdd", Fields("txtAddJob", "")).Html);
            jobs = b.Click(jobs, "btnAdd", Fields("txtAddJob", "系主任"));
            string job = Browser.Sql("select JobId from Os_DepartmentJob where JobName='系主任' and JobDepartment=705").ToString();
            Assert.Matches("lstSelectedJob[^/]*<option value=\"" + job + "\">系主任</option>", jobs.Html);
            jobs = b.Click(jobs, "btnDelete", Fields("lstSelectedJob", job));
            Assert.DoesNotContain("系主任", jobs.Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_DepartmentJob where JobId=" + job));
        }

        [Fact]
        public void AUnitsPeopleListHoldsFormerMembersAndFilters()
        {
            Unit(706, "人员类别", "人员组织");
            Browser.AddUser("s706a", "现任教工", "");
            Browser.AddUser("s706b", "前任教工", "");
            Member(7061, "s706a", 7061);
            Member(7062, "s706b", 7061, "是");
            Browser b = Browser.SignedIn();
            Page people = b.Get("Structure/Str_Manage_11.aspx?StructureNo=7061");
            Assert.Contains("现任教工", people.Html);
            Assert.Contains("前任教工", people.Html);
            Page found = b.Click(people, "btnSelect", Fields("txtTeacherName", "前任"));
            Assert.DoesNotContain("现任教工", found.Html);
            Assert.Contains("前任教工", found.Html);
        }

        [Fact]
        public void TheStaffImportReportsNumbersInUseAndAddsNewStaff()
        {
            Browser b = Browser.SignedIn();
            Page list = b.Get("Structure/Per_Manage_1.aspx");
            string[] header = { "教工号", "教师名称", "教师状态", "教师编制", "备注" };
            // The upload is a (field, file name, bytes) tuple.
            Assert.Contains("只可以选择Excel文件", b.Click(list, "btnTabFormFile", null, ("inptFlie", "staff.txt", new byte[] { 1 })).Html);

            byte[] clash = Xls(header, new[] { "s707a", "导入教工甲", "在职", "在编", "" }, new[] { "admin", "管理员", "在职", "在编", "" });
            Assert.Contains("教工号:admin已存在", b.Click(list, "btnTabFormFile", null, ("inptFlie", "staff.xls", clash)).Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_User where Eo_UserLog='s707a'"));

            byte[] fresh = Xls(header, new[] { "s707a", "导入教工甲", "在职", "在编", "甲" }, new[] { "s707b", "导入教工乙", "退休", "不在编", "" });
            Page imported = b.Click(list, "btnTabFormFile", null, ("inptFlie", "staff.xls", fresh));
            Assert.Contains("Excle表导入成功!", imported.Html);
            Assert.Contains("导入教工乙", imported.Html);
            Assert.Equal("退休不在编", Browser.Sql("select concat(Eo_UserState, Eo_UserWeave) from Os_User where Eo_UserLog='s707b'"));
        }

        [Fact]
        public void TheExportHoldsTheFilteredStaff()
        {
            Browser.AddUser("s708a", "导出教工", "");
            Browser.AddUser("s708b", "其他导出", "");
            Browser.Sql("update Os_User set Eo_UserRemarks='导出备注' where Eo_UserLog='s708a'");
            Browser b = Browser.SignedIn();
            Page file = b.Click(b.Get("Structure/Per_Manage_1.aspx"), "btnTabExportData", Fields("txtName", "导出教工"));
            Assert.Contains("<Data ss:Type=\"String\">教工号</Data>", file.Html);
            // '.' stops at a newline here, so the number, name and remark cells must sit on one
            // line of the XML output, in that order.
            Assert.Matches("<Data ss:Type=\"String\">s708a</Data>.*<Data ss:Type=\"String\">导出教工</Data>.*<Data ss:Type=\"String\">导出备注</Data>", file.Html);
            Assert.DoesNotContain("s708b", file.Html);
        }

        [Fact]
        public void StaffAreAddedWithAFreeNumberAndDeletedFromTheListOutsideAUnit()
        {
            Browser b = Browser.SignedIn();
            Page add = b.Get("Structure/Per_Manage_4.aspx");
            Assert.Contains("已存在相同的教工号", b.Click(add, "btnConfirm", Fields("txtLog", "admin", "txtName", "重号")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnConfirm", Fields("txtLog", "s709", "txtName", "新增教工", "drpZState", "不在编")).Html);
            Assert.Equal("不在编", Browser.Sql("select Eo_UserWeave from Os_User where Eo_UserLog='s709'"));

            Page list = b.Get("Structure/Per_Manage_1.aspx");
            list = b.Click(list, "btnTabConfirm", Fields("txtLog", "s709"));
            // The row index is taken from the grid filtered to s709, before the membership is
            // added. Both delete postbacks reuse it.
            string row = Regex.Match(list.Html, "data-index=\"(\\d+)\" data-key-Eo_UserId=\"[0-9]+\"").Groups[1].Value;
            Member(7091, "s709", 1);
            Assert.Contains("用户存在组织关系,无法删除！", b.PostBack(list, "grdDataShow", "Command$Delete$" + row).Html);
            Browser.Sql("update Os_StructureTeacher set History='是' where StructureTeacherId=7091");
            list = b.PostBack(list, "grdDataShow", "Command$Delete$" + row);
            Assert.DoesNotContain("新增教工", list.Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_User where Eo_UserLog='s709'"));
        }

        [Fact]
        public void AMemberOfAUnitIsNotRetiredAndTheirHistoryIsShown()
        {
            Unit(710, "退休类别", "退休组织");
            Browser.AddUser("s710", "在岗教工", "");
            Member(7101, "s710", 7101);
            string id = Browser.Sql("select Eo_UserId from Os_User where Eo_UserLog='s710'").ToString();
            Browser b = Browser.SignedIn();
            Page edit = b.Get("Structure/Per_Manage_2.aspx?Eo_UserId=" + id);
            Assert.Contains("用户存在组织关系,无法退休！", b.Click(edit, "btnConfirm", Fields("drpState", "退休")).Html);
            Assert.Contains("CloseAndRebind();", b.Click(edit, "btnConfirm", Fields("txtName", "改名教工", "txtRemarks", "教研组长")).Html);
            Assert.Equal("改名教工教研组长在职", Browser.Sql("select concat(Eo_UserName, Eo_UserRemarks, Eo_UserState) from Os_User where Eo_UserLog='s710'"));

            Page history = b.Get("Structure/Per_Manage_3.aspx?Eo_UserId=" + id);
            Assert.Contains("退休组织", history.Html);
            // With drpTime set to 是, the current membership is no longer listed.
            Assert.DoesNotContain("退休组织", b.Click(history, "btnConfirm", Fields("drpTime", "是")).Html);
        }

        [Fact]
        public void StructurePagesRefuseASignedOutOrUnentitledRequest()
        {
            // This creates unit 7111, which the URLs below name directly.
            Unit(711, "权限类别", "权限组织");
            Browser b = Browser.SignedIn();
            Page edit = b.Get("Structure/Per_Manage_2.aspx?Eo_UserId=1");
            Refused(x => x.Click(edit, "btnConfirm", Fields("txtName", "无权改名")));
            Refused(x => x.Get("Structure/Per_Manage_3.aspx?Eo_UserId=1"));
            Page add = b.Get("Structure/Per_Manage_4.aspx");
            Refused(x => x.Click(add, "btnConfirm", Fields("txtLog", "s711", "txtName", "无权新增")));
            Page list = b.Get("Structure/Per_Manage_1.aspx");
            Refused(x => x.PostBack(list, "grdDataShow", "Command$Delete$0"));
            Page tree = b.Get("Structure/Str_Manage_1.aspx");
            tree = b.PostBack(tree, "RadTreeView1", "Expand$" + NodePath(tree, "权限类别"));
            Refused(x => x.PostBack(tree, "RadAjaxManager1", "delete", Fields("RadTreeView1", NodePath(tree, "权限组织"))));
            Page end = b.Get("Structure/Str_Manage_8.aspx?StructureNo=7111");
            Refused(x => x.Click(end, "btnSure", Fields("dtpEndTime", "2026-12-01")));
            Page people = b.Get("Structure/Str_Manage_9.aspx?StructureNo=7111");
            Refused(x => x.Click(people, "btnSure", Fields("dtpAddTime", "2026-12-01")));
            Page jobs = b.Get("Structure/Str_Manage_10.aspx?OrganizationalStructureNo=711");
            Refused(x => x.Click(jobs, "btnAdd", Fields("txtAddJob", "无权职位")));
            Page members = b.Get("Structure/Str_Manage_11.aspx?StructureNo=7111");
            Refused(x => x.Click(members, "btnSelect"));
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_User where Eo_UserLog='s711' or Eo_UserName='无权改名'"));
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_DepartmentJob where JobName='无权职位'"));
            // The unit must still be open, not ended by the refused postback.
            Assert.Equal(1L, Browser.Sql("select count(*) from Os_Structure where StructureNo=7111 and EndTime is null"));
        }
    }
}
