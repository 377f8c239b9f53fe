/*
 * Adds a new role. After the usual login and permission checks, the add button saves a role with a
 * fresh id, built from the name and remarks boxes, and then tells the client page to close and
 * rebind. The cancel button only tells it to cancel.
 */
namespace SRMP.SystemManage
{
    using ZendaVio.SRMP_BLL.BLL;
    using System;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Run_UserManage_Add : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// An empty role name gets a browser alert and nothing is saved. Otherwise the id comes
        /// from role.CreateId(), both texts are trimmed, and role.Add stores the model. A startup
        /// script then calls the client function CloseAndRebind once the page renders.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtPopedom.Text == "")
                {
                    this.Response.Write("<script>window.alert('角色名称没有输入,请输入角色名称！');</script>");
                }
                else
                {
                    Os_UserRole role = new Os_UserRole();
                    ZendaVio.SRMP_BLL.Model.Os_UserRole model = new ZendaVio.SRMP_BLL.Model.Os_UserRole();
                    model.PdmId = role.CreateId();
                    model.PdmName = this.txtPopedom.Text.Trim();
                    model.Remarks = this.txtRemarks.Text.Trim();
                    role.Add(model);
                    base.ClientScript.RegisterStartupScript(base.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
            }
            catch (Exception exception)
            {
                // On failure it appends the error, session user and time to UserError.txt above
                // the page folder, then redirects to the error page with the message.
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // This handler uses the same script key "mykey" as the add handler; only one handler
            // runs per postback, so the two scripts never collide.
            base.ClientScript.RegisterStartupScript(base.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// Runs on every request. A missing login sends the parent frame to the login page and ends
        /// the request. A user without "SRMP_Run_PopedomManage_Add" is redirected to the error
        /// page, and each button's visibility depends on its own permission key.
        /// </summary>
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
                    PublicClass class2 = new PublicClass();
                    if (!class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Add"))
                    {
                        this.Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        this.btnAdd.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Add_btnAdd");
                        this.btnCancel.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Add_btnCancel");
                    }
                }
            }
        }

        protected TextBox txtPopedom;
        protected TextBox txtRemarks;
        protected Button btnAdd;
        protected Button btnCancel;
    }
}
