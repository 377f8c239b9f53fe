/*
 * Shows a grid of open-class records for the teacher stored in session, limited to the first
 * active term, a date window and optional class-name and teacher filters. Page_Load checks login
 * and permission and sets button visibility. On the first request it also sets a 30-day default
 * window, builds the grid columns and loads data. Each grid event handler, the query button and an
 * Ajax "Rebind" request reload through LoadData, which turns the filters into a condition string
 * in the queryString field and hands it to the business layer. Exceptions are appended to a shared
 * error log before redirecting to the error page.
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
using System.Text;
using  ZendaVio.SRMP_BLL.BLL;

namespace SRMP.GL
{
    public class Eo_OpenDivision : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadScriptManager ScriptManager1;
        protected Label lblQueryClass;
        protected TextBox txtQueryClass;
        protected Label lblQueryTeacher;
        protected TextBox txtQueryTeacher;
        protected Label lblStartTime;
        protected RadDatePicker dtpStartTime;
        protected Label lblEndTime;
        protected RadDatePicker dtpEndTime;
        protected Button btnQuery;
        protected RadGrid grdDataShow;
        protected Button btnAdd;
        protected Button btnLook;
        protected Button btnUpdate;
        protected RadWindowManager RadWindowManager1;
        protected RadAjaxManager RadAjaxManager1;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        /// <summary>
        /// Condition fragment built by LoadData; it starts empty for each new page instance, and
        /// every clause is added with a leading "and" so the whole string can follow the term
        /// condition.
        /// </summary>
        private string queryString = "";//查询条件
       
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login entry in session the page writes script that alerts and sends the
            // parent window to the login page, then Response.End stops processing so nothing below
            // runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass cls = new PublicClass();
                // The page-level permission key must pass first; the button keys below decide only
                // whether each button is shown. These checks run on every request, postbacks
                // included.
                if (cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivision") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    //查询权限控制
                    this.btnQuery.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivision_btnQuery");
                    //新建权限控制
                    this.btnAdd.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivision_btnAdd");
                    //详细权限控制
                    this.btnLook.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivision_btnLook");
                    //修改权限控制
                    this.btnUpdate.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivision_btnUpdate");
                    // Failures in first-load setup or in the attribute assignments fall into the
                    // shared logging handler below.
                    try
                    {
                        if (!IsPostBack)
                        {

                            // The default window is 15 days either side of the current time, 30
                            // days in all; it is set only on the first request so a user's changes
                            // survive postbacks.
                            dtpStartTime.DbSelectedDate = System.DateTime.Now.AddDays(-15);
                            dtpEndTime.DbSelectedDate = System.DateTime.Now.AddDays(15);

                            // Columns must exist before LoadData binds. They are added only on the
                            // first request, and later postbacks depend on the grid keeping them
                            // in its view state.
                            boundcolumn();
                            LoadData();

                        }
                        // Each button runs a page script function and returns false, so a click
                        // opens a window on the client without posting back.
                        btnUpdate.Attributes["onclick"] = "openShowDetailWin1();return false;";
                        btnLook.Attributes["onclick"] = "openShowDetailWin2();return false;";
                        btnAdd.Attributes["onclick"] = "openShowDetailWin3();return false;";
                    }
                    catch (Exception ee)
                    {
                        // The log file sits one folder above the page. Each entry is appended in
                        // UTF-16 with the message, the full exception text, the session login
                        // value and the time, then a dash separator line. The message is then
                        // passed to the error page in the query string.
                        string mapPath = Server.MapPath(@"..\\UserError.txt");
                        using StreamWriter sw = new StreamWriter(mapPath, true, Encoding.Unicode);
                        sw.WriteLine(ee.Message.ToString() + ee.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"])
                        + "--------" + System.DateTime.Now);
                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ee.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        //绑定列,删除,公开课名称，开课教师，开课地点，开课时间，课序,，课程类型和编号是内在主键，主要是针对数据库表而设
        private void boundcolumn()
        {
            try
            {
                GridBoundColumn BoundColumn;

                //公开课名称绑定列
                BoundColumn = new GridBoundColumn();
                // Each column is added to the collection before its properties are set, which is
                // how the grid tracks programmatic columns in view state; the same variable is
                // reused for every bound column.
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_OpenDivisionName";
                BoundColumn.DataField = "Eo_OpenDivisionName";
                BoundColumn.HeaderText = "公开课名称";

                //开课教师列
                BoundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_UserName";
                BoundColumn.DataField = "Eo_UserName";
                BoundColumn.HeaderText = "开课教师";

                //开课地点
                BoundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_OpenDivisionPlace";
                BoundColumn.DataField = "Eo_OpenDivisionPlace";
                BoundColumn.HeaderText = "开课地点";

                //开课时间列
                BoundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_OpenDivisionTime";
                BoundColumn.DataField = "Eo_OpenDivisionTime";
                BoundColumn.HeaderText = "开课时间";

                //课序绑定列
                BoundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_ClassNum";
                BoundColumn.DataField = "Eo_ClassNum";
                BoundColumn.HeaderText = "课序";

                //课程类型
                BoundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(BoundColumn);
                BoundColumn.UniqueName = "Eo_OpenDivisionType";
                BoundColumn.DataField = "Eo_OpenDivisionType";
                BoundColumn.HeaderText = "课程类型";


              
                //Delete删除列
                GridButtonColumn gbcDelete = new GridButtonColumn();
                // The delete button column goes after the six bound columns. Its CommandName
                // "Delete" makes the grid raise DeleteCommand once the RadWindow confirmation is
                // accepted.
                grdDataShow.MasterTableView.Columns.AddAt(this.grdDataShow.Columns.Count, gbcDelete);
                gbcDelete.ButtonType = GridButtonColumnType.ImageButton;
                gbcDelete.CommandName = "Delete";
                gbcDelete.HeaderText = "操作";
                gbcDelete.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                gbcDelete.ConfirmText = "您是否真的要进行删除？";
                gbcDelete.ConfirmTitle = "删除用户";
                gbcDelete.UniqueName = "Delete";


                // Eo_OpenDivisionId is not shown as a column but is kept as the row key, which
                // grdDataShow_DeleteCommand reads to find the record to delete.
                this.grdDataShow.MasterTableView.DataKeyNames = new string[] { "Eo_OpenDivisionId" };//方法的主键
            }
            catch (Exception ee)
            {
                string mapPath = Server.MapPath(@"..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(mapPath, true, Encoding.Unicode);
                sw.WriteLine(ee.Message.ToString() + ee.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"])
                + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ee.Message.ToString() + ",请与管理员联系！");
            }
        }


        //翻页
        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // The grid is bound by setting DataSource and calling Rebind, so paging, grouping,
            // selection and sorting each need LoadData to supply rows again.
            LoadData();
        }


        //加载数据
        private void LoadData()
        {
            try
            {
                // If TeachingId is missing from session, ToString throws and the catch below logs
                // it and redirects. The teacher condition is always the first clause added.
                string TeachingId = Session["TeachingId"].ToString();
                //Session["TeachingId"]获得教职工表的编号；
                //TeachingId:编号
                queryString = queryString + " and TeachingId='" + TeachingId + "' ";   

                if (this.txtQueryClass.Text != "")
                {
                    // Single quotes in the text are doubled before going into the LIKE pattern, so
                    // typing a'b yields like '%a''b%'.
                    queryString = queryString + "and Eo_OpenDivisionName like '%" + this.txtQueryClass.Text.ToString().Replace("'", "''") + "%'";
                }
                if (this.txtQueryTeacher.Text != "")
                {
                    queryString = queryString+ " and Eo_UserName like '%" + this.txtQueryTeacher.Text.Replace("'", "''") + "%'";
                }
                //时间段的定义
                this.queryString = queryString + " and Eo_OpenDivisionTime >= '" + (this.dtpStartTime.SelectedDate ?? DateTime.MinValue).ToString("yyyy-MM-dd") + "' and Eo_OpenDivisionTime <= '" + (this.dtpEndTime.SelectedDate ?? DateTime.MaxValue).ToString("yyyy-MM-dd") + "'";

                //查询该学年的学期（多个学期）
                ZendaVio.SRMP_BLL.BLL.Eo_Term DN_Term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                // Only terms whose state is '1' are considered, and of those only the first
                // returned row supplies the term id used below.
                DataSet ds1 = DN_Term.GetList("Eo_TermState='1'");
               
                // When no term matches, the page only alerts and leaves the grid unbound.
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                else
                {
                    ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision DN_OpenDivision = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                    // The final condition is the term match followed by queryString, for example
                    // T12.Eo_TermId='5' and TeachingId='7' and Eo_OpenDivisionTime >= '...' and
                    // Eo_OpenDivisionTime <= '...'.
                    DataSet ds = DN_OpenDivision.GetOpenDivisionResult("T12.Eo_TermId='" + ds1.Tables[0].Rows[0]["Eo_TermId"].ToString() + "'" + queryString);
                    this.grdDataShow.DataSource = ds.Tables[0];
                    this.grdDataShow.Rebind();

                }
            }
            catch (Exception ee)
            {
                string mapPath = Server.MapPath(@"..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(mapPath, true, Encoding.Unicode);
                sw.WriteLine(ee.Message.ToString() + ee.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"])
                + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ee.Message.ToString() + ",请与管理员联系！");
            }

        }

        //查询
        protected void grdDataShow_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // The row key is taken from the DataKeyValues entry at the clicked item's index, and
            // the grid is reloaded afterwards so the deleted row disappears.
            new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Eo_OpenDivisionId"].ToString());
            LoadData();
        }
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // Reloads using the current text and date filters.
            LoadData();
        }

        //AjaxRequest
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            try
            {
                // Only the argument "Rebind" reloads the grid; any other argument does nothing.
                if (e.Argument == "Rebind")
                {
                    LoadData();
                }
        }
            catch (Exception ee)
        {
            string mapPath = Server.MapPath(@"..\\UserError.txt");
            using StreamWriter sw = new StreamWriter(mapPath, true, Encoding.Unicode);
            sw.WriteLine(ee.Message.ToString() + ee.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"])
            + "--------" + System.DateTime.Now);
            sw.WriteLine("---------------------------------------------------------------------------------------------------");
            sw.Close();
            Response.Redirect("../PageError.aspx?ErrorId=" + ee.Message.ToString() + ",请与管理员联系！");
        }

        
        }

        //分组
        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            LoadData();
        }


        //选种修改时会用到
        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();


        }
        //排序
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            LoadData();
        }

    
    }
}
