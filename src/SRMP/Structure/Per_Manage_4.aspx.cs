/*
 * Adds a new staff user record from a form. Page_Load only checks login and permission and sets
 * button visibility; all the work happens in btnConfirm_Click. It validates the staff number and
 * name, refuses a staff number already in use, then creates the user with a new Id and empty
 * password and permission data. After saving, it resets the inputs and asks the parent to close
 * and rebind; any exception is logged to UserError.txt and ends in a redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Telerik.Web.UI;

using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.DAL;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP.EnrolStudents;

namespace SRMP.Structure
{
    public class Per_Manage_4 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected TextBox txtLog;
        protected TextBox txtName;
        protected DropDownList drpState;
        protected DropDownList drpZState;
        protected RadTextBox txtRemarks;
        protected Button btnConfirm;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Without a login, the user is alerted and sent to the login page, and
                // Response.End stops the request.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
			        Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                PublicClass Pub = new PublicClass();
                if (!Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_4"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                btnConfirm.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_4_btnConfirm");
                btnCancel.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_4_btnCancel");
            }
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
            , "CancelEdit();", true);
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {

            try
            {

                // Each failed check writes an alert and returns, so the form renders again with
                // the typed values kept.
                if (txtLog.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('教工号没有填写,请填写教工号！');</script>");
                    return;
                }
                if (txtName.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('教工姓名没有填写,请填写教工姓名！');</script>");
                    return;
                }

                //检测教工号是否唯一
                ZendaVio.SRMP_BLL.BLL.Os_User User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // The trimmed staff number is compared with Eo_UserLog, and a single match is
                // enough to refuse the insert.
                DataSet DS = User.GetList("Eo_UserLog ='" + SqlText(txtLog.Text.ToString().Trim()) + "'");
                if (DS.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>window.alert('已存在相同的教工号,请重新输入教工号！');</script>");
                    return;

                }
                ZendaVio.SRMP_BLL.Model.Os_User Model = new ZendaVio.SRMP_BLL.Model.Os_User();
                // The Id comes from the data-layer class, while the insert goes through the
                // business-layer User object created above.
                ZendaVio.SRMP_BLL.DAL.Os_User OsUser = new ZendaVio.SRMP_BLL.DAL.Os_User();
                Model.Eo_UserId = OsUser.CreateId();
                Model.Eo_UserLog = txtLog.Text.Trim();
                Model.Eo_UserName = txtName.Text.Trim();
                Model.Eo_UserState = drpState.SelectedValue;
                Model.Eo_UserWeave = drpZState.SelectedValue;
                Model.Eo_UserRemarks = txtRemarks.Text.Trim();
                // Password and permission data start empty because this form sets neither.
                Model.Eo_UserPwd = "";
                Model.Eo_UserPopedom = "";
                User.Add(Model);

                //清空重新输入添加
                txtLog.Text = "";
                txtName.Text = "";
                // The drop-downs go back to "在职" and "在编"; both values must exist in their lists,
                // or the assignment throws and the catch logs and redirects.
                drpState.SelectedValue = "在职";
                drpZState.SelectedValue = "在编";

                // Runs the client-side CloseAndRebind once this postback renders.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
              , "CloseAndRebind();", true);


            }
            catch (Exception Ex)
            {
                // Appends the error text, the login name and the time to UserError.txt one folder
                // up, then redirects to the error page with the message.
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
