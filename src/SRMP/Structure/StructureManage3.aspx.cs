/*
 * Shows one teacher's detail record in read-only labels. Every request checks login and
 * permission. On the first request the page reads the structure-teacher record named by the ID
 * query value, then looks up the teacher's department within the first organizational structure
 * marked Administrator='是'. It then fills the labels and the page title. A record that isn't found
 * makes Rows[0] throw, and the catch block logs that to UserError.txt before redirecting to the
 * error page.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.IO;
using ZendaVio.SRMP_BLL;
using ZendaVio.SRMP_BLL.BLL;

namespace SRMP.Structure
{
    public partial class StructureManage3 : System.Web.UI.Page
    {
        /// <summary>
        /// A missing login ends the response; a failed permission check redirects and returns
        /// before any record is read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                else
                {
                    PublicClass publicClass = new PublicClass();
                    //判断用户有无当前权限
                    if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_3"))
                    {
                        Response.Redirect("../PageError.aspx");
                        return;
                    }
                    else
                    {
                        btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_3_btnCancel");
                    }
                }
            }
            try
            {
                // Labels are filled only on the first request; on postbacks, such as the cancel
                // button, they keep their text through view state.
                if (!IsPostBack)
                {
                    Os_Structure osStructure = new Os_Structure();
                    //得到行政院级,教工信息
                    Os_OrganizationalStructure organizationalStructure = new Os_OrganizationalStructure();
                    // Only the first row of this result is used later, so with several matching
                    // structures the department lookup uses whichever row GetList returns first.
                    DataSet ds = organizationalStructure.GetList("Administrator='是'");
                    // A missing ID becomes an empty string, and single quotes are doubled before
                    // it enters the condition.
                    DataSet dsStructureTeacher = osStructure.GetReuslt("StructureTeacherId='" + (Request["ID"] ?? "").Replace("'", "''") + "'");
                    Os_StructureTeacher structureTeacher = new Os_StructureTeacher();
                    // The teacher number from the detail record and the structure number from that
                    // first row together select the teacher's department row.
                    DataSet dsResult = structureTeacher.GetResult("TeachersNo='" + dsStructureTeacher.Tables[0].Rows[0]["TeacherNo"].ToString() + "' and OrganizationalStructureNo='" + ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'");
                    lblTeachersNo.Text = dsStructureTeacher.Tables[0].Rows[0]["TeacherNo"].ToString();
                    lblTeachersName.Text = dsStructureTeacher.Tables[0].Rows[0]["TeacherName"].ToString();
                    lblTeachersWeave.Text = dsStructureTeacher.Tables[0].Rows[0]["TeacherWeave"].ToString();
                    lblTeachersState.Text = dsStructureTeacher.Tables[0].Rows[0]["TeacherState"].ToString();
                    lblRemarks.Text = dsStructureTeacher.Tables[0].Rows[0]["Eo_UserRemarks"].ToString();
                    // With no department row, lblDepartmentName is left unchanged; every other
                    // label comes straight from the detail record.
                    if (dsResult.Tables[0].Rows.Count != 0)
                    {
                        lblDepartmentName.Text = dsResult.Tables[0].Rows[0]["StructureName"].ToString();
                    }
                    lblTeachersJob.Text = dsStructureTeacher.Tables[0].Rows[0]["Position"].ToString();
                    lblAddTime.Text = dsStructureTeacher.Tables[0].Rows[0]["AddTime"].ToString();
                    lblLeaveTime.Text = dsStructureTeacher.Tables[0].Rows[0]["LeaveTime"].ToString();
                    lblHistory.Text = dsStructureTeacher.Tables[0].Rows[0]["History"].ToString();
                    Page.Title = lblTeachersName.Text + "—详细资料";
                }
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");
                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);
                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                // Logged to UserError.txt with user and time, then redirected with the message in
                // ErrorId.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
