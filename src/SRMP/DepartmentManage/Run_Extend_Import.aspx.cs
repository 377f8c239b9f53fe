/*
 * Lets a logged-in user with the right permission create a prize distribution for a chosen prize
 * type, card type, weave value and year-month, optionally with one zero-amount detail row per
 * department. Page_Load gates access by session and permission keys and shows or hides the two
 * buttons by their own keys. On the first load it fills the prize and card dropdowns, each headed
 * by a 请选择 placeholder. Btn_Confirm_Click rejects the placeholders and builds the master model.
 * When the box is checked, it first writes detail rows for departments not listed in
 * xmlExcept.xml, then adds the master row and calls CloseAndRebind on the client. Every handler
 * logs failures to UserError.txt and redirects to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL.BLL;
using System.Linq;
using Telerik.Web.UI;
using System.IO;
using System.Text;
using ZendaVio.SRMP_BLL.Tool;

namespace SRMP.DepartmentManage
{
    public class Run_Extend_Import : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected DropDownList DropPrizeType;
        protected DropDownList DropCardType;
        protected DropDownList DropWeave;
        protected CheckBox ChkDepartmentCheck;
        protected DropDownList DropYear;
        protected DropDownList DropMonth;
        protected Button Btn_Confirm;
        protected Button Btn_Cancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no login in the session, the page alerts, sends the parent window to the login
            // page and ends the response, so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass pub = new PublicClass();
                // The user's permission string must grant the page key; each button is then shown
                // only if the string also grants that button's own key, checked on every request.
                if (!pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Import"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    Btn_Confirm.Visible = pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Import_Btn_Confirm");
                    Btn_Cancel.Visible = pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Import_Btn_Cancel");
                    try
                    {
                        // The lists are filled only on the first request; on postbacks their items
                        // come back from view state, and adding them again would append a second
                        // copy.
                        if (!IsPostBack)
                        {
                            DropYear.SelectedValue = DateTime.Now.Year.ToString();
                            DataPrizeType();
                            DataCardType();
                        }
                    }
                    catch (Exception ex)
                    {
                        //记录当前用户名
                        string strpath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                        // The log entry holds the message, the full exception text, the session
                        // login and the current time, followed by a separator line; the redirect
                        // then carries the message in the query string.
                        sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        /// <summary>
        /// 为奖金类型下拉列表赋值
        /// </summary>
        private void DataPrizeType()
        {
            try
            {
                // An empty filter is passed. The placeholder item goes first so that
                // Btn_Confirm_Click can detect an unchosen type by its value.
                Pe_PrizeType lv_Pt = new Pe_PrizeType();
                DataSet ds = lv_Pt.GetList("");
                ListItem li = new ListItem();
                li.Text = "请选择";
                li.Value = "请选择";
                DropPrizeType.Items.Add(li);

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    // PrizeNo codes are the values and are stored as PrizeTypeId on confirm; the
                    // text shown is PrizeName.
                    li.Value = ds.Tables[0].Rows[i]["PrizeNo"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["PrizeName"].ToString();
                    DropPrizeType.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 为卡类型下拉列表赋值
        /// </summary>
        private void DataCardType()
        {
            try
            {
                // Follows the same pattern as the prize list: placeholder first, then TypeNo as
                // value and TypeName as text; the value becomes CardTypeId on confirm.
                Pe_CardType lv_Pc = new Pe_CardType();
                DataSet ds = lv_Pc.GetList("");
                ListItem li = new ListItem();
                li.Text = "请选择";
                li.Value = "请选择";
                DropCardType.Items.Add(li);

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["TypeNo"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["TypeName"].ToString();
                    DropCardType.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void Btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Only registers the client-side CancelEdit call; nothing is written.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 初始化(在当前奖金年份中增加数据)
        /// </summary>
        protected void Btn_Confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Both placeholder checks return before any id is created or any row is written.
                if (DropPrizeType.SelectedValue == "请选择")
                {
                    Response.Write("<script>alert('奖金类别必须选择!')</script>");
                    return;
                }
                if (DropCardType.SelectedValue == "请选择")
                {
                    Response.Write("<script>alert('卡类别必须选择!')</script>");
                    return;
                }

                //奖金发放增加到主表中
                ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend lv_pap = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend lv_papp = new ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend();
                Pe_AllPrizeExtend lv_ppx = new Pe_AllPrizeExtend();
                // The id is generated before any insert so that the department rows below can
                // reference it while the master row is still unsaved.
                lv_pap.PrizeExtendId = lv_papp.CreateId();
                // A new distribution starts with a zero total and the unaudited state 否.
                // ExtendMonth joins the two dropdown values with 年 and 月, so year value Y and
                // month value M give "Y年M月".
                lv_pap.AllMoney = 0;
                lv_pap.PrizeTypeId = DropPrizeType.SelectedValue;
                lv_pap.CardTypeId = DropCardType.SelectedValue;
                lv_pap.Weave = DropWeave.SelectedValue;
                lv_pap.AuditingState = "否";
                lv_pap.ExtendMonth = DropYear.SelectedValue + "年" + DropMonth.SelectedValue + "月";

                if (ChkDepartmentCheck.Checked == true)
                {
                    lv_pap.DepartmentCheck = "是";

                    //查询系部部门记录
                    Pe_AllPrizeExtend allPrizeExtendBLL = new Pe_AllPrizeExtend();
                    // GetBuildRecord supplies the department rows, read here through StructureNo
                    // and StructureName, that the loop walks.
                    DataSet lv_dsBuild = allPrizeExtendBLL.GetBuildRecord();
                    DataSet lv_ds = lv_ppx.GetResult("", "");
                    Pe_DepartmentPeizeExtend lv_Pdp = new Pe_DepartmentPeizeExtend();
                    ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend lv_pp = new ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend();
                    ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend lv_pdd = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();

                    //获取XML的数据
                    DataSet lv_dsExcept = new DataSet();
                    // The first table of xmlExcept.xml lists, in its name column, the department
                    // names that get no detail row.
                    lv_dsExcept.ReadXml(Server.MapPath("../xmlExcept.xml"));

                    //部门奖金发放明细表增加数据
                    for (int i = 0; i < lv_dsBuild.Tables[0].Rows.Count; i++)
                    {
                        // Single quotes in the name are doubled for the DataTable.Select filter,
                        // so a name such as A'B matches its XML entry instead of breaking the
                        // expression. A department is added only when no exception row matches.
                        if (lv_dsExcept.Tables[0].Select("name='" + lv_dsBuild.Tables[0].Rows[i]["StructureName"].ToString().Replace("'", "''") + "'").Count() == 0)
                        {
                            // The same model instance is refilled and passed to Add for each
                            // department. Each row gets a fresh id, the master id, zero money and
                            // the unaudited state.
                            lv_pdd.DepartmentExtendId = lv_pp.CreateId();
                            lv_pdd.DepartmentId = lv_dsBuild.Tables[0].Rows[i]["StructureNo"].ToString();
                            lv_pdd.PrizeExtendId = lv_pap.PrizeExtendId;
                            lv_pdd.AllMoney = 0;
                            lv_pdd.AuditingState = "否";
                            lv_Pdp.Add(lv_pdd);
                        }
                    }
                }
                else
                {
                    lv_pap.DepartmentCheck = "否";
                }
                // The master row is added only after its detail rows; the client-side
                // CloseAndRebind is then registered.
                lv_ppx.Add(lv_pap);
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
