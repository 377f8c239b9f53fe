/*
 * Adds an organizational structure category, an Os_OrganizationalStructure row, with a name, a
 * remark and an Administrator kind chosen from a radio list. Page_Load checks login and the page
 * permission on every request and shows each button by its own permission key. btnConfirm_Click
 * rejects an empty name and refuses a second category of kind '是' or '教研室'. It then stores the new
 * row and asks the client page to close and rebind. Run_PrizeCard builds its department list from
 * the first category marked '是'.
 */
using System;
using System.Data;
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
    public partial class Str_Manage_6 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // The radio list defaults to '否' on the first load only, so the user's choice
                // survives postbacks.
                if (!IsPostBack) this.rbtnAdministrator.SelectedValue = "否";
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>"); 
                    Response.End();
               
                }
                else
                {
                    PublicClass pbcs = new PublicClass();
                 // A missing page key redirects to the error page; otherwise each button's
                 // visibility follows its own key.
                 bool isExit = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_6");
                 if (isExit == false)//判断是否存在该按钮的权限
                 {
                     Response.Redirect("../PageError.aspx");
                 }
                 else
                 {
                     btnConfirm.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_6_btnConfirm");
                     btnCancel.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_6_btnCancel");

                 }
                }
                
            }
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtTypeName.Text == "")
                {
                    Response.Write("<script>window.alert('类别名称不能为空,添加失败！');</script>");
                    return;
                }

                Os_OrganizationalStructure st = new Os_OrganizationalStructure();
                Model.Os_OrganizationalStructure model = new Model.Os_OrganizationalStructure();

                // All categories are loaded up front so the chosen kind can be checked against
                // existing rows before adding.
                DataSet ds2 = st.GetList("");
                model.OrganizationalStructureNo = st.CreateId();
                model.OrganizationalStructureName = this.txtTypeName.Text.Trim();
                model.Remarks = this.txtRemarks.Text;
                // Only the '是' and '教研室' kinds are limited to one row each; any other value, such
                // as the default '否', can be added any number of times. Example: if any row
                // already has Administrator '是', choosing '是' shows an alert and returns without
                // adding.
                if (this.rbtnAdministrator.SelectedValue == "是")
                {
                    for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                    {
                        if (ds2.Tables[0].Rows[i]["Administrator"].ToString() == "是")
                        {
                            Response.Write("<script>window.alert('行政类别已存在,添加失败！');</script>");
                            return;
                        }
                    }
                }
                else if (this.rbtnAdministrator.SelectedValue == "教研室")
                {
                    for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                    {
                        if (ds2.Tables[0].Rows[i]["Administrator"].ToString() == "教研室")
                        {
                            Response.Write("<script>window.alert('教研室类别已存在,添加失败！');</script>");
                            return;
                        }
                    }
                }
                // The selected radio value is stored as is in Administrator.
                model.Administrator = this.rbtnAdministrator.SelectedValue;
                st.Add(model);

                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                // Errors are appended with the user and time to UserError.txt, and the user is
                // redirected to the error page.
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
            // Cancel only asks the client to run CancelEdit; nothing is stored.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
 

    }
}
