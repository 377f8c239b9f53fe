/*
 * Shows the prize amounts paid to each teacher under one prize-extend record, named by the
 * PrizeExtendId request value, in a Telerik RadGrid with a summed money column. Page_Load first
 * requires a logged-in session and a page-level permission, then shows or hides the two buttons by
 * their own permissions. On the first request it builds the grid columns, fills the department
 * drop-down, then queries and binds the data, in that order. Every later search, paging, sorting,
 * grouping or selection event reruns LoadData with the current teacher number, name and department
 * filters. Failures are appended to a shared error log and the user is redirected to the error
 * page.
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
namespace SRMP.CX
{
    public partial class Select_PrizeExtend_Detail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no login in session the script tells the browser to reload the parent frame at
            // the login page, and Response.End stops the request so the permission check below
            // never reads a missing session value.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            
            PublicClass publicClass = new PublicClass();
            // PublicMuster checks the user's permission string from session against a key; the
            // page itself and each button use separate keys.
            if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend_Detail"))
            {
                Response.Redirect("../PageError.aspx");
                return;
            }

            btnSure.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend_Detail_btnSure");
            btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_PrizeExtend_Detail_btnCancel");

            try
            {
                // Columns and drop-down items are only built on the first load. On that load the
                // text boxes are empty and the drop-down's first item, the "全部" entry, is
                // selected, so the query filters on PrizeExtendId alone.
                if (!Page.IsPostBack)
                {
                    BoundColumn();                        
                    StructureName();
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // The log entry holds the message, the full exception text, the login name and the
                // time, followed by a separator line. The entry is appended to UserError.txt one
                // folder above this page.
                string chrPath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(chrPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void StructureName()
        {
            try
            {
                Os_Structure grad = new Os_Structure();
                // Only structure rows whose History column equals '否' are listed; each item's
                // value is StructureNo and its text is StructureName.
                DataSet grade = grad.GetList1("and History='否'");
                // The "全部" entry goes first, and LoadData treats its value as "no department
                // filter".
                ListItem lt = new ListItem();
                lt.Text = "全部";
                lt.Value = "全部";
                dropDepartment.Items.Add(lt);
                for (int i = 0; i < grade.Tables[0].Rows.Count; i++)
                {
                    lt = new ListItem();
                    lt.Value = grade.Tables[0].Rows[i]["StructureNo"].ToString();
                    lt.Text = grade.Tables[0].Rows[i]["StructureName"].ToString();
                    dropDepartment.Items.Add(lt);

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
        /// Rebuilds the grid's columns from scratch. Each column is added to the collection before
        /// its properties are set, which RadGrid needs for columns created in code to keep their
        /// state across postbacks.
        /// </summary>
        private void BoundColumn()
        {
           
            try 
            {
                grdDataShow.MasterTableView.Columns.Clear();
                GridBoundColumn boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeacherId";
                boundColumn.DataField = "TeacherId";
                boundColumn.HeaderText = "教工号";
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_UserName";
                boundColumn.DataField = "Eo_UserName";
                boundColumn.HeaderText = "教师姓名";
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "StructureName";
                boundColumn.DataField = "StructureName";
                boundColumn.HeaderText = "部门";
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Money";
                boundColumn.DataField = "Money";
                boundColumn.HeaderText = "奖金";
                // Sums the Money column over the bound rows and shows the total in the footer
                // after the footer text.
                boundColumn.Aggregate = GridAggregateFunction.Sum;
                boundColumn.FooterText = "总金额：";
                grdDataShow.MasterTableView.DataKeyNames = new string[] { "TeacherId" };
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
        /// Builds extra "and ..." clauses from the filters and passes them to Pe_PopPrize.GetList1
        /// after the PrizeExtendId condition. For teacher number 1001 and name Li, the clauses are
        /// TeacherId like '%1001%' and Eo_UserName Like '%Li%'. An empty text box adds no clause.
        /// </summary>
        private void LoadData()
        {
            string queryString = "";
			try
            {
                if (txtTeacherNo.Text != "")
                {
                    queryString += "and TeacherId like '%" + SqlSafe(txtTeacherNo.Text.Trim()) + "%'";
                }

                if (txtTeacherName.Text != "")
                {
                    queryString += " and Eo_UserName Like '%" + SqlSafe(txtTeacherName.Text.Trim()) + "%'";
                }

                // The department clause matches on the selected item's text (StructureName), not
                // on its StructureNo value.
                if (dropDepartment.SelectedValue != "全部")
                {
                    queryString = queryString + " and StructureName like'%" + dropDepartment.SelectedItem + "%'";
                }

                Pe_PopPrize pop_prizeMain = new Pe_PopPrize();
                // The PrizeExtendId comes from the request; a missing value gives an empty string,
                // so the query matches only rows with an empty id.
                DataSet dspop = pop_prizeMain.GetList1("Pe_PopPrize.PrizeExtendId='" + SqlSafe(Convert.ToString(Request["PrizeExtendId"])) + "'" + queryString);
                grdDataShow.DataSource = dspop.Tables[0];
                grdDataShow.Rebind();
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
        /// The DataSource is assigned in code and not kept between requests, so each grid event
        /// rebinds by running the query again with the current filters.
        /// </summary>
        protected void grdDataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            LoadData();
        }


        protected void btnSure_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Registers a startup script that runs the client-side CancelEdit function after the page
        /// loads; no server data changes.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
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
    }

}
