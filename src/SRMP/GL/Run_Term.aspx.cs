/*
 * Lists terms in a Telerik RadGrid for users who are logged in and hold the SRMP_Run_term
 * permission. On the first request Page_Load wires the add and settings buttons to client-side
 * window scripts, builds the grid columns in code with sqlclass, then binds data with sqlcl.
 * sqlclass must run first so the columns exist before binding. Sorting, paging, grouping and an
 * ajax request with argument "Rebind" all call sqlcl again, because the data source is set in code
 * and is not kept between requests. Each method logs its exceptions to UserError.txt and then
 * redirects to the error page.
 */
using System;
using System.Data;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
namespace SRMP.GL
{
    public partial class Run_Term : System.Web.UI.Page
    {
        /// <summary>
        /// Adds four bound columns to the master table: term name, start, end and the derived
        /// StateName text. Each column is put in the collection before its properties are set,
        /// which is the order RadGrid needs for columns created in code to be kept in view state
        /// across postbacks.
        /// </summary>
        public void sqlclass()
        {
            try
            {
                GridBoundColumn boundColumn;
                boundColumn = new GridBoundColumn();
                grdTerm.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_TermName";
                boundColumn.DataField = "Eo_TermName";
                boundColumn.HeaderText = "学期";

                boundColumn = new GridBoundColumn();
                grdTerm.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_TermStart";
                boundColumn.DataField = "Eo_TermStart";
                boundColumn.HeaderText = "开始时间";

                boundColumn = new GridBoundColumn();
                grdTerm.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_TermEnd";
                boundColumn.DataField = "Eo_TermEnd";
                boundColumn.HeaderText = "结束时间";

                boundColumn = new GridBoundColumn();
                grdTerm.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "StateName";
                boundColumn.DataField = "StateName";
                boundColumn.HeaderText = "状态";
                // Eo_TermId is the data key, so each row carries its term id even though no column
                // shows it.
                grdTerm.MasterTableView.DataKeyNames = new string[] { "Eo_TermId" };
            }
            catch (Exception ex)
            {
                // Appends a record to UserError.txt one folder above the page, in UTF-16. The
                // record holds the message, the full exception text, the session login (empty if
                // absent) and the time, followed by a separator line. The exception message is
                // then passed to the error page in its query string.
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Reloads the term list, adds the display text for each state and binds the result to
        /// grdTerm. Rebind makes the grid redraw from the new table.
        /// </summary>
        public void sqlcl()
        {
            try
            {
                Eo_Term bllTerm = new Eo_Term();
                DataSet set = bllTerm.GetList("");
                // StateName exists only in the in-memory table; it is the display text for the
                // stored Eo_TermState value.
                DataColumn column = new DataColumn("StateName");
                set.Tables[0].Columns.Add(column);
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    // Only the exact string "1" counts as open. "1" gives 开, while "0", any other
                    // value, or a database null (whose ToString is empty) gives 关.
                    if (set.Tables[0].Rows[i]["Eo_TermState"].ToString() == "1")
                    {
                        set.Tables[0].Rows[i]["StateName"] = "开";
                    }
                    else
                    {
                        set.Tables[0].Rows[i]["StateName"] = "关";
                    }
                }
                this.grdTerm.DataSource = set.Tables[0];
                this.grdTerm.Rebind();
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login the response writes an alert, sends the parent frame to the login
            // page and ends; Response.End stops the request, so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass _PublicClass = new PublicClass();
                // PublicMuster checks the session's Eo_UserPopedom string against a permission
                // key. Failing the page key redirects to the error page; passing it lets each
                // button's visibility follow its own key.
                if (_PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term") == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    btnAdd.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term_btnAdd");
                    btnSet.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term_btnSet");
                }

            }
            try
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    return;
                }
                // Columns and data are set up only on the first request. Postbacks rely on the
                // grid's view state and on the handlers below to reload data.
                if (!IsPostBack)
                {
                 
                    // The trailing return false keeps these buttons from posting back, so they
                    // only open client-side windows.
                    btnSet.Attributes["onclick"] = "openShowDetailWin(); return false;";
                    btnAdd.Attributes["onclick"] = "openShowAddWin(); return false;";
                    sqlclass();
                    sqlcl();
                }
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            try
            {
            // Only the argument "Rebind" reloads the grid; any other argument does nothing.
            if (e.Argument == "Rebind")
            {
                sqlcl();
            }
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Sorting, paging and grouping all need the data source again, because it was assigned in
        /// code on an earlier request and is not stored.
        /// </summary>
        protected void grdTerm_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlcl();
        }
        protected void grdTerm_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlcl();
        }
        protected void grdTerm_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }
    }
}
