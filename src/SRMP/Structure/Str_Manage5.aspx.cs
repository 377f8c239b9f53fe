/*
 * Read-only detail view of one structure record. Each request first checks the session login and a
 * permission code. On first load it then fetches the record by the StructureNo query value and
 * fills five labels. Any failure is appended to a shared error text file, and the user is
 * redirected to the error page with the message. The cancel button is shown only when the
 * session's permission string grants its own code, and clicking it hands control back to client
 * script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NS = ZendaVio.SRMP_BLL;
using System.IO;

namespace SRMP.Structure
{
    public partial class Str_Manage5 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Response.End stops the request, so nothing below runs for a visitor without
                    // a login in the session.
                    Response.End();
                }
                else
                {
                    PublicClass Public = new PublicClass();
                    // PublicMuster checks the session permission string against a permission code;
                    // a false result redirects to the error page before any data is loaded.
                    if (!Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_5"))
                    {
                        Response.Redirect("../PageError.aspx");
                        return;
                    }
                    btnCancel.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_5_btnCancel");
                }
            }
            try
            {
                if (!IsPostBack)
                {
                    NS.BLL.Os_Structure bll = new NS.BLL.Os_Structure();
                    // Convert.ToInt64 turns a missing StructureNo into 0, and a non-numeric value
                    // throws into the catch below, so only a number reaches the filter text.
                    DataSet ds = bll.GetResultStructure("StructureNo=" + Convert.ToInt64(Request["StructureNo"]));
                    // Rows[0] assumes the lookup matched; an empty result throws and is handled by
                    // the catch block.
                    lblStructureName.Text = ds.Tables[0].Rows[0]["StructureName"].ToString();
                    lblOgStructureName.Text = ds.Tables[0].Rows[0]["OrganizationalStructureName"].ToString();
                    lblEstablishedTime.Text = ds.Tables[0].Rows[0]["Established"].ToString();
                    lblEndTime.Text = ds.Tables[0].Rows[0]["EndTime"].ToString();
                    lblRemarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
                }
            }
            catch (Exception ex)
            {
                string strfilepath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strfilepath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                // The exception message travels to the error page as part of the ErrorId query
                // value.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
