/*
 * Serves a form for filing a repair request. On the first request it fills the repair-class
 * drop-down from the repair-class business layer. On submit it builds one repair-detail record
 * from the text boxes, the drop-down and the session, and adds it through the business layer. Each
 * request first needs a login in session and a page-level permission check, and per-button
 * permission keys then decide which buttons are shown. Failures in loading or saving are appended
 * to a shared UserError.txt log before the user is sent to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Data.SqlClient;
using System.Data;
using System.IO;

namespace SRMP.PPM
{
    public class ZendaVio_SRMP_PPM_1_1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected RadComboBox cborepairclass;
        protected TextBox txtaddress;
        protected TextBox txtrepaircontent;
        protected TextBox txtgrade;
        protected TextBox txtrepairreason;
        protected TextBox txtcompensation;
        protected TextBox txtrepaircontact;
        protected Label Label10;
        protected TextBox txtrepairremark;
        protected Button btnQuery;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login, the response writes an alert and sends the parent frame to the
            // login page; Response.End stops the page here, so nothing below runs for a request
            // without a login.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                // PublicMuster is checked against the session's permission string, first for the
                // page key and later for one key per button.
                PublicClass pclass = new PublicClass();
                //判定调入的菜单项功能是否有权限 
                if (!pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_1"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    try
                    {
                        // The drop-down is filled only on the first request, so postbacks from the
                        // buttons don't add the classes a second time.
                        if (!IsPostBack)
                        {

                            Dataclass();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each failure is appended as one Unicode line holding the message, the
                        // full exception text, the session login and the current time, followed by
                        // a separator line; the user is then redirected with the message in
                        // ErrorId.
                        string sFile = Server.MapPath("..\\UserError.txt");
                        using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                        oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                        oSw.Close();

                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }

                    #region 功能权限
                    // Button visibility is set on every request, postbacks included, but only for
                    // users who passed the page check above.
                    btnQuery.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_1_btnQuery");
                    btnCancel.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_1_btnCancel");


                    #endregion
                }
            }
        }
        //添加保修记录
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            ///定义变量
            string sUserLog;
            string sUserDeparment;

            try
            {
                // Both session values are read with ToString, so a missing DepartmentId throws
                // here and ends in the catch below.
                sUserLog = Session["Eo_UserLog"].ToString();
                sUserDeparment = Session["DepartmentId"].ToString();

                // Address and repair content are the only required fields; the other text boxes
                // may be blank and are stored trimmed.
                if (txtaddress.Text.ToString() == "" || txtrepaircontent.Text.ToString() == "")
                {
                    Response.Write("<script>alert('请将信息输入完整,添加失败！')</script>");
                    return;
                }
                // A department made only of spaces counts as none.
                if (sUserDeparment.Trim() == "")
                {
                    Response.Write("<script>alert('您没有加入行政部门,添加失败！')</script>");
                    return;
                }
                ZendaVio.SRMP_PPM.Model.PPM_repairdetail model = new ZendaVio.SRMP_PPM.Model.PPM_repairdetail();
                ZendaVio.SRMP_PPM.BLL.PPM_repairdetail bllPPM_repairdetail = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
                ZendaVio.SRMP_PPM.DAL.PPM_repairdetail dalPPM_repairdetail = new ZendaVio.SRMP_PPM.DAL.PPM_repairdetail();
                // The new id comes from the data-access class, while the insert itself goes
                // through the business class.
                model.tb_repairdetailId = dalPPM_repairdetail.CreateId();
                // Only the date part is stored, as a dash-separated year-month-day string with no
                // time.
                model.tb_repairtime = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
                model.tb_repairdepartment = sUserDeparment.Trim();
                model.tb_repairclass = cborepairclass.Text.Trim();
                // Both the shown text and the selected value of the drop-down are stored.
                model.tb_repairclassId = cborepairclass.SelectedValue.Trim();
                model.tb_address = txtaddress.Text.Trim();
                model.tb_grade = txtgrade.Text.Trim();
                model.tb_repaircontent = txtrepaircontent.Text.Trim();
                model.tb_repairreason = txtrepairreason.Text.Trim();
                model.tb_repaircompensation = txtcompensation.Text.Trim();
                model.tb_repairpersonNo = sUserLog.Trim();
                model.tb_repaircontact = txtrepaircontact.Text.Trim();
                model.tb_repairremark = txtrepairremark.Text.Trim();
                // New requests start with both state fields set to 否, the "no" value.
                model.tb_repairreversestate = "否";
                model.tb_repairresolvestate = "否";

                bllPPM_repairdetail.Add(model);
                // Registers a call to the client-side CloseAndRebind function; it is reached only
                // when Add returned without throwing.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);

            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //加载报修项目
        private void Dataclass()
        {
            ZendaVio.SRMP_PPM.BLL.PPM_repairclass bllPPM_repairclass = new ZendaVio.SRMP_PPM.BLL.PPM_repairclass();
            // A single-space filter is passed; each returned row becomes one item, in row order,
            // with tb_repairclassId as its value and tb_repairclass as its text.
            DataSet ds = bllPPM_repairclass.GetList(" ");

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                RadComboBoxItem item = new RadComboBoxItem();
                item.Value = ds.Tables[0].Rows[i]["tb_repairclassId"].ToString();
                item.Text = ds.Tables[0].Rows[i]["tb_repairclass"].ToString();
                cborepairclass.Items.Add(item);
            }

        }

        //取消
        protected void btnCancel_Click(object sender, EventArgs e)
        {

            // Cancel saves nothing and only registers the client-side CancelEdit call, under the
            // same key as the save script.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
