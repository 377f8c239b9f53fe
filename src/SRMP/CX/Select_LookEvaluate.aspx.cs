/*
 * Lists open-class records, with ratings and review text, for one staff member named by
 * Request["Eo_UserId"] in the term that Select_Group put in Session["SelectTerm"]. The class-name
 * and teacher-name boxes can narrow the list. Page_Load applies the same login and permission
 * checks on every request and, on first load, adds the grid columns and binds. The query button,
 * an ajax request with argument "Rebind", and the grid's paging, sorting and grouping all rerun
 * LoadData. Cancel queues the client function CancelEdit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.OleDb;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL;
using ZendaVio.SRMP_PPM;
using Telerik.Web.UI;
using System.Text;

namespace SRMP.CX
{
    public class Select_LookEvaluate : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected Label lblClassName;
        protected TextBox txtClassName;
        protected Label lblTeacherName;
        protected TextBox txtTeacherName;
        protected Button btnSure;
        protected RadGrid gridShowData;
        protected Button btnCancel;

        /// <summary>
        /// Optional name filters, rebuilt from the text boxes each time LoadData runs.
        /// </summary>
        string queryString = ""; 
      
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Response.End keeps a user without a login session from reaching the permission
                // checks or data loading.
                if (Session["Eo_UserLog"] == null)//判断Session["Eo_UserLog"] 是否等于 null
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                else
                {
                    PublicClass publicClass = new PublicClass();
                    // Redirect ends the request when the page permission is missing; button
                    // visibility below is rechecked on every postback.
                    if (publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_LookEvaluate") == false)
                    {
                        Response.Redirect("../PageError.aspx");
                    }

                    #region 权限管控到按钮
                    //权限管控到按钮
                    btnSure.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_LookEvaluate_btnSure");
                    btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_LookEvaluate_btnCancel");
                    #endregion

                    // Columns must exist before LoadData binds the grid for the first time.
                    if (IsPostBack == false)//判断是不是第一次加载页面
                    {
                        BoundColumn();
                        LoadData();
                    }

                }
            }
        }

        #region 动态添加列表
        /// <summary>
        /// Columns are added before their properties are set, as in Select_Group; HeaderStyle.Width
        /// values are in pixels.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                GridBoundColumn bColumn;
                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_OpenDivisionName";
                bColumn.DataField = "Eo_OpenDivisionName";
                bColumn.HeaderText = "公开课名称";
                bColumn.HeaderStyle.Width = 100;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_UserName";
                bColumn.DataField = "Eo_UserName";
                bColumn.HeaderText = "开课教师";
                bColumn.HeaderStyle.Width = 60;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_OpenDivisionPlace";
                bColumn.DataField = "Eo_OpenDivisionPlace";
                bColumn.HeaderText = "开课地点";
                bColumn.HeaderStyle.Width = 100;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_OpenDivisionTime";
                bColumn.DataField = "Eo_OpenDivisionTime";
                bColumn.HeaderText = "开课时间";
                bColumn.HeaderStyle.Width = 60;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_OpenDivisionType";
                bColumn.DataField = "Eo_OpenDivisionType";
                bColumn.HeaderText = "课程类型";
                bColumn.HeaderStyle.Width = 60;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_Rating";
                bColumn.DataField = "Eo_Rating";
                bColumn.HeaderText = "评定等级";
                bColumn.HeaderStyle.Width = 60;

                bColumn = new GridBoundColumn();
                this.gridShowData.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_Reviews";
                bColumn.DataField = "Eo_Reviews";
                bColumn.HeaderText = "评定内容";

                // Each row is keyed by its Eo_OpenDivisionId.
                this.gridShowData.MasterTableView.DataKeyNames = new string[] { "Eo_OpenDivisionId" };
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(path, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
        #region 加载数据
        private void LoadData()
        {
            try
            {

                queryString = "";

                // Single quotes are doubled before the text goes into the LIKE pattern, so a
                // teacher name O'Neil gives "and Eo_UserName like '%O''Neil%'".
                if (txtClassName.Text.ToString() != "")
                {
                    queryString = "and Eo_OpenDivisionName like '%" + txtClassName.Text.ToString().Replace("'", "''") + "%'";
                }
                if (txtTeacherName.Text.ToString() != "")
                {
                    queryString = queryString + "and Eo_UserName like '%" + txtTeacherName.Text.Replace("'", "''") + "%'";
                }

                ZendaVio.SRMP_BLL.BLL.Eo_Term Blle_Term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision Blle_OpenDivision = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                ZendaVio.SRMP_BLL.BLL.Os_User bll_Os_User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff bll_setStaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                // At least one open term must exist even though the query below filters on the
                // session term; if none does, the alert is shown and the grid is not bound.
                DataSet dset = Blle_Term.GetList("Eo_TermState='1'");
                if (dset.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }

                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision openDivisionObj = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                ZendaVio.SRMP_BLL.BLL.Os_User osUserObj = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Eo_UserId must come in the query string or form; if it is absent, ToString
                // throws and the catch block redirects to the error page.
                String Eo_UserId = Request["Eo_UserId"].ToString().Replace("'", "''");
                // Session["SelectTerm"] is set by Select_Group's DataLoad, so this page expects
                // that page to have run first in the same session.
                DataSet ds = openDivisionObj.GetRuselt("T3.Eo_UserId='" + Eo_UserId + "' and Eo_termId='" + Session["SelectTerm"].ToString() + "'  " + queryString);
                gridShowData.DataSource = ds.Tables[0];
                gridShowData.Rebind();

            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(path, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
        #region 查询按钮
        protected void btnSure_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        #endregion
        #region 回调
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
          // Only the argument "Rebind" reloads the grid; other arguments are ignored.
          if (e.Argument == "Rebind")
          {
            LoadData();
          }
        }
        #endregion


        #region gridShowData排序、查询、换页
        /// <summary>
        /// The grid has no data of its own between postbacks, so each paging, sorting or grouping
        /// event calls LoadData again.
        /// </summary>
        protected void gridShowData_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void gridShowData_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            LoadData();
        }

        protected void gridShowData_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            LoadData();
        }
        #endregion

        /// <summary>
        /// Same logic as RadAjaxManager1_AjaxRequest: reload only on "Rebind".
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest1(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
            {
                LoadData();
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Registers CancelEdit as a startup script so the client function runs when the page
            // is rendered after this postback.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

    }
}
