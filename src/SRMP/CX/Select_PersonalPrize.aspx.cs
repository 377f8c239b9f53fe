/*
 * Shows the logged-in user's own records in two Telerik grids. grdShow lists audited prize
 * payouts, filtered by year, month and prize type, and grdGroup lists the user's prize cards,
 * filtered by card type. Page_Load checks the session login and the permission keys, then on the
 * first request fills the filter lists, builds both grids' columns and loads both data sets. After
 * that, each button click and every paging, sorting, grouping or selection event re-runs the
 * matching query and rebinds. Both queries build their filter text in the shared strQuery field,
 * and each query clears it before use.
 */
namespace SRMP.CX
{
    using ZendaVio.SRMP_BLL.BLL;
    using System;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Telerik.Web.UI;

    public class Select_PersonalPrize : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Holds the condition text appended to each query's WHERE fragment; DataLoad and DataLoad1
        /// both reset it first, so one query's conditions never carry into the other.
        /// </summary>
        private string strQuery = "";

        /// <summary>
        /// Re-queries the card grid using whatever card type is currently selected.
        /// </summary>
        protected void btnCardSure_Click(object sender, EventArgs e)
        {
            this.DataLoad1();
        }

        /// <summary>
        /// Re-queries the prize grid with the current year, month and prize-type choices.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            this.DataLoad();
        }

        /// <summary>
        /// Builds the prize grid's three columns: prize category, payout month and amount. It
        /// clears the collection first, so a repeated call replaces the columns instead of adding
        /// duplicates.
        /// </summary>
        private void BoundColumn1()
        {
            try
            {
                this.grdShow.MasterTableView.Columns.Clear();
                GridBoundColumn column = new GridBoundColumn();
                // Each column is added to the collection before its properties are set, the order
                // Telerik requires for columns created in code so their settings are tracked in
                // view state.
                this.grdShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "PrizeName";
                column.DataField = "PrizeName";
                column.HeaderText = "奖金类别";
                column = new GridBoundColumn();
                this.grdShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "ExtendMonth";
                column.DataField = "ExtendMonth";
                column.HeaderText = "发放时间";
                column = new GridBoundColumn();
                this.grdShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "Money";
                column.DataField = "Money";
                column.HeaderText = "金额";
                // The Money column's footer shows this text followed by the sum of every bound
                // amount.
                column.Aggregate = GridAggregateFunction.Sum;
                column.FooterText = "总金额：";
            }
            catch (Exception exception)
            {
                // On failure it appends the message, stack trace, session user and time to
                // UserError.txt one folder above the page, in UTF-16. It then redirects to the
                // error page with the message in the query string.
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Builds the card grid's columns: card type, card number and usage state. Unlike
        /// BoundColumn1 it does not clear the collection, so it must run only once; Page_Load calls
        /// it only when the request is not a postback.
        /// </summary>
        private void BoundColumn2()
        {
            try
            {
                GridBoundColumn column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "TypeName";
                column.DataField = "TypeName";
                column.HeaderText = "卡类别";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "CardNo";
                column.DataField = "CardNo";
                column.HeaderText = "卡号";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "State";
                column.DataField = "State";
                column.HeaderText = "使用状态";
            }
            catch (Exception exception)
            {
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Loads the prizes marked AuditingState='是' for the user whose id is in
        /// Session["Eo_UserLog"] and binds them to grdShow. The whole condition goes to
        /// GetPrizeRuselt as a WHERE fragment, so each appended clause begins with "and".
        /// </summary>
        private void DataLoad()
        {
            try
            {
                this.strQuery = "";
                // With month "全部" and year Y the filter is " and ExtendMonth like 'Y%'", which
                // matches every stored month of that year. Otherwise, year Y and month M give "
                // and ExtendMonth ='Y年M月'", an exact match on the stored month text.
                if (this.dropMonth.SelectedValue == "全部")
                {
                    this.strQuery = this.strQuery + " and ExtendMonth like '" + this.dropYear.SelectedValue + "%'";
                }
                else
                {
                    object[] objArray1 = new object[] { " and ExtendMonth ='", this.dropYear.SelectedValue, "年", this.dropMonth.SelectedValue, "月'" };
                    // Assigning instead of appending gives the same result here, because strQuery
                    // was cleared just above.
                    this.strQuery = string.Concat(objArray1);
                }
                // The value is a PrizeNo loaded by DataType; "全部" adds no condition, so every
                // prize type is returned.
                if (this.dropPriceType.SelectedValue != "全部")
                {
                    this.strQuery = this.strQuery + "and PrizeTypeId='" + this.dropPriceType.SelectedValue + "'";
                }
                Pe_AllPrizeExtend extend = new Pe_AllPrizeExtend();
                Pe_PopPrize prize = new Pe_PopPrize();
                Pe_PrizeType type = new Pe_PrizeType();
                string str2 = this.Session["Eo_UserLog"].ToString();
                // For example, user U with year Y and "全部" for both month and type produces
                // "AuditingState='是' and TeacherId='U' and ExtendMonth like 'Y%'".
                DataSet set = prize.GetPrizeRuselt("AuditingState='是' and TeacherId='" + str2 + "'" + this.strQuery);
                // Only the first table of the returned DataSet is shown; Rebind makes the grid
                // redraw from the new source.
                this.grdShow.DataSource = set.Tables[0];
                this.grdShow.Rebind();
            }
            catch (Exception exception)
            {
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer2 = new StreamWriter(path, true, Encoding.Unicode);
                writer2.WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer2.WriteLine("---------------------------------------------------------------------------------------------------");
                writer2.Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Loads the logged-in user's prize cards, matched on TeachersNo, and binds them to
        /// grdGroup, optionally narrowed to one card type.
        /// </summary>
        private void DataLoad1()
        {
            try
            {
                this.strQuery = "";
                // The value is a TypeNo loaded by DataCard; "全部" leaves the filter empty, so every
                // card type is listed.
                if (this.dropPriceCard.SelectedValue != "全部")
                {
                    this.strQuery = this.strQuery + "and T1.TypeNo='" + this.dropPriceCard.SelectedValue + "'";
                }
                Pe_PrizeCard card = new Pe_PrizeCard();
                Pe_PrizeCard card2 = new Pe_PrizeCard();
                string str = this.Session["Eo_UserLog"].ToString();
                DataSet set = card.GetRuselt(" TeachersNo='" + str + "'" + this.strQuery);
                this.grdGroup.DataSource = set.Tables[0];
                this.grdGroup.Rebind();
            }
            catch (Exception exception)
            {
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer2 = new StreamWriter(path, true, Encoding.Unicode);
                writer2.WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer2.WriteLine("---------------------------------------------------------------------------------------------------");
                writer2.Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Fills the card-type list with a leading "全部" entry, then one item per Pe_CardType row,
        /// using TypeNo as the value and TypeName as the text. It clears the list first, so calling
        /// it again rebuilds the list rather than duplicating it.
        /// </summary>
        private void DataCard()
        {
            try
            {
                this.dropPriceCard.Items.Clear();
                Pe_CardType type = new Pe_CardType();
                DataSet set = type.GetList("");
                ListItem item = new ListItem();
                // Because "全部" is added first it is the default selection, so the card grid starts
                // unfiltered.
                item.Text = "全部";
                item.Value = "全部";
                this.dropPriceCard.Items.Add(item);
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = set.Tables[0].Rows[i]["TypeNo"].ToString();
                    item.Text = set.Tables[0].Rows[i]["TypeName"].ToString();
                    this.dropPriceCard.Items.Add(item);
                }
            }
            catch (Exception exception)
            {
                string path = Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Fills the prize-type list the same way from Pe_PrizeType, with PrizeNo as the value and
        /// PrizeName as the text. It does not clear the list, so it depends on being called only on
        /// the first request; on postbacks the items come back through view state.
        /// </summary>
        private void DataType()
        {
            try
            {
                Pe_PrizeType type = new Pe_PrizeType();
                DataSet set = type.GetList("");
                ListItem item = new ListItem();
                item.Text = "全部";
                item.Value = "全部";
                this.dropPriceType.Items.Add(item);
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = set.Tables[0].Rows[i]["PrizeNo"].ToString();
                    item.Text = set.Tables[0].Rows[i]["PrizeName"].ToString();
                    this.dropPriceType.Items.Add(item);
                }
            }
            catch (Exception exception)
            {
                string path = Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Every grdGroup event re-runs DataLoad1, because the bound DataTable is not kept between
        /// requests.
        /// </summary>
        protected void grdGroup_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            this.DataLoad1();
        }

        protected void grdGroup_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            this.DataLoad1();
        }

        protected void grdGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DataLoad1();
        }

        protected void grdGroup_SortCommand(object source, GridSortCommandEventArgs e)
        {
            this.DataLoad1();
        }

        /// <summary>
        /// Every grdShow event likewise re-runs DataLoad to rebuild its data.
        /// </summary>
        protected void grdShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            this.DataLoad();
        }

        protected void grdShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            this.DataLoad();
        }

        protected void grdShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DataLoad();
        }

        protected void grdShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            this.DataLoad();
        }

        /// <summary>
        /// A missing login writes an alert plus a script that sends the parent frame to the login
        /// page, and Response.End stops the request. A user without the page key is redirected to
        /// the error page. Otherwise each button is shown only if its own permission key is
        /// granted.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (this.Session["Eo_UserLog"] == null)
                {
                    this.Response.Write("<script>alert('请先登录！')</script>");
                    this.Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    this.Response.End();
                }
                else
                {
                    PublicClass class2 = new PublicClass();
                    if (!class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PersonalPrize"))
                    {
                        this.Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        this.btnSure.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PersonalPrize_btnSure");
                        this.btnCardSure.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PersonalPrize_btnCardSure");
                        try
                        {
                            // The first-request order matters. The year must be selected and both
                            // lists filled before DataLoad and DataLoad1 read their SelectedValue,
                            // and each grid's columns must exist before that grid is first bound.
                            if (!base.IsPostBack)
                            {
                                // dropYear must already hold an item for the current year, since
                                // setting SelectedValue to a value not in the list throws, which
                                // the catch below handles.
                                this.dropYear.SelectedValue = DateTime.Now.Year.ToString();
                                this.DataType();
                                this.DataCard();
                                this.BoundColumn1();
                                this.DataLoad();
                                this.BoundColumn2();
                                this.DataLoad1();
                            }
                        }
                        catch (Exception exception)
                        {
                            string path = base.Server.MapPath(@"..\UserError.txt");
                            using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                            writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                            writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                            writer    .Close();
                            this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
                        }
                    }
                }
            }
        }

        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected RadAjaxManager RadAjaxManager1;
        protected RadScriptManager RadScriptManager1;
        protected RadMultiPage RadMultiPage1;
        protected RadPageView RadPageView1;
        protected RadPageView RadPageView2;
        protected RadTabStrip RadTabStrip1;
        protected DropDownList dropMonth;
        protected DropDownList dropPriceCard;
        protected DropDownList dropPriceType;
        protected DropDownList dropYear;
        protected Button btnSure;
        protected Button btnCardSure;
        protected RadGrid grdShow;
        protected RadGrid grdGroup;
    }
}
