/*
 * Adds a term record. Page_Load turns away visitors with no login session and roles without the
 * page permission. It then shows each button only if the role holds that button's own permission
 * key. btnAdd_Click checks the three inputs, builds a term model with a fresh id and state "0",
 * saves it through the business layer, clears the form and asks the client to run CloseAndRebind.
 * btnCanCel_Click asks the client to run CancelEdit instead. A failed save is appended to
 * UserError.txt, and the user is sent to the error page.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using System.Data.OleDb;
using Telerik.Web.UI;

namespace SRMP.GL
{
    public partial class Run_termAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                // Ending the response here keeps the permission checks below from running with no
                // session.
                Response.End();
            }
            else
            {
                //调用权限判定类开始
                PublicClass pc = new PublicClass();
                // Session["Eo_UserPopedom"] must be set whenever Eo_UserLog is, since ToString is
                // called on it directly. A false result sends the user to the error page.
                if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_termAdd"))
                    Response.Redirect("../PageError.aspx");
                else
                {
                    // Button visibility is recomputed on every request, postbacks included.
                    btnAdd.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_termAdd_btnAdd"); //判定用户的权限btnAdd
                    btnCanCel.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_termAdd_btnCanCel"); //判定用户的权限btnCanCel
                }
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedDate is a nullable date, and an empty nullable turns into "" through
                // ToString. So an unpicked start or end date fails this check just like an empty
                // term name.
                if (txtTerm.Text.ToString() != "" && rdpTimeS.SelectedDate.ToString() != "" && rdpTimeD.SelectedDate.ToString() != "")
                {
                    ZendaVio.SRMP_BLL.Model.Eo_Term eMod = new ZendaVio.SRMP_BLL.Model.Eo_Term();
                    ZendaVio.SRMP_BLL.BLL.Eo_Term eBll = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                    ZendaVio.SRMP_BLL.DAL.Eo_Term eDal = new ZendaVio.SRMP_BLL.DAL.Eo_Term();
                    // The id comes from the data layer before the other fields are filled, and it
                    // becomes the new record's key.
                    eMod.Eo_TermId = eDal.CreateId();
                    eMod.Eo_TermName = this.txtTerm.Text.Trim();
                    eMod.Eo_TermStart = this.rdpTimeS.SelectedDate;
                    eMod.Eo_TermEnd = this.rdpTimeD.SelectedDate;
                    // Every newly added term starts in state "0".
                    eMod.Eo_TermState = "0";
                    eBll.Add(eMod);
                    // The inputs are cleared only after Add returns, so a failed save leaves the
                    // user's entries in place.
                    this.txtTerm.Text = "";
                    this.rdpTimeS.SelectedDate = null;
                    this.rdpTimeD.SelectedDate = null;
                    // Registering under the key "mykey" lets only one startup script with that key
                    // run per request.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                else
                {
                    Response.Write("<script>alert('请将信息输入完整!')</script>");
                }
            }
            catch (Exception ex)
            {
                // The log sits one folder above this page. It is opened for appending in Unicode,
                // so earlier entries are kept.
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                // The exception message travels to the error page in the ErrorId query value.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //"取消"按钮
        protected void btnCanCel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
