/*
 * Lets a logged-in user with the right permission change the amount of one prize record, chosen by
 * the ID request parameter, and then rolls that change up through two levels of totals. Page_Load
 * checks the session login and the PublicMuster permission keys, and shows each button only when
 * its own key is granted. On the first request it fills the form and warns when the linked
 * department record is already audited. BtnConfirm_Click saves the amount, recomputes the
 * department record's AllMoney from its prizes, then recomputes the top record's AllMoney from its
 * department records.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP_BLL.BLL;
using System.Data;

namespace SRMP.DepartmentManage
{
    public partial class Run_Department_auditUpdate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Eo_UserLog is set by the login page; without it the script alerts, sends the parent
            // window to the login page, and Response.End stops the request so none of the code
            // below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }

            PublicClass publicClass = new PublicClass();
            // The permission string stored at login is checked against this page's key; users
            // without that key are redirected to the error page.
            if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Department_auditUpdate")) 
            { 
                Response.Redirect("../PageError.aspx");
                return;
            }

            // Runs on every request, postbacks included, so each button stays visible only while
            // the permission string grants its own key.
            this.BtnConfirm.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Department_auditUpdate_BtnConfirm");
            this.BtnCancel.Visible  = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Department_auditUpdate_BtnCancel");

            try
            {
                // Fields are filled only on the first request, so an amount typed by the user
                // survives the postback that BtnConfirm_Click handles.
                if (!IsPostBack)
                {
                    Pe_PopPrize bll = new Pe_PopPrize();
                    // Single quotes in ID are doubled so the value stays inside the quoted filter,
                    // e.g. ID ab'c becomes PrizeId='ab''c'.
                    DataSet ds = bll.GetResult("PrizeId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'","");
                    // With no matching prize the page alerts and closes the editor through the
                    // client CancelEdit function, leaving the fields empty.
                    if (ds.Tables[0].Rows.Count == 0)
                    { 
                        Response.Write("<script>alert('请先选择相关数据！')</script>");
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                        return;
                    }

                    LblTeacherId.Text = ds.Tables[0].Rows[0]["TeacherId"].ToString();
                    TxtName.Text      = ds.Tables[0].Rows[0]["Eo_UserName"].ToString();
                    TxtMoney.Text     = ds.Tables[0].Rows[0]["Money"].ToString();
                    this.Page.Title = TxtName.Text + " — 调整";

                    // The prize's BoonDepartmentId is the key of its department record, which is
                    // looked up by DepartmentExtendId next.
                    string DepartmentChildId = ds.Tables[0].Rows[0]["BoonDepartmentId"].ToString();


                    Pe_DepartmentPeizeExtend deptExtendBLL = new Pe_DepartmentPeizeExtend();
                    DataSet dsAuditingState = deptExtendBLL.GetList("DepartmentExtendId = '" + DepartmentChildId + "' ");

                    // An AuditingState of 是 marks the department record as audited, and the page
                    // then alerts and closes the editor; only the first returned row is read.
                    if (dsAuditingState.Tables[0].Rows[0]["AuditingState"].ToString() == "是")
                    {
                        Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // MapPath resolves ..\UserError.txt against this page's folder, so the log sits
                // one level up; the writer appends in UTF-16 and records the message, stack trace,
                // login name and time.
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

       
        /// <summary>
        /// Saves the edited amount and then recomputes the two totals that depend on it, in order:
        /// prize, department record, top record.
        /// </summary>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty amount only alerts, but CloseAndRebind below is still registered in
                // both branches.
                if (TxtMoney.Text != "")
                {
                    Pe_PopPrize bll      = new Pe_PopPrize();
                    ZendaVio.SRMP_BLL.Model.Pe_PopPrize model    = new ZendaVio.SRMP_BLL.Model.Pe_PopPrize();

                    // The prize row is read again so that every field except Money is written back
                    // with its stored value.
                    DataSet ds = bll.GetResult("PrizeId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'","");

                    model.BoonDepartmentId = ds.Tables[0].Rows[0]["BoonDepartmentId"].ToString();
                    // decimal.Parse throws on text that is not a number, e.g. 12a, and that
                    // exception lands in the catch block.
                    model.Money            = decimal.Parse(TxtMoney.Text.ToString());
                    model.PrizeExtendId    = ds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                    model.PrizeId          = Convert.ToString(Request["ID"]);
                    model.Remarks          = ds.Tables[0].Rows[0]["Remarks"].ToString();
                    model.TeacherId        = ds.Tables[0].Rows[0]["TeacherId"].ToString();
                    model.SpecialPeople    = ds.Tables[0].Rows[0]["SpecialPeople"].ToString();
                    // The prize is updated before the lists below are read, so the department sum
                    // can include the new amount.
                    bll.Update(model);
                        Pe_PopPrize bollpop = new Pe_PopPrize();
                        Pe_DepartmentPeizeExtend bllpde = new Pe_DepartmentPeizeExtend();
                        ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend modelpde = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();

                        DataSet dspde = bllpde.GetList("DepartmentExtendId='" + ds.Tables[0].Rows[0]["BoonDepartmentId"].ToString() + "'");
                        DataSet dspop = bollpop.GetList("BoonDepartmentId='" + ds.Tables[0].Rows[0]["BoonDepartmentId"].ToString() + "'");

                        modelpde.DepartmentExtendId = dspde.Tables[0].Rows[0]["DepartmentExtendId"].ToString();
                        // Compute with the filter True sums Money over every prize in the
                        // department, e.g. prizes of 100, 250 and 50 give AllMoney 400; the other
                        // department fields are copied back unchanged.
                        modelpde.AllMoney         = decimal.Parse(dspop.Tables[0].Compute("Sum(Money)", "True").ToString());
                        modelpde.DepartmentId    = dspde.Tables[0].Rows[0]["DepartmentId"].ToString();
                        modelpde.PrizeExtendId     = dspde.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                        modelpde.AuditingTime  = dspde.Tables[0].Rows[0]["AuditingTime"].ToString();
                        modelpde.Remarks        = dspde.Tables[0].Rows[0]["Remarks"].ToString();
                        modelpde.AuditingState = dspde.Tables[0].Rows[0]["AuditingState"].ToString();
                        bllpde.Update(modelpde);

                        Pe_AllPrizeExtend bllpae = new Pe_AllPrizeExtend();
                        ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend modelpae = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                        // The department record's PrizeExtendId selects both the top record and
                        // every department record under it.
                        DataSet dspae = bllpae.GetList("PrizeExtendId='" + dspde.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");
                        DataSet dspps = bllpde.GetList("PrizeExtendId='" + dspde.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");

                        modelpae.PrizeExtendId = dspae.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                        modelpae.PrizeTypeId = dspae.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                        modelpae.AccountTime = dspae.Tables[0].Rows[0]["AccountTime"].ToString();
                        // Sums AllMoney across those department records, e.g. departments at 400
                        // and 600 make the top total 1000; the other top-record fields are copied
                        // back unchanged.
                        modelpae.AllMoney = decimal.Parse(dspps.Tables[0].Compute("Sum(AllMoney)", "True").ToString());
                        modelpae.AuditingState = dspae.Tables[0].Rows[0]["AuditingState"].ToString();
                        modelpae.CardTypeId = dspae.Tables[0].Rows[0]["CardTypeId"].ToString();
                        modelpae.DepartmentCheck = dspae.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                        modelpae.ExtendMonth = dspae.Tables[0].Rows[0]["ExtendMonth"].ToString();
                        modelpae.Remarks = dspae.Tables[0].Rows[0]["Remarks"].ToString();
                        modelpae.Weave = dspae.Tables[0].Rows[0]["Weave"].ToString();
                        bllpae.Update(modelpae);

                }
                else 
                {
                    Response.Write("<script>alert('请输入金额！')</script>");
                }
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);

            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Only registers the client CancelEdit script; nothing is saved.
        /// </summary>
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
