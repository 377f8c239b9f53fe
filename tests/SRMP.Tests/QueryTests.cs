/*
 * Tests drive the statistics and lookup pages through signed-in Browser sessions and check their
 * HTML and spreadsheet exports. Statistics seeds three teachers across two departments and one
 * teaching office, a term, two open classes and three attendance records, and reuses
 * EvaluationTests.Staff for the base rows. Row turns a login and space-separated counts into a
 * regex for one grid row, so each test states a teacher's counts in one short string. The expected
 * rows and counts follow from how the seed spreads teachers over units and classes.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class QueryTests
    {
        /// <summary>物理系 (6012) holds q601 and q602, 化学系 (6013) q603; 物理教研室 (6011) holds q601 and q603. In the closed
        /// term 601, q601 gives a public class (6011) that q602 rates and q603 attends, and q603 gives a 示范课 (6012) that q602 attends.</summary>
        private static void Statistics()
        {
            EvaluationTests.Staff();
            // EvaluationTests.Staff runs before the check, so its rows are present even when this
            // seed is skipped; q601 then marks the rest of the seed as already written.
            if (Convert.ToInt64(Browser.Sql("select count(*) from Os_User where Eo_UserLog='q601'")) > 0) return;
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (6011, '物理教研室', 801, '否'), (6012, '物理系', 1, '否'), (6013, '化学系', 1, '否')");
            foreach (string log in new[] { "q601", "q602", "q603" }) Browser.AddUser(log, "教师" + log, "1;");
            // q601 and q603 each sit in a department and in office 6011, so a department filter
            // and an office filter cut out different rows.
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values"
                + " (6011, 'q601', 6011, '否'), (6012, 'q601', 6012, '否'), (6013, 'q602', 6012, '否'), (6014, 'q603', 6013, '否'), (6015, 'q603', 6011, '否')");
            Browser.Sql("insert into Eo_Term values (601, '统计学期', '2026-02-20', '2026-07-10', '0')");
            // Open classes store the giver's user id from Id, not the login.
            Browser.Sql("insert into Eo_OpenDivision values (6011, '光的折射', '物理楼', '" + Id("q601") + "', '公开课', '2026-03-02', '1-2节', '601'),"
                + " (6012, '酸碱中和', '化学楼', '" + Id("q603") + "', '示范课', '2026-03-09', '3-4节', '601')");
            // Each record links an attendee's user id to an open class number given as text.
            // q603's record for 6011 has an empty rating and remark.
            Browser.Sql("insert into Eo_SetStaff values (6011, '" + Id("q602") + "', '6011', null, '优秀', '讲解清楚'),"
                + " (6012, '" + Id("q603") + "', '6011', null, '', ''), (6013, '" + Id("q602") + "', '6012', null, '良好', '')");
        }

        /// <summary>
        /// Maps a login to the user id that the Eo_ tables hold.
        /// </summary>
        private static string Id(string log)
        {
            return EvaluationTests.UserId(log);
        }

        /// <summary>
        /// Matches the login, the name AddUser gave it (教师 plus the login), two cells of any text,
        /// then one cell per count. For q602 and "1 1 0" the tail is
        /// &lt;td&gt;1&lt;/td&gt;&lt;td&gt;1&lt;/td&gt;&lt;td&gt;0&lt;/td&gt;.
        /// </summary>
        private static string Row(string log, string counts)
        {
            return "<td>" + log + "</td><td>教师" + log + "</td><td>[^<]*</td><td>[^<]*</td><td>" + counts.Replace(" ", "</td><td>") + "</td>";
        }

        [Fact]
        public void TheSchoolStatisticsCountPerTeacherAndBothFiltersNarrowTheRowsAndTheReport()
        {
            Statistics();
            Browser b = Browser.SignedIn();
            Page query = b.Click(b.Get("CX/Select_Query.aspx"), "btnInquire", Fields("dropTerm", "601"));
            Assert.Matches(Row("q601", "0 0 1"), query.Html);
            Assert.Matches(Row("q602", "1 1 0"), query.Html);
            Assert.Matches(Row("q603", "1 0 0"), query.Html);

            // Department 6012 and office 6011 together keep only q601, the one teacher in both.
            // q603 is in the office but not the department, and q602 is the reverse.
            var both = Fields("dropTerm", "601", "dropDepartment", "6012", "dropTeaching", "6011");
            query = b.Click(query, "btnInquire", both);
            Assert.Contains(">q601<", query.Html);
            Assert.DoesNotContain(">q603<", query.Html);
            Assert.DoesNotContain(">q602<", query.Html);

            Page report = b.Click(query, "btnReportQuery", both);
            Assert.Contains("/reports/reportQuery.aspx", report.Url);
            string excel = b.Click(report, "btnExport").Html;
            Assert.Contains("<Data ss:Type=\"String\">q601</Data>", excel);
            Assert.DoesNotContain("q603", excel);
            Assert.Single(Regex.Matches(excel, ">教工号<"));
            // btnReturn goes back to the query page.
            Assert.EndsWith("/CX/Select_Query.aspx", b.Click(report, "btnReturn").Url);
        }

        [Fact]
        public void TheDepartmentAndTeachingOfficeStatisticsShowOnlyTheSignedInUsersUnit()
        {
            Statistics();
            // q602 belongs to department 6012, so its department page lists q601 and q602 but not
            // q603.
            Browser physics = Browser.SignedIn("q602");
            Page department = physics.Click(physics.Get("CX/Select_Department.aspx"), "btnInquire", Fields("dropTerm", "601"));
            Assert.Matches(Row("q601", "0 0 1"), department.Html);
            Assert.Matches(Row("q602", "1 1 0"), department.Html);
            Assert.DoesNotContain(">q603<", department.Html);
            // Narrowing the report to office 6011 keeps q601 and drops q602, who is not in that
            // office.
            Page report = physics.Click(department, "btnReportDepartment", Fields("dropTerm", "601", "dropTeaching", "6011"));
            Assert.Contains(">q601<", report.Html);
            Assert.DoesNotContain(">q602<", report.Html);

            Browser office = Browser.SignedIn("q603");
            // q603's office 6011 also holds q601; adding department 6013 to the report leaves only
            // q603.
            Page group = office.Click(office.Get("CX/Select_Group.aspx"), "btnInquire", Fields("dropTerm", "601"));
            Assert.Matches(Row("q603", "1 0 0"), group.Html);
            Assert.Contains(">q601<", group.Html);
            Assert.DoesNotContain(">q602<", group.Html);
            report = office.Click(group, "btnReportGroup", Fields("dropTerm", "601", "dropDepartment", "6013"));
            Assert.Contains(">q603<", report.Html);
            Assert.DoesNotContain(">q601<", report.Html);
        }

        [Fact]
        public void ATeachersPopupListsTheClassesTheyAttendedWithTheirRatings()
        {
            Statistics();
            Browser b = Browser.SignedIn();
            b.Click(b.Get("CX/Select_Query.aspx"), "btnInquire", Fields("dropTerm", "601"));
            // The popup is keyed by the Eo_UserId of the attendee q602 and shows each class with
            // the rating and remark from that record.
            Page look = b.Get("CX/Select_LookEvaluate.aspx?Eo_UserId=" + Id("q602"));
            Assert.Contains("<td>光的折射</td><td>教师q601</td><td>物理楼</td><td>2026-03-02</td><td>公开课</td><td>优秀</td><td>讲解清楚</td>", look.Html);
            Assert.Contains("酸碱中和", look.Html);
            // The name filter q603 keeps only the class that q603 gave.
            look = b.Click(look, "btnSure", Fields("txtTeacherName", "q603"));
            Assert.Contains("酸碱中和", look.Html);
            Assert.DoesNotContain("光的折射", look.Html);
        }

        [Fact]
        public void AnOpenClassesCoursewareAndPlanDownloadAsStored()
        {
            EvaluationTests.OpenClass(6021, "楞次定律");
            // Eo_File stores the plan and slide texts for class 6021, and each download button
            // returns its text unchanged as the response body.
            Browser.Sql("insert into Eo_File values (6021, '6021', 'plan-6021', 'slides-6021', '.doc', '.ppt')");
            Browser b = Browser.SignedIn();
            Page list = b.Click(b.Get("CX/Select_Evaluatel.aspx"), "btnQuery", Fields("txtQueryClass", "楞次定律"));
            Assert.Contains("<td>楞次定律</td><td>开课教师</td><td>数学系</td><td>数学教研室</td>", list.Html);
            Assert.Contains("<td>教学楼</td>", list.Html);
            // With no grid row selected, the download is refused.
            Assert.Contains("请先选择数据,下载失败", b.Click(list, "btnClass").Html);
            Assert.Equal("slides-6021", b.Click(list, "btnClass", Fields("grdDataShow", "0")).Html);
            Assert.Equal("plan-6021", b.Click(list, "btnTeachingPlan", Fields("grdDataShow", "0")).Html);
        }

        [Fact]
        public void TheDepartmentStaffListFiltersAndExportsItsRows()
        {
            Statistics();
            Browser b = Browser.SignedIn("q602");
            // q602's department page lists department 6012's people, so q603 of 6013 is left out.
            Page people = b.Get("CX/Select_DepartmentPeople.aspx");
            Assert.Contains(">q601<", people.Html);
            Assert.DoesNotContain(">q603<", people.Html);
            people = b.Click(people, "btnSure", Fields("txtTeacherNo", "q602"));
            Assert.DoesNotContain(">q601<", people.Html);

            // btnImport opens the report page with the same filter, and the report's export then
            // holds q602 alone under one header row.
            Page report = b.Click(people, "btnImport", Fields("txtTeacherNo", "q602"));
            Assert.Contains("/reports/reportDepartmentPeople.aspx", report.Url);
            string excel = b.Click(report, "btnExport").Html;
            Assert.Contains("<Data ss:Type=\"String\">q602</Data>", excel);
            Assert.DoesNotContain("q601", excel);
            Assert.Single(Regex.Matches(excel, ">教工号<"));
        }
    }
}
