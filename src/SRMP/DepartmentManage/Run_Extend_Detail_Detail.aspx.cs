/*
 * Lists the teachers and amounts paid to one department, named by the ID request value, in a
 * RadGrid with a summed money column. Page_Load checks login and page permission and sets button
 * visibility by permission. It then builds the columns and runs sqlcl on the first request only.
 * sqlcl finds the department's prize-extend id, then loads that department's detail rows, filtered
 * by teacher number and name from the text boxes. Search, sort, paging and grouping events all
 * call sqlcl again. Errors are appended to a shared log file before a redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web;
using Telerik.Web.UI;
using GridDataItem = Telerik.Web.UI.GridDataItem;
using ZendaVio.SRMP_BLL.BLL;
namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Detail_Detail : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the extra filter clauses while sqlcl builds them. A new page object is created for
        /// each request, so the field starts empty every time.
        /// </summary>
        string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login the parent frame is sent to the login page, and Response.End ends
            // the request before the session permission value is read.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            PublicClass publicClass = new PublicClass();
            // The page itself and each button are checked against separate permission keys for the
            // user's permission string.
            if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail_Detail"))
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            BtnSearch.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail_Detail_BtnSearch");
            BtnCacel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail_Detail_BtnCacel");
           
            try
            {
                // Columns are created once and kept across postbacks; later requests only rebind
                // through the event handlers.
                if (!Page.IsPostBack)
                {
                    BoundColumn();
                    sqlcl();
                }
            }
            catch (Exception ex)
            {
                string chrPath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(chrPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Doubles single quotes and turns null into an empty string, so O'Neil becomes O''Neil
        /// inside a quoted literal.
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void sqlcl()
        {
            #region
            try
            {
                if (TxtUserLog.Text.ToString() != "")
                {
                    // This clause replaces rather than appends, so it always starts the filter.
                    // The name clause below appends to it, e.g. teacher 1001 and name Li give the
                    // TeacherId and Eo_UserName clauses in that order.
                    queryString = " and TeacherId like '%" + SqlSafe(TxtUserLog.Text.ToString()) + "%' ";
                }

                if (TxtUserName.Text.ToString() != "")
                {
                    queryString = queryString + " and Eo_UserName like '%" + SqlSafe(TxtUserName.Text.ToString()) + "%'";
                }

                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend allPrizeExtendBLL = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                // Looks up prize-extend ids for the department in the ID request value.
                DataSet dsPrizeExtendId = allPrizeExtendBLL.GetPrizeExtendId("BoonDepartmentId='" + SqlSafe(Convert.ToString(Request["ID"])) + "'");
                // With no rows the user gets an alert and the client CancelEdit script. The method
                // returns before any binding, so the grid keeps whatever it showed before.
                if (dsPrizeExtendId.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('该部门还没有相关数据！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(),
                    "mykey", "CancelEdit();", true);
                    return;

                }
                // Only the first returned row's id is used when the lookup returns several.
                string PrizeExtendId = dsPrizeExtendId.Tables[0].Rows[0]["PrizeExtendId"].ToString();
              
                string Depart=Convert.ToString(Request["ID"]);
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend D_Detail = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                // GetD_Detail takes the base condition and the teacher filter clauses as separate
                // arguments.
                DataSet D = D_Detail.GetD_Detail("PrizeExtendId='" + PrizeExtendId + "'" + " and BoonDepartmentId='" + SqlSafe(Convert.ToString(Request["ID"])) + "'", queryString);
                RgD_Detail.DataSource = D.Tables[0];
                RgD_Detail.Rebind();
                // Clearing the field stops a second call in the same request from carrying the old
                // clauses forward.
                queryString = "";
            }
            catch (Exception ex)
            {
                string chrPath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(chrPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
            #endregion
        }
        /// <summary>
        /// Builds the same four columns as the prize-extend detail page, added before their
        /// properties are set, but sets no data key names.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                RgD_Detail.MasterTableView.Columns.Clear();
                GridBoundColumn boundColumn = new GridBoundColumn();
                RgD_Detail.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeacherId";
                boundColumn.DataField = "TeacherId";
                boundColumn.HeaderText = "教工号";
                boundColumn = new GridBoundColumn();
                RgD_Detail.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_UserName";
                boundColumn.DataField = "Eo_UserName";
                boundColumn.HeaderText = "教工姓名";
                boundColumn = new GridBoundColumn();
                RgD_Detail.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "StructureName";
                boundColumn.DataField = "StructureName";
                boundColumn.HeaderText = "部门";
                boundColumn = new GridBoundColumn();
                RgD_Detail.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Money";
                boundColumn.DataField = "Money";
                boundColumn.HeaderText = "金额";
                // The footer shows the sum of Money over the bound rows after the footer text.
                boundColumn.Aggregate = GridAggregateFunction.Sum;
                boundColumn.FooterText = "总金额：";
            }
            catch (Exception ex)
            {
                string chrPath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(chrPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// Only queues the client-side CancelEdit call; nothing is saved or changed on the server.
        /// </summary>
        protected void BtnCacel_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(),
                "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string chrPath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(chrPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

 

        /// <summary>
        /// The grid's data is not kept across postbacks, so each search, sort, page or group change
        /// reruns the full query.
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            sqlcl();
        }

        protected void RgD_Detail_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlcl();
        }
        protected void RgD_Detail_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            sqlcl();
        }
        protected void RgD_Detail_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }
    }

}
