/*
 * Lists the rows of Pe_PopPrize that belong to the extend record named by the "ID" request value
 * and have SpecialPeople='是'. It shows them in a Telerik grid whose columns are built in code, and
 * the teacher-number and name text boxes can narrow the list. Page_Load checks login and
 * permissions before the first bind. Search, sort, paging, grouping, the AJAX "Rebind" request and
 * delete all load data again through sqlcl. Delete refuses to act when the parent extend record's
 * AuditingState is '是'; otherwise it calls UpdateAllMoney after removing the row. Every handler
 * with a catch block writes the exception to UserError.txt and then redirects to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.IO;
using ZendaVio.SRMP_BLL;

namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Special : System.Web.UI.Page
    {
        /// <summary>
        /// Extra filter text that sqlcl builds from the text boxes. sqlcl empties it after binding,
        /// so a second call in the same request does not add to old conditions.
        /// </summary>
        private string queryString = ""; //查询条件

        #region Page_Load 页面加载方法
        /// <summary>
        /// Order matters: login check, then page permission, then button visibility, and only then
        /// the first data bind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End stops the request here, so the Session["Eo_UserPopedom"] reads below
            // are reached only by logged-in users.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            PublicClass publicClass = new PublicClass();
            // The user's permission string is checked against the page key; a false result sends
            // the user to the error page before anything is bound.
            if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Special"))
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            // Each button is shown only when its own permission key passes. This runs on every
            // request, including postbacks.
            BtnSearch.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Special_BtnSearch");
            btnUpdate.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Special_BtnUpdate");
            BtnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Special_BtnCancel");
            try
            {
                // Bind only on the first load. Later postbacks get their data from the event
                // handlers, which call sqlcl.
                if (this.IsPostBack == false)
                {
                    BoundColumn();
                    sqlcl();
                    //加载按钮弹出页面
                    btnUpdate.Attributes["onclick"] = "openSelectAReceiversWin();return false;";
                }
            }
            catch (Exception ex)
            {
                // Appends the message, stack trace, user and time to UserError.txt in Unicode,
                // adds a separator line, then redirects with the message in the query string.
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region SafeSql 转义SQL字符串
        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, and turns
        /// null into "". Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region sqlcl 初始化数据
        /// <summary>
        /// Builds LIKE conditions from the non-empty text boxes. Example: TeacherId "12" and name
        /// "Li" give " and TeacherId like '%12%'  and Eo_UserName like '%Li%'".
        /// </summary>
        public void sqlcl()
        {
            try
            {
                if (TxtTeacherId.Text.ToString() != "")
                {
                    queryString = " and TeacherId like '%" + SafeSql(TxtTeacherId.Text.ToString()) + "%' ";
                }
                if (TxtName.Text.ToString() != "")
                {
                    queryString = queryString + " and Eo_UserName like '%" + SafeSql(TxtName.Text.ToString()) + "%'";
                }

                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize PopPrize = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                // The fixed condition (this ID and SpecialPeople='是') and the text-box filter are
                // passed to GetResult as separate arguments.
                DataSet ds = PopPrize.GetResult("PrizeExtendId='" + SafeSql(Convert.ToString(Request["ID"])) + "' and SpecialPeople='是' ", queryString);
                // Columns are rebuilt before the data source is set, so the grid always has its
                // three bound columns and the delete column when Rebind runs.
                BoundColumn();
                RgSpecialPeople.DataSource = ds.Tables[0];
                RgSpecialPeople.Rebind();
                queryString = "";
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region BoundColumn 动态添加绑定数据列
        /// <summary>
        /// Clears the column collection before adding columns, so repeated calls from sqlcl do not
        /// stack duplicate columns. Each column is added to the collection first and configured
        /// afterwards.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                this.RgSpecialPeople.MasterTableView.Columns.Clear();
                GridBoundColumn bc;

                bc = new GridBoundColumn();
                this.RgSpecialPeople.MasterTableView.Columns.Add(bc);
                //定义列的HeaderText
                bc.UniqueName = "TeacherId";
                bc.DataField = "TeacherId";
                bc.HeaderText = "教工号";

                bc = new GridBoundColumn();
                this.RgSpecialPeople.MasterTableView.Columns.Add(bc);
                //定义列的HeaderText
                bc.UniqueName = "Eo_UserName";
                bc.DataField = "Eo_UserName";
                bc.HeaderText = "教工姓名";

                bc = new GridBoundColumn();
                this.RgSpecialPeople.MasterTableView.Columns.Add(bc);
                //定义列的HeaderText
                bc.UniqueName = "Money";
                bc.DataField = "Money";
                bc.HeaderText = "金额";
                // The grid footer shows the sum of Money after the "总金额：" label.
                bc.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
                bc.FooterText = "总金额：";

                //删除
                Telerik.Web.UI.GridButtonColumn GridButtonColumn3 = new Telerik.Web.UI.GridButtonColumn();
                // The index is the current column count, so the delete button column goes after
                // the three bound columns.
                this.RgSpecialPeople.MasterTableView.Columns.AddAt(RgSpecialPeople.Columns.Count, GridButtonColumn3);
                GridButtonColumn3.ButtonType = Telerik.Web.UI.GridButtonColumnType.ImageButton;
                GridButtonColumn3.CommandName = "Delete";
                GridButtonColumn3.HeaderText = "删除";
                GridButtonColumn3.ConfirmDialogType = Telerik.Web.UI.GridConfirmDialogType.RadWindow;
                GridButtonColumn3.ConfirmText = "您是否真的要进行删除？";
                GridButtonColumn3.ConfirmTitle = "删除系部";
                GridButtonColumn3.UniqueName = "Delete";
                // PrizeId is made a data key so that RgSpecialPeople_DeleteCommand can read the
                // key of the clicked row.
                this.RgSpecialPeople.MasterTableView.DataKeyNames = new string[] { "PrizeId" };
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region Rad方法
        /// <summary>
        /// Only the "Rebind" argument reloads the grid; any other argument does nothing.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            try
            {
                if (e.Argument == "Rebind")
                {
                    sqlcl();
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region 取消方法
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Registers a startup call to the client function CloseAndRebind, which runs in
                // the browser once the response loads.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region 列表转页事件
        /// <summary>
        /// Shares the same rebind path as the RgSpecialPeople paging handler.
        /// </summary>
        protected void RgDeparentment_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlcl();
        }
        #endregion



        #region 查询方法
        /// <summary>
        /// Rebinds with the current text-box values; sqlcl reads them itself.
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            sqlcl();
        }
        #endregion

        #region 排序事件
        /// <summary>
        /// The grid needs a fresh data source for a new sort order, so sqlcl runs the query again.
        /// </summary>
        protected void RgSpecialPeople_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlcl();
        }
        #endregion

        #region 转页事件
        /// <summary>
        /// Paging also needs the data source again, because it is assigned in code and not through
        /// a data source control.
        /// </summary>
        protected void RgSpecialPeople_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlcl();
        }
        #endregion

        #region 分组事件
        /// <summary>
        /// Grouping changes are likewise served by running the same query again.
        /// </summary>
        protected void RgSpecialPeople_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }
        #endregion
        /// <summary>
        /// Reads the extend record for the request ID and checks AuditingState in its first row.
        /// '是' stops the delete with an alert. Otherwise the clicked PrizeId row is deleted,
        /// UpdateAllMoney is called for the same ID, and the grid is rebound.
        /// </summary>
        protected void RgSpecialPeople_DeleteCommand(object source, GridCommandEventArgs e)
        {
            ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend xbll = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
            if (xbll.GetList("PrizeExtendId = '" + SafeSql(Convert.ToString(Request["ID"])) + "' ").Tables[0].Rows[0]["AuditingState"].ToString() == "是")
            {
                Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                return;
            }
            // ItemIndex selects this row's entry in DataKeyValues, and PrizeId is the key that
            // BoundColumn registered.
            new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["PrizeId"].ToString());
            // UpdateAllMoney runs after the delete and before the rebind, so the grid is loaded
            // only after both calls have finished.
            xbll.UpdateAllMoney(Convert.ToString(Request["ID"]));
            sqlcl();
        }
    }
}
