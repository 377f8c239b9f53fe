/*
 * Adds a department, an Os_Structure row, under the organizational structure whose number arrives
 * in the request as OrganizationalStructureNo. Page_Load checks login and the page permission on
 * every request and shows each button only when its own key is granted. btnSure_Click requires a
 * name and a founding date. It stores the row with History set to '否' and asks the client page to
 * close and rebind, while Cancel only asks the client to cancel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Tool;
using Telerik.Web.UI;
using Model = ZendaVio.SRMP_BLL.Model;


namespace SRMP.Structure
{
    public partial class Str_Manage_7 : System.Web.UI.Page
    {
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
                    PublicClass pbcs = new PublicClass();
                    // A missing page key redirects to the error page before any button state is
                    // set.
                    bool isExit = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_7");
                    if (isExit == false)//判断是否存在该按钮的权限
                    {
                        Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        btnSure.Visible=pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_7_btnSure");
                        btnCancel.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_7_btnCancel");
                    }
                }
                
            }
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtStructureName.Text == "")
                {
                    Response.Write("<script>window.alert('组织名称必须填写，成立失败！')</script>");
                    return;
                }
                // SelectedDate on the RadDatePicker is nullable; HasValue false means no date was
                // picked, so the Value read below is reached only with a date.
                if (dtpTime.SelectedDate.HasValue == false)
                {
                    Response.Write("<script>window.alert('成立时间必须填写，成立失败！')</script>");
                    return;
                }
                Os_Structure beginModel = new Os_Structure();

                Model.Os_Structure model1 = new Model.Os_Structure();

                // CreateId supplies the key. Request[...] searches the query string, form, cookies
                // and server variables in turn and yields null when the key is absent.
                model1.StructureNo = beginModel.CreateId();
                model1.StructureName = this.txtStructureName.Text;
                model1.OrganizationalStructureNo = Request["OrganizationalStructureNo"];
                model1.Established = this.dtpTime.SelectedDate.Value;
                model1.Remarks = this.txtRemarks.Text;
                // History '否' marks the department as current; Run_PrizeCard lists only
                // departments with History='否'.
                model1.History = "否";
                beginModel.Add(model1);

                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                // Errors are logged with the user and time to UserError.txt before redirecting to
                // the error page.
                string content = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
 

    }
}
