/*
 * Checks that each spreadsheet import accepts the very template its own page offers for download.
 * Template fetches the linked .xls, appends one data row with NPOI and returns the bytes, which
 * the test uploads to the matching import form. Each import is then verified in the database:
 * prize cards, two kinds of payout, staff, and student class assignment.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class TemplateTests
    {
        /// <summary>The file that the page's 导入模板 link downloads, with one row added under its header.</summary>
        private static byte[] Template(Browser b, Page page, params string[] row)
        {
            // The anchor is found by an id ending in lnkTabFiles; its href is HTML-decoded because
            // attribute values carry entities such as &amp;, then resolved against the page URL.
            string href = HttpUtility.HtmlDecode(Regex.Match(page.Html, "<a id=\"[^\"]*lnkTabFiles\" href=\"([^\"]+)\"").Groups[1].Value);
            HSSFWorkbook book = new HSSFWorkbook(new MemoryStream(b.Get(new Uri(new Uri(page.Url), href).ToString()).Body));
            // Row 0 holds the header, so row 1 is the first data row; every cell is written as a
            // string, amounts included.
            IRow added = book.GetSheetAt(0).CreateRow(1);
            for (int c = 0; c < row.Length; c++) added.CreateCell(c).SetCellValue(row[c]);
            MemoryStream file = new MemoryStream();
            book.Write(file);
            return file.ToArray();
        }

        [Fact]
        public void EachImportTakesTheTemplateItsLinkDownloadsFilledWithOneRow()
        {
            FinanceTests.Run(6001);
            FinanceTests.Run(6003);
            Browser.AddUser("t221", "模板教工", "1;");
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values (2211, 't221', 5012, '否')");
            Browser.Sql("insert into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (2211, 't221', '501', '6222-221', '是')");
            Browser b = Browser.SignedIn("t221");

            byte[] cards = Template(b, b.Get("FinanceManage/Run_PrizeCard.aspx"), "t221", "6227-221");
            // Card type 502 differs from the seeded 501 card, so the import must add a second card
            // for t221.
            Assert.Contains("导入成功", b.Click(b.Get("DepartmentManage/Run_PrizeCard_Insert.aspx"), "btnSure", Fields("dropCardType", "502"), ("File_SpecialPeople", "cards.xls", cards)).Html);
            byte[] special = Template(b, b.Get("DepartmentManage/Run_extend.aspx"), "t221", "30");
            Assert.Contains("导入成功", b.Click(b.Get("DepartmentManage/Run_Extend_Update.aspx?ID=6003"), "BtnConfirm", null, ("File_SpecialPeople", "special.xls", special)).Html);
            byte[] people = Template(b, b.Get("DepartmentManage/Run_deparentment_audit.aspx"), "t221", "40");
            Assert.Contains("导入成功", b.Click(b.Get("DepartmentManage/Run_deparentment_auditImport.aspx?ID=6002"), "BtnConfirm", null, ("File_SpecialPeople", "people.xls", people)).Html);
            // One join reads the new card number and both payout amounts; the two-decimal output
            // shows that "30" and "40" were stored as money.
            Assert.Equal("6227-221/30.00/40.00", Browser.Sql("select concat(C.CardNo, '/', S.Money, '/', D.Money) from Pe_PrizeCard C, Pe_PopPrize S, Pe_PopPrize D"
                + " where C.TeachersNo='t221' and C.TypeNo='502' and S.TeacherId='t221' and S.PrizeExtendId='6003' and D.TeacherId='t221' and D.BoonDepartmentId='6002'"));

            Page staff = b.Get("Structure/Per_Manage_1.aspx");
            // The staff template's row gives a new log t222, a name and the employment fields,
            // with the last cell left empty.
            Assert.Contains("导入成功", b.Click(staff, "btnTabFormFile", null, ("inptFlie", "staff.xls", Template(b, staff, "t222", "导入模板教工", "在职", "在编", ""))).Html);
            Assert.Equal(1L, Browser.Sql("select count(*) from Os_User where Eo_UserLog='t222'"));

            EnrolTests.Reset();
            Browser.Sql("insert into Es_Class (St_ClassId, St_ClassName, St_ClassState, St_ClassYear) values (51, '机电1班', '是', '1')");
            // The student starts with the text 'null' as class; the import matches K001 and the
            // class name and must set the class id 51.
            Browser.Sql("insert into Es_Student (St_StudentId, St_Exam, St_Name, St_StudentYear, St_Student_Class) values (61, 'K001', '张三', '1', 'null')");
            // Posting back the tab strip with argument 3 reaches the form that holds BtnUpStudent.
            Page classes = b.PostBack(b.Get("Enrol/Eno_Base_1.aspx"), "TabSBase", "3");
            Assert.Contains("导入成功", b.Click(classes, "BtnUpStudent", null, ("FileUpClass", "classes.xls", Template(b, classes, "K001", "机电1班"))).Html);
            Assert.Equal("51", Browser.Sql("select St_Student_Class from Es_Student where St_StudentId=61"));
        }
    }
}
