/*
 * Shows one repair detail record and lets the user mark it resolved. Page_Load checks login and
 * the page permission and then, on the first load only, calls LoadData. LoadData reads the record
 * named by the Id request value, plus the current user's name, into labels and text boxes. Button
 * visibility comes from per-button permission keys on every request. btnQuery_Click loads the
 * record model by the same Id; if the resolved box is ticked, it sets the state to "是" and updates
 * it, then asks the client to run CloseAndRebind. SqlValue doubles single quotes so that values
 * can sit inside the quoted filter strings.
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

namespace SRMP.PPM
{
    public partial class ZendaVio_SRMP_PPM_1_4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }

            else
            {
                //调用权限判定类开始
                PublicClass pc = new PublicClass();
                if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_4"))
                    Response.Redirect("../PageError.aspx");
                else
                {
                    try
                    {
                        // LoadData runs only on the first request. On postbacks the controls keep
                        // their posted and view-state values, so a box the user just ticked is not
                        // overwritten with the stored state.
                        if (!IsPostBack)
                        {
                            LoadData();
                        }
                    }
                    catch (Exception ex)
                    {
                        string pagePath;
                        pagePath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter errorSW = new StreamWriter(pagePath, true, System.Text.Encoding.Unicode);
                        errorSW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        errorSW.WriteLine("---------------------------------------------------------------------------------------------------");
                        errorSW.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                    btnQuery.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_4_btnQuery");
                    btnCancel.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_4_btnCancel");
                }
            }
        }

        /// <summary>
        /// Doubles each single quote and turns null into "". For example, "a'b" becomes "a''b",
        /// which stays one literal inside the surrounding '...' of a filter.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        //装载数据
        private void LoadData()
        {
            ZendaVio.SRMP_PPM.BLL.PPM_repairdetail bll = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
            ZendaVio.SRMP_BLL.BLL.Os_User os = new ZendaVio.SRMP_BLL.BLL.Os_User();
            // Takes the first row of the result. If no row matches the Id, Rows[0] throws, and
            // Page_Load's catch logs the error and redirects.
            DataSet ds = bll.GetList1("tb_repairdetailId='" + SqlValue(Request["Id"]) + "'");
            this.lbldepartment.Text = ds.Tables[0].Rows[0]["StructureName"].ToString();
            this.lblrepairclass.Text = ds.Tables[0].Rows[0]["tb_repairclass"].ToString();
            this.lbladdress.Text = ds.Tables[0].Rows[0]["tb_address"].ToString();
            this.lblgrade.Text = ds.Tables[0].Rows[0]["tb_grade"].ToString();
            this.lblrepaircontent.Text = ds.Tables[0].Rows[0]["tb_repaircontent"].ToString();
            this.lblrepairreason.Text = ds.Tables[0].Rows[0]["tb_repairreason"].ToString();
            this.lblcompensation.Text = ds.Tables[0].Rows[0]["tb_repaircompensation"].ToString();
            // The person name shown is the logged-in user's own name, looked up by the session
            // login value, not a field of the repair record.
            DataSet dsos = os.GetList("Eo_UserLog='" + SqlValue(Session["Eo_UserLog"].ToString()) + "'");
            this.lblpersonNo.Text = dsos.Tables[0].Rows[0]["Eo_UserName"].ToString();
            this.lblcontact.Text = ds.Tables[0].Rows[0]["tb_repaircontact"].ToString();
            this.txtremark.Text = ds.Tables[0].Rows[0]["tb_repairremark"].ToString();
            this.txtreverse.Text = ds.Tables[0].Rows[0]["tb_repairreverse"].ToString();
            // A record already resolved shows a ticked, disabled box, so it cannot be unticked
            // from this page.
            if (ds.Tables[0].Rows[0]["tb_repairresolvestate"].ToString() == "是")
            {
                this.chkresolvestate.Checked = true;
                this.chkresolvestate.Enabled=false;
            }
        }
        //确定保存
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                //如果改变了审核状态，则修改
                if (this.chkresolvestate.Checked)
                {
                    // The model is fetched fresh by Id, so every field except the resolve state is
                    // written back as stored.
                    ZendaVio.SRMP_PPM.Model.PPM_repairdetail repairdetailmod = new ZendaVio.SRMP_PPM.Model.PPM_repairdetail();
                    ZendaVio.SRMP_PPM.BLL.PPM_repairdetail repairdetailbll = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
                    repairdetailmod = repairdetailbll.GetModel(Convert.ToString(Request["Id"]));
                    repairdetailmod.tb_repairresolvestate = "是";
                    repairdetailbll.Update(repairdetailmod);
                }
                // Runs whether or not anything was updated, so the dialog closes in both cases.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only asks the client to run CancelEdit; nothing is saved.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
