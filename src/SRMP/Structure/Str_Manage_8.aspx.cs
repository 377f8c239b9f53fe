/*
 * Ends an organization given by the StructureNo query value. The end date, reason and remarks come
 * from the form, and ending is refused while the organization still has active members. Every
 * request checks the login and page permission. On success the existing record is rewritten as
 * history, and a client script closes the dialog and refreshes its opener.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

namespace SRMP.Structure
{
    public partial class Str_Manage_8 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (this.Session["Eo_UserLog"] == null)
                {
                    this.Response.Write("<script>alert('请先登录！')</script>");
                    this.Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    this.Response.End();
                }
                else
                {
                    PublicClass Eo = new PublicClass();
                    // The permission key for the page is checked first. The button keys are
                    // checked only after it passes, so they decide the visibility of Sure and
                    // Cancel.
                    bool falg = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_8");
                    if (!falg)
                    {
                        Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        btnSure.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_8_btnSure");
                        btnCancel.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_8_btnCancel");
                    }
                }
            }
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_Structure Os = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                ZendaVio.SRMP_BLL.Model.Os_Structure Oss = new ZendaVio.SRMP_BLL.Model.Os_Structure();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher StruTea = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                // The organization row is found by its numeric StructureNo. Its member links are
                // found by the same value as text, with single quotes doubled, keeping only links
                // whose History is '否'.
                DataSet ds = Os.GetList("StructureNo=" + long.Parse(Request["StructureNo"]));
                DataSet dsStuTea = StruTea.GetList("StructureNo='" + Convert.ToString(Request["StructureNo"]).Replace("'", "''") + "'and History='否'");
                // Any member link still active blocks the end, shows an alert and leaves the
                // record unchanged.
                if (dsStuTea.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>alert('该组织内还存在人员,结束组织失败！');</script>");
                    return;
                }
                // Name, type and founding date are copied from the stored row so that Update
                // writes the existing values back unchanged beside the new end fields.
                Oss.StructureNo = Request["StructureNo"];
                Oss.StructureName = ds.Tables[0].Rows[0]["StructureName"].ToString();
                Oss.OrganizationalStructureNo = ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString();
                Oss.Established = Convert.ToDateTime(ds.Tables[0].Rows[0]["Established"].ToString());
                // If no date is picked, SelectedDate is null and reading Value throws, which goes
                // to the catch below.
                Oss.EndTime = dtpEndTime.SelectedDate.Value;
                Oss.History = "是";
                // For example, reason "合并" and remarks "无" give "结束原因：合并备注：无".
                Oss.Remarks = "结束原因：" + txtEndCause.Text + "备注：" + txtRemarks.Text;
                Os.Update(Oss);
                // CloseAndRebind is a client-side function called once the response loads.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
