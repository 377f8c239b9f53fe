/*
 * Lists audited prize distribution records for a chosen year, an optional month and an optional
 * prize type in a Telerik RadGrid. Page_Load first turns away requests that have no logged-in
 * session or no page permission, then shows each button according to its own permission key. On
 * the first request it defaults the year to the current one, builds the grid columns in code,
 * fills the prize type list and runs the query. Later postbacks from the search button, or from
 * grid paging, sorting, grouping and selection, all rerun LoadData with the current filter values.
 * Any exception is appended to a shared error log, and the user is sent to the error page with the
 * message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
using SRMP;
namespace SRMP.CX
{
    /// <summary>
    /// 方法说明：部门奖励发放查询。
    /// </summary>
    public partial class Select_PrizeExtend : System.Web.UI.Page
    {
        /// <summary>
        /// 方法说明：页面初始化。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no login in the session, the script sends the enclosing parent window, not just
            // this frame, to the login page, and Response.End stops the rest of the page from
            // running.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass PC = new PublicClass();
                //验证编辑人是否有操作本页的权限，如么有则跳出到无权编辑页。
                Boolean rowsTrue = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend");
                if (rowsTrue == false)
                {

                    Response.Redirect("../PageError.aspx");


                }
                // Each button is shown only when PublicMuster returns true for its own permission
                // key, so a user may open the page yet not see the search or detail button.
                btnSure.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend_btnSure");
                btnDetail.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend_btnDetail");

                try
                {
                    // The order matters on first load. The columns must exist before LoadData
                    // rebinds. PrizeType must also run first, so that the prize list's selected
                    // value is its first item, 全部, and not an empty value that would add a PrizeNo
                    // filter.
                    if (!IsPostBack)
                    {
                        DropYear.SelectedValue = System.DateTime.Now.Year.ToString();
                        BoundColumn();
                        PrizeType();
                        LoadData();
                    }
                    // This is set on every request. The client function opens the detail window,
                    // and return false keeps the button from posting back.
                    btnDetail.Attributes["onclick"] = "openShowDetailWin1();return false;";
                }
                catch (Exception xx)
                {

                    // The error goes to UserError.txt one folder above this page, appended in
                    // Unicode with the message, the full exception text, the session user and the
                    // time, then a separator line. The message is then passed to the error page in
                    // the ErrorId query value.
                    string error = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(xx.Message.ToString() + xx.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString() + "," + "请与管理员联系！");

                }
            }
        }
        private void PrizeType()
        {
            try
            {
                // The list always starts with 全部, which LoadData treats as no prize filter; each
                // further item shows PrizeName and carries PrizeNo as its value.
                Pe_PrizeType PKT = new Pe_PrizeType();
                DataSet dt = PKT.GetList("");
                ListItem NewIterm = new ListItem();
                NewIterm.Text = "全部";
                NewIterm.Value = "全部";
                dropPrizeType.Items.Add(NewIterm);
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    NewIterm = new ListItem();
                    NewIterm.Value = dt.Tables[0].Rows[i]["PrizeNo"].ToString();
                    NewIterm.Text = dt.Tables[0].Rows[i]["PrizeName"].ToString();
                    dropPrizeType.Items.Add(NewIterm);
                }
            }
            catch (Exception xx)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                sw.WriteLine(xx.Message.ToString() + xx.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString() + "," + "请与管理员联系！");
            }
        }
        private void LoadData()
        {
            // The filter is built as SQL text. With month 全部 it matches any ExtendMonth that
            // starts with the year, so year Y gives like 'Y%'. Otherwise ExtendMonth must equal
            // the exact text Y年M月, so stored months are expected in that form.
            string str_where = "";
            try
            {
                if (dropMonth.SelectedValue == "全部")
                {
                    str_where = " and ExtendMonth like '" + DropYear.SelectedValue + "%'";
                }
                else
                {
                    str_where = " and ExtendMonth ='" + DropYear.SelectedValue + "年" + dropMonth.SelectedValue + "月'";
                }

                // A prize type other than 全部 narrows the rows to that PrizeNo.
                if (dropPrizeType.SelectedValue != "全部")
                {
                    str_where = str_where + "and PrizeNo='" + dropPrizeType.SelectedValue + "'";
                }

                Pe_AllPrizeExtend pa = new Pe_AllPrizeExtend();
                // Only rows whose AuditingState is 是 are ever listed, whatever the filters. The
                // first table of the result becomes the grid source, and Rebind redraws the grid.
                DataSet ds = pa.GetList1(" AuditingState='是'" + str_where);
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception xx)
            {

                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                sw.WriteLine(xx.Message.ToString() + xx.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString() + "," + "请与管理员联系！");
            }
        }
        private void BoundColumn()
        {
            try
            {
                GridBoundColumn boundColumn;
                // Clearing first keeps columns from piling up if this runs again. Each column is
                // added to the collection before its properties are set, which is the order
                // RadGrid expects for columns built in code.
                grdDataShow.MasterTableView.Columns.Clear();
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "ExtendMonth";
                boundColumn.DataField = "ExtendMonth";
                boundColumn.HeaderText = "发放月份";
               

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "AccountTime";
                boundColumn.DataField = "AccountTime";
                boundColumn.HeaderText = "到账时间";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "PrizeName";
                boundColumn.DataField = "PrizeName";
                boundColumn.HeaderText = "奖金类别";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TypeName";
                boundColumn.DataField = "TypeName";
                boundColumn.HeaderText = "福利卡类别";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "AllMoney";
                boundColumn.DataField = "AllMoney";
                //标记为加载完成后统计显示。
                boundColumn.Aggregate = GridAggregateFunction.Sum;
                boundColumn.HeaderText = "金额";
                // The footer label sits under the amount column, whose sum is taken over the bound
                // rows.
                boundColumn.FooterText = "总金额：";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "AuditingState";
                boundColumn.DataField = "AuditingState";
                boundColumn.HeaderText = "审核状态";
             

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Weave";
                boundColumn.DataField = "Weave";
                boundColumn.HeaderText = "是否在编";
                
               
                // PrizeExtendId is kept as each row's data key, even though it is not shown as a
                // column.
                grdDataShow.MasterTableView.DataKeyNames = new string[] { "PrizeExtendId" };
                
                
                
            }
            catch (Exception xx)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                sw.WriteLine(xx.Message.ToString() + xx.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString() + "," + "请与管理员联系！");
            }
        }
        /// <summary>
        /// The grid source is set in code and is not kept between requests. For that reason the
        /// search button and every grid event below query again with the current year, month and
        /// prize type before the grid redraws.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            LoadData();
        }
    }

}
