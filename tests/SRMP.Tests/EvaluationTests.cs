/*
 * Drives the teaching-evaluation pages through a Browser helper that signs in, loads pages and
 * posts forms, while Browser.Sql reads and writes the database directly. Staff and OpenClass seed
 * shared data: a teaching office, a department, the users e801 and e802, and an open term. Because
 * they insert only what is absent, any test can call them again. Each test acts under one sign-in
 * and then checks both the returned HTML and the stored rows, so a page must report success and
 * also write the change. All tests share one database, which is why each seeds its class under its
 * own id.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class EvaluationTests
    {
        /// <summary>
        /// Year-month-day text can go straight into SQL date columns and can be compared with
        /// date(Eo_Time) in the rating test.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>A teaching office (数学教研室) and a department (数学系) with a lecturer (e801) and a listener (e802),
        /// and an open term; gives the open term's id.</summary>
        internal static string Staff()
        {
            // Only e801 is checked, and it guards all five inserts, so the structures and e802 are
            // taken to exist whenever e801 does.
            if (Convert.ToInt64(Browser.Sql("select count(*) from Os_User where Eo_UserLog='e801'")) == 0)
            {
                Browser.Sql("insert into Os_OrganizationalStructure values (801, '教研室', '教研室', '')");
                Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (8011, '数学教研室', 801, '否'), (8012, '数学系', 1, '否')");
                Browser.AddUser("e801", "开课教师", "1;");
                Browser.AddUser("e802", "听课教师", "1;");
                Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values (8011, 'e801', 8011, '否'), (8012, 'e801', 8012, '否'), (8013, 'e802', 8012, '否')");
            }
            // The new id is the highest existing id plus one, and ifnull makes it 1 on an empty
            // table.
            if (Convert.ToInt64(Browser.Sql("select count(*) from Eo_Term where Eo_TermState='1'")) == 0)
                Browser.Sql("insert into Eo_Term values ((select ifnull(max(Eo_TermId),0)+1 from Eo_Term T), '测试学期', '2026-09-01', '2027-01-31', '1')");
            // The id is returned as text because callers splice it into SQL, URLs and form fields.
            return Browser.Sql("select Eo_TermId from Eo_Term where Eo_TermState='1'").ToString();
        }

        internal static string UserId(string log)
        {
            // List and drop-down values carry this numeric id rather than the login name, as the
            // option value the listener test matches shows.
            return Browser.Sql("select Eo_UserId from Os_User where Eo_UserLog='" + log + "'").ToString();
        }

        /// <summary>An open class of e801 today in the open term, with e802 as its listener.</summary>
        internal static void OpenClass(int id, string name)
        {
            string term = Staff();
            // The values are positional, with no column list: id, name, place, lecturer id, type,
            // date, period, term.
            Browser.Sql("insert into Eo_OpenDivision values (" + id + ", '" + name + "', '教学楼', '" + UserId("e801") + "', '公开课', '" + Today + "', '1-2节', '" + term + "')");
            // The class id is reused as Eo_SetStaffId, which lets the rating test read the
            // listener row by 8031. Eo_OpenDivisionId is stored quoted, and later queries quote it
            // too.
            Browser.Sql("insert into Eo_SetStaff (Eo_SetStaffId, Eo_UserId, Eo_OpenDivisionId, Eo_Time) values (" + id + ", '" + UserId("e802") + "', '" + id + "', '" + Today + "')");
        }

        [Fact]
        public void ATermIsAddedThenOpenedAndASecondOpenTermRefused()
        {
            // Every term is closed first so spring can be opened without meeting the one-open-term
            // rule; afterwards Staff finds spring open and reuses it.
            Browser.Sql("update Eo_Term set Eo_TermState='0'");
            Browser b = Browser.SignedIn();
            Page add = b.Get("GL/Run_termAdd.aspx");
            // A name without dates must be refused with the incomplete-input message.
            Assert.Contains("请将信息输入完整", b.Click(add, "btnAdd", Fields("txtTerm", "2027春")).Html);
            foreach (string name in new[] { "2027春", "2027秋" })
                Assert.Contains("CloseAndRebind();", b.Click(add, "btnAdd", Fields("txtTerm", name, "rdpTimeS", "2027-02-20", "rdpTimeD", "2027-07-10")).Html);
            // The state filter checks that a newly added term starts closed.
            string spring = Browser.Sql("select Eo_TermId from Eo_Term where Eo_TermName='2027春' and Eo_TermState='0'").ToString();
            string autumn = Browser.Sql("select Eo_TermId from Eo_Term where Eo_TermName='2027秋'").ToString();

            Assert.Contains("CloseAndRebind();", b.Click(b.Get("GL/Run_term_info.aspx?ID=" + spring), "btnConfirm", Fields("dropState", "1")).Html);
            // With spring already open, opening autumn is refused, and autumn's stored state stays
            // 0.
            Assert.Contains("只能有一个学期是开的", b.Click(b.Get("GL/Run_term_info.aspx?ID=" + autumn), "btnConfirm", Fields("dropState", "1")).Html);
            Assert.Equal("0", Browser.Sql("select Eo_TermState from Eo_Term where Eo_TermId=" + autumn));
            Assert.Matches("2027春</td>.*?<td>开</td>", b.Get("GL/Run_Term.aspx").Html);
            // Renaming a term that is already open while keeping it open must succeed, so the
            // one-open check has to allow the term being edited.
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("GL/Run_term_info.aspx?ID=" + spring), "btnConfirm", Fields("txtTerm", "2027春季", "dropState", "1")).Html);
            // concat joins name and state, so the expected value is the new name followed by "1".
            Assert.Equal("2027春季1", Browser.Sql("select concat(Eo_TermName, Eo_TermState) from Eo_Term where Eo_TermId=" + spring));
        }

        [Fact]
        public void AnOpenClassGetsItsListenersAndARatedListenerIsKept()
        {
            string term = Staff();
            Browser b = Browser.SignedIn("e801");
            Page add = b.Get("GL/Eo_OpenDivisionAdd.aspx");
            Assert.Contains("开课教师", add.Html);
            Assert.Contains("CloseAndRebind();", b.Click(add, "btnAdd", Fields("txtOpenDivision", "函数极限", "txtPlace", "二教101", "dropTeacher", UserId("e801"),
                "dropTerm", term, "dropType", "公开课", "dtpClassTime", Today, "dropClassNum", "3-4节")).Html);
            string id = Browser.Sql("select Eo_OpenDivisionId from Eo_OpenDivision where Eo_OpenDivisionName='函数极限'").ToString();
            Assert.Contains("函数极限", b.Get("GL/Eo_OpenDivision.aspx").Html);

            // The listener page takes no class id. It is opened right after this class's update
            // page, and the later Rebind postback on that update page must list the added
            // listener, so the test depends on this order.
            Page update = b.Get("GL/Eo_OpenDivisionUpdate.aspx?Eo_OpenDivisionId=" + id);
            Page listeners = b.Get("GL/Eo_SetStaff.aspx");
            listeners = b.Click(listeners, "btnAdd", Fields("lstStaySelect", UserId("e802")));
            // `[^/]*` keeps the match before the next closing tag, so the option must sit in
            // lstAlreadySelect, not in lstStaySelect.
            Assert.Matches("lstAlreadySelect[^/]*<option value=\"" + UserId("e802") + "\">\\(e802\\)听课教师</option>", listeners.Html);
            Assert.Contains("(e802)听课教师;", b.PostBack(update, "RadAjaxManager1", "Rebind").Html);

            // The rating is set straight in the database so that the delete below meets the rule
            // that a rated listener cannot be removed.
            Browser.Sql("update Eo_SetStaff set Eo_Rating='优秀' where Eo_OpenDivisionId='" + id + "'");
            Page kept = b.Click(listeners, "btnDelete", Fields("lstAlreadySelect", UserId("e802")));
            // The refusal comes back as a redirect to the message popup carrying an alert, and the
            // listener row count stays 1.
            Assert.EndsWith("/message/msgPop.aspx", kept.Url);
            Assert.Contains("alert('该教师已评课，不能删除！')", kept.Html);
            Assert.Equal(1L, Browser.Sql("select count(*) from Eo_SetStaff where Eo_OpenDivisionId='" + id + "'"));
            Assert.Contains("CloseAndRebind();", b.Click(update, "btnSure", Fields("txtPlace", "三教202", "dropClassNum", "5-6节")).Html);
            // The expected value is the new place + period + the type that was not posted, so the
            // unchanged type survives the edit.
            Assert.Equal("三教2025-6节公开课", Browser.Sql("select concat(Eo_OpenDivisionPlace, Eo_ClassNum, Eo_OpenDivisionType) from Eo_OpenDivision where Eo_OpenDivisionId=" + id));
        }

        [Fact]
        public void AListenersRatingShowsInTheClassLook()
        {
            OpenClass(8031, "三角函数");
            Browser listener = Browser.SignedIn("e802");
            Assert.Contains("三角函数", listener.Get("YH/Eo_Evaluate.aspx").Html);
            Page rate = listener.Get("YH/Eo_EvaluateClass.aspx?Eo_OpenDivisionId=8031");
            // A review posted without a level is refused.
            Assert.Contains("评论分数不能必须填写", listener.Click(rate, "btnSure", Fields("txtReviews", "条理清楚")).Html);
            Assert.Contains("CloseAndRebind();", listener.Click(rate, "btnSure", Fields("rblLevel", "良好", "txtReviews", "条理清楚")).Html);
            // date() drops the time part, so only the day is compared with Today.
            Assert.Equal("良好条理清楚" + Today, Browser.Sql("select concat(Eo_Rating, Eo_Reviews, date(Eo_Time)) from Eo_SetStaff where Eo_SetStaffId=8031"));

            Page look = Browser.SignedIn().Get("GL/Eo_EvaluateLook.aspx?Eo_OpenDivisionId=8031");
            // The look page shows the listener's name, department and one unchecked cell, then the
            // level and the review.
            Assert.Matches("听课教师</td><td>数学系</td><td>[^<]*</td><td>良好</td><td>条理清楚</td>", look.Html);
        }

        [Fact]
        public void ALecturersPlanAndCoursewareAreStoredAsUploaded()
        {
            OpenClass(8041, "导数应用");
            Browser b = Browser.SignedIn("e801");
            Assert.Contains("导数应用", b.Get("YH/User_UpPlan.aspx").Html);
            Page upload = b.Get("YH/User_UpPlanData.aspx?Eo_OpenDivisionId=8041");
            // A plan without courseware is refused.
            Assert.Contains("课件与教案必须上传", b.Click(upload, "btnConfirm", null, ("fileTeaPlan", "plan.doc", new byte[] { 1, 2 })).Html);
            // The slides include the bytes 0 and 255, so binary content must survive storage;
            // their hex is 00FF0709.
            byte[] plan = Encoding.UTF8.GetBytes("教案第一版"), slides = new byte[] { 0, 255, 7, 9 };
            Assert.Contains("CloseAndRebind()", b.Click(upload, "btnConfirm", null, ("fileTeaPlan", "plan.doc", plan), ("fileClass", "slides.ppt", slides)).Html);
            byte[] second = Encoding.UTF8.GetBytes("教案第二版");
            // A second upload must replace the first: the stored plan becomes the second text, its
            // type follows the new .docx extension, and the row count stays 1.
            b.Click(upload, "btnConfirm", null, ("fileTeaPlan", "plan.docx", second), ("fileClass", "slides.ppt", slides));
            // BitConverter output with its dashes removed is uppercase hex, the same form MySQL's
            // hex() returns.
            Assert.Equal(BitConverter.ToString(second).Replace("-", "") + "00FF0709.docx.ppt", Browser.Sql(
                "select concat(hex(Eo_TeachingPlan), hex(Eo_ClassFile), Eo_TeaPlanType, Eo_ClassType) from Eo_File where Eo_OpenDivision='8041'"));
            Assert.Equal(1L, Browser.Sql("select count(*) from Eo_File where Eo_OpenDivision='8041'"));
            Assert.Contains("ShowMsg()", b.Get("Upload/UploadClass.aspx").Html);
        }

        [Fact]
        public void EvaluationPagesRefuseASignedOutOrUnentitledRequest()
        {
            // Pages are loaded with b, but each action runs on the browser x that Refused passes
            // in.
            OpenClass(8061, "无权课程");
            string term = Staff();
            Browser b = Browser.SignedIn();
            Page list = b.Get("GL/Eo_OpenDivision.aspx");
            // RowIndex finds the grid row of class 8061 so the delete command targets it.
            Refused(x => x.PostBack(list, "grdDataShow", "Command$Delete$" + RowIndex(list, "Eo_OpenDivisionId", "8061")));
            Page update = b.Get("GL/Eo_OpenDivisionUpdate.aspx?Eo_OpenDivisionId=8061");
            Refused(x => x.Click(update, "btnSure", Fields("txtPlace", "无权地点")));
            Page listeners = b.Get("GL/Eo_SetStaff.aspx");
            Refused(x => x.Click(listeners, "btnAdd", Fields("lstStaySelect", UserId("e801"))));
            Page look = b.Get("GL/Eo_EvaluateLook.aspx?Eo_OpenDivisionId=8061");
            Refused(x => x.Click(look, "btnSure"));
            Page info = b.Get("GL/Run_term_info.aspx?ID=" + term);
            Refused(x => x.Click(info, "btnConfirm", Fields("txtTerm", "无权学期")));
            foreach (string report in new[] { "reportQuery", "reportDepartment", "reportGroup" })
                Refused(x => x.Get("reports/" + report + ".aspx?TermId=" + term));
            // After all the refused actions, the class place, its listener row and the term name
            // must be unchanged.
            Assert.Equal(1L, Browser.Sql("select count(*) from Eo_OpenDivision where Eo_OpenDivisionId=8061 and Eo_OpenDivisionPlace='教学楼'"));
            Assert.Equal(1L, Browser.Sql("select count(*) from Eo_SetStaff where Eo_OpenDivisionId='8061'"));
            Assert.Equal(0L, Browser.Sql("select count(*) from Eo_Term where Eo_TermName='无权学期'"));
        }

        [Fact]
        public void AnOpenClassIsDeletedFromTheList()
        {
            OpenClass(8051, "数列求和");
            Browser b = Browser.SignedIn("e801");
            Page list = b.Get("GL/Eo_OpenDivision.aspx");
            string row = RowIndex(list, "Eo_OpenDivisionId", "8051");
            // The list returned after the delete postback must no longer show the class, and both
            // the class row and its listener rows must be gone.
            Assert.DoesNotContain("数列求和", b.PostBack(list, "grdDataShow", "Command$Delete$" + row).Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Eo_OpenDivision where Eo_OpenDivisionId=8051"));
            Assert.Equal(0L, Browser.Sql("select count(*) from Eo_SetStaff where Eo_OpenDivisionId='8051'"));
        }
    }
}
