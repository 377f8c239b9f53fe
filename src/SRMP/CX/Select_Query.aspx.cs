/*
 * Shows a staff report for one term in a grid, filtered by term, department and teaching-section
 * drop-downs, and can pass the same filters on to a separate report page. Each request first
 * checks the login session and the permission keys, and hides any button the user may not use. The
 * first load fills the three drop-downs, adds the grid columns and then runs the query. After
 * that, the Inquire button and every grid paging, sort or grouping command re-run DataLoad with
 * the current selections. The strQuery field is shared between building the SQL filter and
 * building the report URL.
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
using System.Data.SqlClient;
using System.IO;

namespace SRMP.CX
{
    public partial class Select_Query :System.Web.UI.Page
    {
        /// <summary>
        /// Holds filter text for DataLoad and for btnReportQuery_Click. Each one resets it before
        /// building: DataLoad puts SQL predicate text in it, and btnReportQuery_Click puts
        /// query-string parameters in it.
        /// </summary>
        string strQuery = "";
        protected void Page_Load(object sender,EventArgs e)
        {
            // With no login in session, the script sends the parent frame to the login page and
            // Response.End stops the request, so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicClass = new PublicClass();
                // This is the page-level permission check. The three button keys below use the
                // same popedom string and set each button's visibility on every request, postbacks
                // included.
                if (!(publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_Select_Query")))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    btnInquire.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_Select_Query_btnInquire");
                    btnLookEvaluate.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_Select_Query_btnLookEvaluate");
                    btnReportQuery.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Query_btnReportQuery");
                    try
                    {
                        // Setup runs only on the first request. The order matters: DataLoad reads
                        // the selected values of all three drop-downs and binds to the columns
                        // that BoundColumn has just added.
                        if (!(IsPostBack))
                        {
                            DataTerm();
                            DataDepartment();
                            DataTeaching();
                            BoundColumn();
                            DataLoad();
                            // The client handler opens the detail window and returns false, which
                            // cancels the form submit, so this button does not post back.
                            btnLookEvaluate.Attributes["onclick"] = "openShowDetailWin();return false;";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is appended to UserError.txt one folder above the page in
                        // UTF-16. The entry holds the message, the full exception, the login name
                        // and a timestamp, followed by a separator line. The user is then sent to
                        // the error page with the message in the query string. The other catch
                        // blocks in this class do the same.
                        string errorPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                        stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        stream.WriteLine("---------------------------------------------------------------------------------------------------");
                        stream.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        /// <summary>
        /// Queries the report for the selected term, limited to serving staff, and rebinds the
        /// grid. Every grid command and the Inquire button call this, so the grid always follows
        /// the current drop-down choices.
        /// </summary>
        private void DataLoad()
        {
            try
            {
                // The filter is reset so that conditions from an earlier call are not carried
                // over.
                strQuery = "";
                // The "全部" item that DataDepartment adds first means no department filter.
                // Example: department D01 gives " and  DepartmentId='D01'". Single quotes in a
                // value are doubled so they stay inside the SQL literal.
                if (dropDepartment.SelectedValue != "全部")
                {
                    strQuery =  " and  DepartmentId='"+dropDepartment.SelectedValue.Replace("'", "''")+"'";
                }
                if (dropTeaching.SelectedValue != "全部")
                {
                    // The += appends, so both conditions combine, e.g. " and  DepartmentId='D01'
                    // and TeachingId='T03'".
                    strQuery += " and TeachingId='" + dropTeaching.SelectedValue.Replace("'", "''") + "'";
                }
                // The chosen term is kept in session for later requests; nothing in this class
                // reads it back.
                Session["SelectTerm"] = dropTerm.SelectedValue;
                Eo_SetStaff Eo_SetStaff = new Eo_SetStaff();
                // The filter always starts with Eo_UserState='在职', so an empty strQuery still
                // gives a complete condition. With D01 it becomes Eo_UserState='在职' and
                // DepartmentId='D01'.
                DataSet DataSet = Eo_SetStaff.GetReport(dropTerm.SelectedValue, "Eo_UserState='在职'" + strQuery);
                grdGroup.DataSource = DataSet.Tables[0];
                grdGroup.Rebind();
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Adds seven bound columns in display order. Each DataField must match a column name
        /// returned by GetReport.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                //授课教师表列
                Telerik.Web.UI.GridBoundColumn TeachersNoColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(TeachersNoColumn);
                TeachersNoColumn.UniqueName = "TeachersNo";
                TeachersNoColumn.DataField = "TeachersNo";
                TeachersNoColumn.HeaderText = "教工号";

                Telerik.Web.UI.GridBoundColumn Eo_UserNameColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(Eo_UserNameColumn);
                Eo_UserNameColumn.UniqueName = "Eo_UserName";
                Eo_UserNameColumn.DataField = "Eo_UserName";
                Eo_UserNameColumn.HeaderText = "教工姓名";

                Telerik.Web.UI.GridBoundColumn DepartmentNameColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(DepartmentNameColumn);
                DepartmentNameColumn.UniqueName = "DepartmentName";
                DepartmentNameColumn.DataField = "DepartmentName";
                DepartmentNameColumn.HeaderText = "所属部门";

                Telerik.Web.UI.GridBoundColumn Eo_UserNameColumn1 = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(Eo_UserNameColumn1);
                Eo_UserNameColumn1.UniqueName = "TeachingName";
                Eo_UserNameColumn1.DataField = "TeachingName";
                Eo_UserNameColumn1.HeaderText = "所属教研室";

                // For the three count columns, UniqueName, DataField and header all use the same
                // text, so renaming the result column means changing all three.
                Telerik.Web.UI.GridBoundColumn 听公开课次数Column = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(听公开课次数Column);
                听公开课次数Column.UniqueName = "听公开课次数";
                听公开课次数Column.DataField = "听公开课次数";
                听公开课次数Column.HeaderText = "听公开课次数";

                Telerik.Web.UI.GridBoundColumn 听非公开课次数Column = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(听非公开课次数Column);
                听非公开课次数Column.UniqueName = "听非公开课次数";
                听非公开课次数Column.DataField = "听非公开课次数";
                听非公开课次数Column.HeaderText = "听非公开课次数";

                // This column's header adds a qualifier that its field name does not have.
                Telerik.Web.UI.GridBoundColumn Column = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(Column);
                Column.UniqueName = "开课次数";
                Column.DataField = "开课次数";
                Column.HeaderText = "开课次数(公开课)";

                // Registers Eo_UserId as the key of each grid row; the result set is expected to
                // include it even though no column shows it.
                grdGroup.MasterTableView.DataKeyNames = new string[] { "Eo_UserId" };
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Lists every term, then preselects the first term whose Eo_TermState is '1'.
        /// </summary>
        private void DataTerm()
        {
            try
            {
                Eo_Term Eo_Term = new Eo_Term();
                DataSet DataSet = Eo_Term.GetList("");
                for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
                {
                    ListItem ListItem = new ListItem();
                    ListItem.Value = (DataSet.Tables[0].Rows[i]["Eo_TermId"].ToString());
                    ListItem.Text = (DataSet.Tables[0].Rows[i]["Eo_TermName"].ToString());
                    (dropTerm).Items.Add(ListItem);
                }
                DataSet DataSet1 = Eo_Term.GetList("Eo_TermState='1'");
                // When no term is open, the alert is written and the method returns with the
                // default selection: the first listed term, or nothing if there are no terms.
                // Page_Load still goes on to DataLoad with that value.
                if (DataSet1.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                (dropTerm).SelectedValue = DataSet1.Tables[0].Rows[0]["Eo_TermId"].ToString();
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Takes the first organisational structure flagged Administrator='是' and lists its current
        /// units (History='否'). If the first query returns no rows, Rows[0] throws and the catch
        /// handles it.
        /// </summary>
        private void DataDepartment()
        {
            try
            {
                Os_OrganizationalStructure Os_OrganizationalStructure = new Os_OrganizationalStructure();
                DataSet DataSet = Os_OrganizationalStructure.GetList("Administrator='是'");

                Os_Structure Os_Structure = new Os_Structure();
                DataSet DataSet1 = Os_Structure.GetList("OrganizationalStructureNo='" + DataSet.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString().Replace("'", "''") + "'  and History='否'");
                // "全部" goes in before the units, so it is the default selection, which DataLoad
                // reads as no department filter.
                ListItem ListItem = new ListItem();
                ListItem.Text = "全部";
                ListItem.Value = "全部";
                this.dropDepartment.Items.Add(ListItem);

                for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
                {
                    ListItem = new ListItem();
                    // The value is StructureNo, which DataLoad compares against DepartmentId.
                    ListItem.Value = DataSet1.Tables[0].Rows[i]["StructureNo"].ToString();
                    ListItem.Text = DataSet1.Tables[0].Rows[i]["StructureName"].ToString();
                    this.dropDepartment.Items.Add(ListItem);
                }
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Same steps as DataDepartment, but for the structure flagged '教研室'. Its StructureNo
        /// values are compared against TeachingId.
        /// </summary>
        private void DataTeaching()
        {
            try
            {
                Os_OrganizationalStructure Os_OrganizationalStructure = new Os_OrganizationalStructure();
                DataSet DataSet = Os_OrganizationalStructure.GetList("Administrator='教研室'");

                Os_Structure Os_Structure = new Os_Structure();
                DataSet DataSet1 = Os_Structure.GetList("OrganizationalStructureNo='" + DataSet.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString().Replace("'", "''") + "'  and History='否'");
                ListItem ListItem = new ListItem();
                ListItem.Text = "全部";
                ListItem.Value = "全部";
                this.dropTeaching.Items.Add(ListItem);

                for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
                {
                    ListItem = new ListItem();
                    ListItem.Value = DataSet1.Tables[0].Rows[i]["StructureNo"].ToString();
                    ListItem.Text = DataSet1.Tables[0].Rows[i]["StructureName"].ToString();
                    this.dropTeaching.Items.Add(ListItem);
                }
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Runs the query with the filters currently selected.
        /// </summary>
        protected void btnInquire_Click(object sender,EventArgs e)
        {
            DataLoad();
        }

        /// <summary>
        /// The grid's data source is only assigned inside DataLoad, so paging re-runs the query
        /// before the grid rebinds.
        /// </summary>
        protected void grdGroup_PageIndexChanged(object source, global::Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataLoad();
        }

        /// <summary>
        /// Sorting re-queries the same way as paging.
        /// </summary>
        protected void grdGroup_SortCommand(object source, global::Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            DataLoad();
        }
        /// <summary>
        /// Passes the current filters to the report page as query-string parameters instead of
        /// querying here.
        /// </summary>
        protected void btnReportQuery_Click(object sender,EventArgs e)
        {
            // An empty term value occurs when DataTerm found no terms. The alert is registered
            // through the ScriptManager so it also runs after a partial-page update.
            if (dropTerm.SelectedValue == "")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('日期为空，查看失败！');", true); 
            }
            else
            {
                strQuery = "";
                if (dropDepartment.SelectedValue != "全部")
                {
                    // Filter values are URL-encoded before they go into the query string.
                    strQuery = "&DepartmentId=" + Server.UrlEncode(dropDepartment.SelectedValue);
                }
                if (dropTeaching.SelectedValue != "全部")
                {
                    strQuery += "&TeachingId=" + Server.UrlEncode(dropTeaching.SelectedValue);
                }
                // Example: term 5, department D01 and teaching "全部" give
                // ..\\reports\\reportQuery.aspx?TermId=5&DepartmentId=D01.
                string str = "..\\reports\\reportQuery.aspx?TermId=" + dropTerm.SelectedValue + strQuery;
                Response.Redirect(str);
            }
        }
        /// <summary>
        /// Regrouping also re-queries, like paging and sorting.
        /// </summary>
        protected void grdGroup_GroupsChanging(object source, global::Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
    }
}
