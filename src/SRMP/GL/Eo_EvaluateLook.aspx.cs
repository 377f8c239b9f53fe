/*
 * Shows a grid for the open class named by the Eo_OpenDivisionId query value, listing each
 * listener's name, department, teaching group, rating and review, filtered by a teacher-name
 * fragment and by department and group lists. Page_Load turns away users without a login or
 * without the page permission and sets button visibility from finer permissions. On the first
 * request it builds the grid columns, fills both lists and loads the data. LoadData rebuilds the
 * filter from the current controls each time, and the query button and every grid sort, page,
 * grouping or selection event call it again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using System.Web.Security;
using System.IO;
using System.Text;

namespace SRMP.GL
{
    public partial class Eo_EvaluateLook : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the WHERE filter text built by LoadData; it is reset at the start of every call,
        /// so nothing carries over between loads or requests.
        /// </summary>
        private string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login the parent window is sent to the login page and Response.End stops
            // all further processing of the request.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicMuster = new PublicClass();
                // The session permission string is checked with PublicMuster against this page's
                // key; a false result sends the user to the error page.
                if (publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateLook") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Button visibility is recomputed on every request, postbacks included.
                    btnSure.Visible = publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateLook_btnSure");//查询
                    btnClose.Visible = publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateLook_btnClose");//关闭
                   
                    try
                    {
                        if (!IsPostBack)
                        {      
                            // Order matters: LoadData reads the selected values of both lists, so
                            // they are filled first; their default first item 全部 means the first
                            // load filters only by open class.
                            BoundColumn();
                            LoadDepartment();
                            LoadGroup();
                            LoadData();
                        }
                    }
                    catch (Exception r)
                    {
                        string b = Server.MapPath("..\\UserError.txt");
                        using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                        // Logged with the message, full exception text, login and timestamp, then
                        // the browser is sent to the error page with the message in the query
                        // string.
                        sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        ///<summary>
        /// 查询听课人员
        /// </summary>
        private void LoadData()
        {
            try
            {
                queryString = "";
                // Worked example: teacher text Li, department D01 and group 全部 give
                // Eo_OpenDivisionId='X' and Eo_UserName like '%Li%' and DepartmentId='D01', where
                // X is the query id.
                queryString += "Eo_OpenDivisionId='" + SqlText(Request["Eo_OpenDivisionId"]) + "'";
                if (txtQueryTeacher.Text != "")
                {
                    // A % or _ typed by the user keeps its LIKE wildcard meaning, since SqlText
                    // only doubles quotes.
                    queryString += " and Eo_UserName like '%" + SqlText(txtQueryTeacher.Text) + "%'";
                }
                // 全部 is the value added first to each list and means no filter on that column.
                if (dropDepartment.SelectedValue != "全部")
                {
                    queryString += " and DepartmentId='" + SqlText(dropDepartment.SelectedValue) + "'";
                }
                if (dropGroup.SelectedValue != "全部")
                {
                    queryString += "and  TeachingId='" + SqlText(dropGroup.SelectedValue) + "'";
                }
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff bllStaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                DataSet ds = bllStaff.GetSetStaffLook(queryString);
                // The grid takes the table directly and is rebound, so each grid event below calls
                // LoadData again to give it data.
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }

            catch (Exception r)
            {
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Sorting, paging and grouping all reload through LoadData, which reapplies the current
        /// filter controls.
        /// </summary>
        protected void grdDataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_OnGroupsChanging(object sourece, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Queues the client-side CancelEdit() call for when the returned page loads.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            //关闭
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// Builds five bound columns in code; each is added to MasterTableView before its
        /// properties are set, the order RadGrid needs for programmatically created columns to keep
        /// their settings in view state across postbacks. Only the review column has no fixed
        /// header width.
        /// </summary>
        private void BoundColumn()
        {//定义列表
            try
            {
                Telerik.Web.UI.GridBoundColumn boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_UserName";
                boundColumn.DataField = "Eo_UserName";
                boundColumn.HeaderText = "听课教师";
                boundColumn.HeaderStyle.Width = 60;

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "DepartmentName";
                boundColumn.DataField = "DepartmentName";
                boundColumn.HeaderText = "所属部门 ";
                boundColumn.HeaderStyle.Width = 100;

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeachingName";
                boundColumn.DataField = "TeachingName";
                boundColumn.HeaderText = "所属教研室";
                boundColumn.HeaderStyle.Width = 100;

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_Rating";
                boundColumn.DataField = "Eo_Rating";
                boundColumn.HeaderText = "评定等级";
                boundColumn.HeaderStyle.Width = 60;

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_Reviews";
                boundColumn.DataField = "Eo_Reviews";
                boundColumn.HeaderText = "评定内容";
               
            }
            catch (Exception r)
            {
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Fills the group list: finds organisational structures marked 教研室, takes the first one's
        /// number, and lists its entries whose History is 否, with the 全部 item first. If no
        /// structure matches, Rows[0] throws and the catch redirects to the error page.
        /// </summary>
        protected void LoadGroup()
        {
            try
            {
                // Clearing first keeps a repeat call from duplicating items.
                dropGroup.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure bllOrg = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                DataSet dsOrg = bllOrg.GetList("Administrator='教研室'");
                ZendaVio.SRMP_BLL.BLL.Os_Structure bllStructure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dsStructure = bllStructure.GetList("OrganizationalStructureNo='" + dsOrg.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "' and History='否'");
                ListItem item = new ListItem();
                item.Text = "全部";
                item.Value = "全部";
                dropGroup.Items.Add(item);
                for (int i = 0; i < dsStructure.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    // Each value is the StructureNo that LoadData compares with TeachingId; the
                    // text shown is StructureName.
                    item.Value = dsStructure.Tables[0].Rows[i]["StructureNo"].ToString();
                    item.Text = dsStructure.Tables[0].Rows[i]["StructureName"].ToString();
                    dropGroup.Items.Add(item);
                }
            }

            catch (Exception r)
            {
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Same lookup as LoadGroup but for structures whose Administrator is 是; the list is not
        /// cleared first and is filled only on the first request.
        /// </summary>
        protected void LoadDepartment()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure bllOrg = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                DataSet dsOrg = bllOrg.GetList("Administrator='是'");
                ZendaVio.SRMP_BLL.BLL.Os_Structure bllStructure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dsStructure = bllStructure.GetList("OrganizationalStructureNo='" + dsOrg.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "' and History='否'");
                ListItem item = new ListItem();
                item.Text = "全部";
                item.Value = "全部";
                dropDepartment.Items.Add(item);
                for (int i = 0; i < dsStructure.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    // Department values are StructureNo codes that LoadData compares with
                    // DepartmentId.
                    item.Value = dsStructure.Tables[0].Rows[i]["StructureNo"].ToString();
                    item.Text = dsStructure.Tables[0].Rows[i]["StructureName"].ToString();
                    dropDepartment.Items.Add(item);
                }
            }

            catch (Exception r)
            {
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Query button: reloads the grid with the current teacher, department and group filters.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Selecting a row also reloads the grid with the current filters.
        /// </summary>
        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {

            LoadData();

        }
       
    }
}
