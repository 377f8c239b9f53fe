/*
 * Shows one repair request, chosen by the Id query value, and lets a permitted user store a reply
 * to it. Page_Load checks login and the page permission on every request. It fills the labels
 * through LoadData only on first load, then shows or hides the two buttons by their own permission
 * keys. btnQuery_Click reloads the record, writes the reply and marks it replied, then asks the
 * parent window to close and rebind; btnCancel_Click only runs a client script. Errors while
 * loading or saving are appended to UserError.txt and end in a redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_PPM.BLL;
using ZendaVio.SRMP_PPM.Model;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using System.IO;
using Telerik.Web.UI;
namespace SRMP.PPM
{
    public class ZendaVio_SRMP_PPM_3 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected Label lbldepartment;
        protected Label lblrepairclass;
        protected Label lbladdress;
        protected Label lblgrade;
        protected Label lblrepaircontent;
        protected Label lblrepairreason;
        protected Label lblcompensation;
        protected Label lblpersonNo;
        protected Label lblcontact;
        protected Label lblremark;
        protected Label lblresolvestate;
        protected TextBox txtreverse;
        protected Button btnQuery;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login, the script alerts and sends the parent window to the login page,
            // and Response.End stops the request so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            PublicClass Pub = new PublicClass();
            // Session Eo_UserPopedom holds the user's permission data; PublicMuster decides
            // whether that data grants the named key.
            if (!Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_3"))
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            try
            {
                // The labels are filled only on first load; on postbacks they keep their values
                // through view state, and the reply box keeps what the user typed.
                if (!IsPostBack)               
                    LoadData();
            }
            catch (Exception eError)
            {
                // Appends one Unicode line to UserError.txt one folder up, holding the message,
                // the full exception text, the login name and the time, followed by a separator
                // line. It then redirects with the message in the query string.
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(eError.Message.ToString() + eError.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + eError.Message.ToString() + ",请与管理员联系！");
            }
            btnQuery.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_btnQuery");
            btnCancel.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_3_btnCancel");
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For
        /// example, O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

         private void LoadData()
        {
            ZendaVio.SRMP_PPM.BLL.PPM_repairdetail PPM_repairdetail = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
            ZendaVio.SRMP_BLL.BLL.Os_User OsUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
            // Expects at least one row for the Id; with none, Rows[0] throws and Page_Load's catch
            // logs the error and redirects.
            DataSet Data = PPM_repairdetail.GetList1("tb_repairdetailId='" + SqlText(Request["Id"]) + "'");
                lbldepartment.Text = Data.Tables[0].Rows[0]["StructureName"].ToString();
                lblrepairclass.Text = Data.Tables[0].Rows[0]["tb_repairclass"].ToString();
                lbladdress.Text = Data.Tables[0].Rows[0]["tb_address"].ToString();
                lblgrade.Text = Data.Tables[0].Rows[0]["tb_grade"].ToString();
                lblrepaircontent.Text = Data.Tables[0].Rows[0]["tb_repaircontent"].ToString();
                lblrepairreason.Text = Data.Tables[0].Rows[0]["tb_repairreason"].ToString();
                lblcompensation.Text = Data.Tables[0].Rows[0]["tb_repaircompensation"].ToString();
                // The requester is stored as a login name, so a second query turns it into a
                // display name; this also needs a matching user row, or Rows[0] throws.
                DataSet Data1 = OsUser.GetList("Eo_UserLog='" + SqlText(Data.Tables[0].Rows[0]["tb_repairpersonNo"].ToString()) + "'");
                lblpersonNo.Text = Data1.Tables[0].Rows[0]["Eo_UserName"].ToString();
                lblcontact.Text = Data.Tables[0].Rows[0]["tb_repaircontact"].ToString();
                lblremark.Text = Data.Tables[0].Rows[0]["tb_repairremark"].ToString();
                lblresolvestate.Text = Data.Tables[0].Rows[0]["tb_repairresolvestate"].ToString();
                txtreverse.Text = Data.Tables[0].Rows[0]["tb_repairreverse"].ToString();
                   // Once the resolve state is "是", the reply box is disabled so the reply can no
                   // longer be edited here.
                   if (lblresolvestate.Text.Trim() == "是")
                         { 
                            txtreverse.Enabled = false;
                        }
        }
        protected void btnQuery_Click(object sender, EventArgs e)
        {

            try
            {
                // An empty or whitespace-only reply only writes an alert and leaves the record
                // unchanged.
                if (txtreverse.Text.Trim() != "")
                {
                    ZendaVio.SRMP_PPM.Model.PPM_repairdetail PPM_repairdetail = new ZendaVio.SRMP_PPM.Model.PPM_repairdetail();
                    ZendaVio.SRMP_PPM.BLL.PPM_repairdetail OSPPM_repairdetail = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
                    // Fetches the stored record again rather than building a new one, so Update
                    // changes only the reply text and the reply state and keeps the other fields.
                    PPM_repairdetail = OSPPM_repairdetail.GetModel(Convert.ToString(Request["Id"]));
                    PPM_repairdetail.tb_repairreverse = txtreverse.Text.ToString();
                    PPM_repairdetail.tb_repairreversestate = "是";
                    OSPPM_repairdetail.Update(PPM_repairdetail);
                    // After the save, the page asks its client-side CloseAndRebind function to run
                    // once this postback renders.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey",  "CloseAndRebind();", true);
                    }
                else
                    Response.Write("<script>alert('请输入回复信息！')</script>");
            }
            catch (Exception Ex)
            {
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Only tells the client to run CancelEdit; nothing is saved.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
            , "CancelEdit();", true);
        }
    }
}
