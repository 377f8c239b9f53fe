/*
 * Lets a logged-in user with the right permissions maintain the list of prize card types: it shows
 * them in a list box, adds a new one, and deletes one that nothing refers to. Page_Load checks the
 * session login, then page permission, then per-button permission, and fills the list on the first
 * load. Adding compares the new name with every stored name, then asks the business layer for a
 * new number and saves the type. Deleting refuses when prize cards or extended prize records refer
 * to the type. After each change lstcardtype rebuilds the list from storage, and any exception is
 * appended to a text log before the user is sent to an error page.
 */
using System;
using System.Data;
using System.Web.UI;
using ZendaVio.SRMP_BLL.BLL;
using System.Web.UI.WebControls;
using System.IO;

namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_CardType : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer object shared by the add handler for listing, numbering and saving types.
        /// </summary>
        ZendaVio.SRMP_BLL.BLL.Pe_CardType type = new ZendaVio.SRMP_BLL.BLL.Pe_CardType();
        /// <summary>
        /// Model filled in and passed to Add when a new type is stored.
        /// </summary>
        ZendaVio.SRMP_BLL.Model.Pe_CardType model = new ZendaVio.SRMP_BLL.Model.Pe_CardType();
        /// <summary>
        /// Duplicate flag for btnAdd_Click1, where 0 means the name already exists. ASP.NET builds
        /// a new page object for each request, so it starts at 1 on every postback.
        /// </summary>
        public int NoSame = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                // Ends the response after the two scripts, so no page content is rendered for a
                // visitor who is not logged in.
                Response.End();
            }
            else
            {
                PublicClass cls = new PublicClass();
                // The user's permission string from the session is checked against the page key
                // first, and the button keys are checked only after the page check passes.
                if (!cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_CardType"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Button visibility is set again on every request, including postbacks, so it
                    // follows the current session permissions.
                    btnAdd.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_CardType_btnAdd");
                    btnDelete.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_CardType_btnDelete");
                    btnCancel.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_CardType_btnCancel");
                    try
                    {
                        if (!this.IsPostBack)
                        {
                            // Filled only on the first load; on postback the list box keeps its
                            // items through view state until an add or delete rebuilds it.
                            lstcardtype();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Appends the message, the full exception text, the session login value
                        // and the time to UserError.txt in Unicode, then puts the message in the
                        // error page's query string.
                        string GetUserError = Server.MapPath(@"..\UserError.txt");
                        using StreamWriter txt = new StreamWriter(GetUserError, true, System.Text.Encoding.Unicode);
                        txt.WriteLine((ex.Message.ToString() + (ex.ToString() + ("---------" + (Convert.ToString(Session["Eo_UserLog"]) + ("--------" + System.DateTime.Now))))));
                        txt.WriteLine("---------------------------------------------------------------------------------------------------");
                        txt.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        protected void btnAdd_Click1(object sender, EventArgs e)
        {
            try
            {
                if (txtAddCard.Text == "")
                {
                    Response.Write("<script>window.alert('请输入添加卡类别!');</script>");
                }
                else
                {
                    // An empty filter loads every type so the new name can be compared with each
                    // existing one.
                    DataSet ds = type.GetList("");
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The C# == comparison is ordinal, so "Gold" and "gold" count as different
                        // names.
                        if (txtAddCard.Text == ds.Tables[0].Rows[i]["TypeName"].ToString())
                        {
                            NoSame = 0;
                        }
                    }
                    if (NoSame == 0)
                    {
                        Response.Write("<script>window.alert('与已有类别相同，请重新输入！');</script>");
                        this.txtAddCard.Text = "";
                    }
                    else
                    {
                        model.TypeName = txtAddCard.Text; //获取添加奖卡
                        // The new number comes from the business layer, not from user input.
                        model.TypeNo = type.CreateId(); //获取编号
                        type.Add(model);//添加奖卡类别
                        lstcardtype();
                    }
                }
                // Clears the text box in every outcome: empty input, duplicate name, or successful
                // add.
                this.txtAddCard.Text = "";
            }
            catch (System.Exception ex)
            {
                string GetUserError = Server.MapPath(@"..\UserError.txt");
                using StreamWriter txt = new StreamWriter(GetUserError, true, System.Text.Encoding.Unicode);
                txt.WriteLine((ex.Message.ToString() + (ex.ToString() + ("---------" + (Convert.ToString(Session["Eo_UserLog"]) + ("--------" + System.DateTime.Now))))));
                txt.WriteLine("---------------------------------------------------------------------------------------------------");
                txt.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        protected void btnDelete_Click1(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is an empty string when no item is chosen.
                if (this.lstCardType.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('请选择已有类别，删除失败！');</script>");
                    return;
                }
                else
                {
                    // Single quotes are doubled because the value is placed inside quoted filter
                    // text.
                    string selectedType = this.lstCardType.SelectedValue.Replace("'", "''");
                    ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard se = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard();
                    // Both usage lookups run before either count is checked. One row in either
                    // table is enough to block the delete.
                    DataSet dsPrizeCard = se.GetList("TypeNo='" + selectedType + "'");
                    ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend allPrizeExtendBLL = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                    DataSet dsPeAllPrize = allPrizeExtendBLL.GetList("CardTypeId='" + selectedType + "'");
                    if (dsPrizeCard.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('此卡正在使用当中，无法删除！');</script>");
                        return;
                    }
                    else if (dsPeAllPrize.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('此卡正在使用当中，无法删除！');</script>");
                        return;
                    }
                    else
                    {
                        // The list item value is TypeNo, the same key used in the two usage
                        // filters above.
                        type.Delete(this.lstCardType.SelectedValue);//删除奖卡类别
                        lstcardtype();
                    }
                }
                this.txtAddCard.Text = "";
            }
            catch (System.Exception ex)
            {
                string GetUserError = Server.MapPath(@"..\UserError.txt");
                using StreamWriter txt = new StreamWriter(GetUserError, true, System.Text.Encoding.Unicode);
                txt.WriteLine((ex.Message.ToString() + (ex.ToString() + ("---------" + (Convert.ToString(Session["Eo_UserLog"]) + ("--------" + System.DateTime.Now))))));
                txt.WriteLine("---------------------------------------------------------------------------------------------------");
                txt.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click1(object sender, EventArgs e)
        {
            // Asks the browser to run CloseAndRebind when the returned page loads.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
        }
        /// <summary>
        /// 获取类别
        /// </summary>
        private void lstcardtype()
        {
            try
            {
                // Cleared first so that rebuilding after an add or delete does not duplicate
                // entries.
                this.lstCardType.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Pe_CardType se = new Pe_CardType();
                DataSet ds = se.GetList("");
                ListItem item = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    // The value holds the type number, used for deletion, and the text holds the
                    // name, used for the duplicate check, so each type appears once under its
                    // name.
                    item.Value = ds.Tables[0].Rows[i]["TypeNo"].ToString();
                    item.Text = ds.Tables[0].Rows[i]["TypeName"].ToString();
                    this.lstCardType.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                // If loading the list fails, the error is written to the same log and the user is
                // redirected, so the list box may be left empty.
                string GetUserError = Server.MapPath(@"..\UserError.txt");
                using StreamWriter txt = new StreamWriter(GetUserError, true, System.Text.Encoding.Unicode);
                txt.WriteLine((ex.Message.ToString() + (ex.ToString() + ("---------" + (Convert.ToString(Session["Eo_UserLog"]) + ("--------" + System.DateTime.Now))))));
                txt.WriteLine("---------------------------------------------------------------------------------------------------");
                txt.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
