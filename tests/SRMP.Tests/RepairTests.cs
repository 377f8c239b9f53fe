/*
 * Drives the repair-request pages through a signed-in Browser and checks each step twice: in the
 * returned HTML, and directly in the database through Browser.Sql. Requests are seeded with SQL
 * rather than through the form, so a test can choose department, class and requester freely. Each
 * test keeps to its own id range (711x, 712x, 713x) so its rows stay apart from the others'. The
 * flow covered runs from class maintenance, through filing and deleting one's own request, to the
 * office's reply and the requester marking it resolved.
 */
using System;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class RepairTests
    {
        /// <summary>
        /// Taken from the local clock in yyyy-MM-dd form; it serves both as the seeded
        /// tb_repairtime and as the expected date in the concat check, so the page must store dates
        /// in the same form.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>A request filed today by this staff member for this department, in this class.</summary>
        private static void Request(int id, string log, int department, int repairClass, string address)
        {
            // Insert-select copies the class name and id from PPM_repairclass, so an unknown
            // repairClass id inserts no row at all; the department is stored as quoted text.
            Browser.Sql("insert into PPM_repairdetail (tb_repairdetailId, tb_repairtime, tb_repairdepartment, tb_repairclass, tb_repairclassId, tb_address, tb_repaircontent, tb_repairpersonNo)"
                + " select " + id + ", '" + Today + "', '" + department + "', tb_repairclass, tb_repairclassId, '" + address + "', '漏水', '" + log + "' from PPM_repairclass where tb_repairclassId=" + repairClass);
        }

        [Fact]
        public void ARepairClassIsAddedOnceAndKeptWhileARequestUsesIt()
        {
            Browser b = Browser.SignedIn();
            Page classes = b.Get("PPM/ZendaVio_SRMP_PPM_1_2.aspx");
            // Keeping the page returned by the first add means the second click posts from the
            // state after the class exists.
            classes = b.Click(classes, "btnAdd", Fields("txtAddClass", "门窗"));
            // The same name added again must be rejected, so class names stay unique.
            Assert.Contains("与已有类别相同", b.Click(classes, "btnAdd", Fields("txtAddClass", "门窗")).Html);
            string id = Browser.Sql("select tb_repairclassId from PPM_repairclass where tb_repairclass='门窗'").ToString();
            // The option must sit inside the lstrepairclass list, after any number of earlier
            // options, with its value equal to the database id; the later delete posts that id.
            Assert.Matches("lstrepairclass[^/]*(<option[^>]*>[^<]*</option>\\s*)*<option value=\"" + id + "\">门窗</option>", classes.Html);

            // A request using the class is what makes the following delete refused.
            Request(7111, "admin", 1, int.Parse(id), "一号楼");
            Assert.Contains("此类别正在使用当中，无法删除！", b.Click(classes, "btnDelete", Fields("lstrepairclass", id)).Html);
            Browser.Sql("delete from PPM_repairdetail where tb_repairdetailId=7111");
            // With the request removed, the same delete now succeeds; Sql returns count(*) as a
            // long, hence 0L.
            b.Click(classes, "btnDelete", Fields("lstrepairclass", id));
            Assert.Equal(0L, Browser.Sql("select count(*) from PPM_repairclass where tb_repairclassId=" + id));
        }

        [Fact]
        public void AStaffMemberFilesARequestForTheirDepartmentAndSeesItInTheirList()
        {
            // Department 7121 and user r712 are linked through Os_StructureTeacher; the filed
            // request takes its department from that link, as the check at 47 expects.
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (7121, '后勤处', 1, '否')");
            Browser.Sql("insert into PPM_repairclass values (7121, '电路')");
            Browser.AddUser("r712", "报修教工", "1;");
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values (7121, 'r712', 7121, '否')");
            Browser b = Browser.SignedIn("r712");
            Page create = b.Get("PPM/ZendaVio_SRMP_PPM_1_1.aspx");
            // Leaving out the address makes the form refuse the request.
            Assert.Contains("请将信息输入完整,添加失败！", b.Click(create, "btnQuery", Fields("cborepairclass", "7121", "txtrepaircontent", "跳闸")).Html);
            // CloseAndRebind() in the response is the sign that the save succeeded and the dialog
            // closes.
            Assert.Contains("CloseAndRebind();", b.Click(create, "btnQuery", Fields("cborepairclass", "7121", "txtaddress", "二号楼", "txtrepaircontent", "跳闸")).Html);
            // Expects department 7121, the class name, both state flags defaulted to 否, and
            // today's date.
            Assert.Equal("7121电路否否" + Today, Browser.Sql("select concat(tb_repairdepartment, tb_repairclass, tb_repairreversestate, tb_repairresolvestate, tb_repairtime)"
                + " from PPM_repairdetail where tb_repairpersonNo='r712'"));

            Page mine = b.Get("PPM/ZendaVio_SRMP_PPM_1.aspx");
            Assert.Contains("二号楼", mine.Html);
            // The department name appears, so the list resolves the stored number through
            // Os_Structure.
            Assert.Contains("后勤处", mine.Html);
            // Row 0 is r712's only request, so the grid's delete command removes exactly it.
            mine = b.PostBack(mine, "grdrepairdetail", "Command$Delete$0");
            Assert.DoesNotContain("二号楼", mine.Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from PPM_repairdetail where tb_repairpersonNo='r712'"));
        }

        [Fact]
        public void RepairPagesRefuseASignedOutOrUnentitledRequest()
        {
            Browser b = Browser.SignedIn();
            Page classes = b.Get("PPM/ZendaVio_SRMP_PPM_1_2.aspx");
            Refused(x => x.Click(classes, "btnAdd", Fields("txtAddClass", "无权类别")));
            Page create = b.Get("PPM/ZendaVio_SRMP_PPM_1_1.aspx");
            Refused(x => x.Click(create, "btnQuery", Fields("txtaddress", "无权楼", "txtrepaircontent", "跳闸")));
            // Summing both counts lets one query prove that neither refused post left a row.
            Assert.Equal(0L, Browser.Sql("select (select count(*) from PPM_repairclass where tb_repairclass='无权类别') + (select count(*) from PPM_repairdetail where tb_address='无权楼')"));
        }

        [Fact]
        public void TheOfficeRepliesAndTheRequesterMarksTheRequestResolved()
        {
            // 7131 matches both filters used below; 7132 differs only in department and 7133 only
            // in class, so the query at 79 must return 三号楼 alone.
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (7131, '教务处', 1, '否'), (7132, '财务处', 1, '否')");
            Browser.Sql("insert into PPM_repairclass values (7131, '空调'), (7132, '网络')");
            Request(7131, "admin", 7131, 7131, "三号楼");
            Request(7132, "admin", 7132, 7131, "四号楼");
            Request(7133, "admin", 7131, 7132, "五号楼");
            Browser b = Browser.SignedIn();
            Page office = b.Get("PPM/ZendaVio_SRMP_PPM_2.aspx");
            Page found = b.Click(office, "btnQuery", Fields("cbodepartment", "7131", "cborepairclass", "7131"));
            Assert.Contains("三号楼", found.Html);
            Assert.DoesNotContain("四号楼", found.Html);
            Assert.DoesNotContain("五号楼", found.Html);

            Page reply = b.Get("PPM/ZendaVio_SRMP_PPM_3.aspx?Id=7131");
            // Requests were filed under admin, whose name appears here as the requester.
            Assert.Contains("管理员", reply.Html);
            Assert.Contains("CloseAndRebind();", b.Click(reply, "btnQuery", Fields("txtreverse", "明天上门")).Html);
            // Saving a reply also flips the reply state to 是.
            Assert.Equal("明天上门是", Browser.Sql("select concat(tb_repairreverse, tb_repairreversestate) from PPM_repairdetail where tb_repairdetailId=7131"));
            // office is never reassigned, so each query posts from the page's first state and
            // earlier filter choices do not carry over.
            Assert.Contains("四号楼", b.Click(office, "btnQuery", Fields("cboreversestate", "否")).Html);
            Assert.Contains("五号楼", b.Click(office, "btnQuery", Fields("dtpStartTime", "", "dtpEndTime", "")).Html);
            // Once replied, 7131 drops out of the 否 filter.
            Assert.DoesNotContain("三号楼", b.Click(office, "btnQuery", Fields("cboreversestate", "否")).Html);

            Page mine = b.Get("PPM/ZendaVio_SRMP_PPM_1_4.aspx?Id=7131");
            Assert.Contains("明天上门", mine.Html);
            Assert.Contains("CloseAndRebind();", b.Click(mine, "btnQuery", Fields("chkresolvestate", "on")).Html);
            Assert.Equal("是", Browser.Sql("select tb_repairresolvestate from PPM_repairdetail where tb_repairdetailId=7131"));
            // After resolving, the reply field renders disabled; the checkbox pattern below
            // accepts the attribute on either side of the name.
            Assert.Matches("name=\"txtreverse\"[^>]*disabled", b.Get("PPM/ZendaVio_SRMP_PPM_3.aspx?Id=7131").Html);
            Assert.Matches("name=\"chkresolvestate\"[^>]*disabled|disabled[^>]*name=\"chkresolvestate\"", b.Get("PPM/ZendaVio_SRMP_PPM_1_4.aspx?Id=7131").Html);
        }
    }
}
