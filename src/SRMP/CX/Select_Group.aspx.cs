/*
 * Shows the staff of the logged-in user's teaching group, with counts of lectures heard and given,
 * for a chosen term and department. Page_Load checks login and page permission on every request
 * and shows or hides each button by its own permission key. On first load it fills the term and
 * department lists, adds the grid columns, then binds data. DataLoad turns the two dropdowns and
 * Session["TeachingId"] into a filter and puts the selected term in Session["SelectTerm"] for
 * Select_LookEvaluate. The query button and the grid's paging, sorting and grouping events all
 * rerun DataLoad. The report button redirects with the term and department in the query string,
 * and the ExcelML handlers style exported sheets.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL;
using System.Text;
using System.IO;
using ZendaVio.SRMP_PPM;
using Telerik.Web.UI;
using System.Drawing;
using System.Data.OleDb;

namespace SRMP.CX
{
    public class Select_Group : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected Label Label10;
        protected Label lblTerm;
        protected DropDownList dropTerm;
        protected Label Label2;
        protected DropDownList dropDepartment;
        protected Button btnInquire;
        protected RadGrid grdGroup;
        protected XmlDataSource XmlDataSource1;
        protected Button btnLookEvaluate;
        protected Button btnReportGroup;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected RadWindowManager RadWindowManager1;
        protected RadAjaxManager RadAjaxManager1;

        /// <summary>
        /// Filter fragment that is reset before each use: an SQL condition in DataLoad, a
        /// query-string suffix in btnReportGroup_Click.
        /// </summary>
        string strQuery = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
			    // Response.End stops the request here, so a user without a login session never
			    // reaches the permission checks or data loading.
			    if(Session["Eo_UserLog"]==null)//判断Session["Eo_UserLog"] 是否等于 null
                {
                    Response.Write ("<script>alert('请先登录！')</script>");
                    Response.Write ("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                else
                {
                    PublicClass publicClass=new PublicClass ();
                    // Expects Session["Eo_UserPopedom"] to be set whenever Eo_UserLog is; Redirect
                    // ends the response when the page permission is missing.
                    if(publicClass.PublicMuster (Session["Eo_UserPopedom"].ToString(),"SRMP_Select_Group")==false)
                    {
                        Response.Redirect("../PageError.aspx");
                    }
                    #region 权限到键
                    //权限管控到按钮
                    btnInquire.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Group_btnInquire");
                    // Button visibility is recomputed on every request, postbacks included, so a
                    // permission change takes effect on the next click.
                    btnLookEvaluate.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Group_btnLookEvaluate");
                    btnReportGroup.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Group_btnReportGroup");
                    #endregion

                    // Order matters: DataTerm selects the open term and DataDepartment adds the
                    // "全部" item before DataLoad reads both dropdowns, and BoundColumn creates the
                    // columns before the first bind.
                    if(IsPostBack==false)//判断是不是第一次加载页面
                    {
                        DataTerm();
                        DataDepartment();
                        BoundColumn();
                        DataLoad();
                        // The client handler returns false, so this button opens its window
                        // through openShowDetailWin without posting back.
                        btnLookEvaluate.Attributes["onclick"] = "openShowDetailWin();return false;";
                    }
                   
                }
            }
        }

        private void DataLoad()
        {
            try
            {
                strQuery = "";
                // "全部" is the catch-all item from DataDepartment and adds no condition; choosing
                // value D01, for example, gives "and DepartmentId='D01'".
                if (dropDepartment.SelectedValue != "全部")
                {
                    strQuery = "and DepartmentId='" + dropDepartment.SelectedValue + "'";
                }
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff bll_setStaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                // Select_LookEvaluate reads this value to show detail for the same term.
                Session["SelectTerm"] = dropTerm.SelectedValue;
                // Requires TeachingId in session; if it is absent, ToString throws and the catch
                // block sends the user to the error page.
                string TeachingId = Session["TeachingId"].ToString();
                // Only staff with Eo_UserState '在职' are listed. With TeachingId T1 and all
                // departments, the filter is "TeachingId='T1' and Eo_UserState='在职'".
                DataSet ds = bll_setStaff.GetReport(dropTerm.SelectedValue, "TeachingId='" + TeachingId + "' and Eo_UserState='在职'" + strQuery);
                grdGroup.DataSource = ds.Tables[0];
                // The grid has its DataSource assigned by hand, so it must be rebound after each
                // assignment to show the new rows.
                grdGroup.Rebind();
            }
            catch (Exception ex)
            {
                // Same error path as the other methods: append message, stack trace, user and time
                // to UserError.txt one folder up in Unicode, then redirect with the message in
                // ErrorId.
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(path, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        #region grdGroup动态添加列
        /// <summary>
        /// Each column is added to the collection before its properties are set, the order RadGrid
        /// needs for programmatically created columns to keep their settings across postbacks.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                GridBoundColumn bColumn;

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "TeachersNo";
                bColumn.DataField = "TeachersNo";
                bColumn.HeaderText = "教工号";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "Eo_UserName";
                bColumn.DataField = "Eo_UserName";
                bColumn.HeaderText = "教工姓名";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "DepartmentName";
                bColumn.DataField = "DepartmentName";
                bColumn.HeaderText = "所属部门";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "TeachingName";
                bColumn.DataField = "TeachingName";
                bColumn.HeaderText = "所属教研室";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                // These DataField names must match the column names of the table GetReport
                // returns, or the cells stay empty.
                bColumn.UniqueName = "听公开课次数";
                bColumn.DataField = "听公开课次数";
                bColumn.HeaderText = "听公开课次数";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "听非公开课次数";
                bColumn.DataField = "听非公开课次数";
                bColumn.HeaderText = "听非公开课次数";

                bColumn = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(bColumn);
                bColumn.UniqueName = "开课次数";
                bColumn.DataField = "开课次数";
                bColumn.HeaderText = "开课次数(公开课)";

                // Keeps each row's Eo_UserId as its data key, the id the detail page filters on.
                this.grdGroup.MasterTableView.DataKeyNames = new string[] { "Eo_UserId" };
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
        #region dropTerm列表下拉选项
        /// <summary>
        /// Lists every term, then selects the first open one (Eo_TermState='1'). If none is open,
        /// it alerts and returns, leaving the first listed term selected, and DataLoad still runs
        /// with that term.
        /// </summary>
        private void DataTerm()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Eo_Term Blle_Term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();

                DataSet ds = Blle_Term.GetList("");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem new_ListItem = new ListItem();
                    new_ListItem.Value = ds.Tables[0].Rows[i]["Eo_TermId"].ToString();
                    new_ListItem.Text = ds.Tables[0].Rows[i]["Eo_TermName"].ToString();
                    dropTerm.Items.Add(new_ListItem);
                }
                DataSet ds1 = Blle_Term.GetList("Eo_TermState='1'");
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                dropTerm.SelectedValue = ds1.Tables[0].Rows[0]["Eo_TermId"].ToString();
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
        #region dropDepartment列表下拉选项
        /// <summary>
        /// Takes the first organizational structure with Administrator='是'. If there is none,
        /// Rows[0] throws and the catch redirects. It then lists that structure's departments where
        /// History='否', after a "全部" item that is selected by default because it comes first.
        /// </summary>
        private void DataDepartment()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure bll_Os_OrganizationalStructure = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                DataSet dsOrgan = bll_Os_OrganizationalStructure.GetList("Administrator='是'");
                ZendaVio.SRMP_BLL.BLL.Os_Structure bll_Os_Structure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet ds = bll_Os_Structure.GetList("OrganizationalStructureNo='" + dsOrgan.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "' and History='否'");
                ListItem new_ListItem = new ListItem();
                new_ListItem.Text = "全部";
                new_ListItem.Value = "全部";
                dropDepartment.Items.Add(new_ListItem);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    new_ListItem = new ListItem();
                    new_ListItem.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                    new_ListItem.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                    dropDepartment.Items.Add(new_ListItem);
                }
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

        #region 按钮设置
        /// <summary>
        /// 查询-按钮
        /// </summary>
        protected void btnInquire_Click(object sender, EventArgs e)
        {
            // Reruns the query with the current term and department selections.
            DataLoad();
        }


        /// <summary>
        /// 排序
        /// </summary>
        protected void grdGroup_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            // Because the data source is set manually, sorting, paging and grouping all need
            // DataLoad to supply the rows again.
            DataLoad();
        }

        /// <summary>
        /// 导出报表-按钮
        /// </summary>
        protected void btnReportGroup_Click(object sender, EventArgs e)
        {
            strQuery = "";
            if (dropDepartment.SelectedValue != "全部")
            {
                // Only the department value is URL-encoded. For term 5 and department D01 the
                // target is ..\reports\reportGroup.aspx?TermId=5&DepartmentId=D01.
                strQuery = "&DepartmentId=" + Server.UrlEncode(dropDepartment.SelectedValue);
            }
            string strURL = "..\\reports\\reportGroup.aspx?TermId=" + dropTerm.SelectedValue + strQuery;
            Response.Redirect(strURL);
        }

        /// <summary>
        /// 换页
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdGroup_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataLoad();
        }


        protected void grdGroup_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
        #endregion

        /// <summary>
        /// Exports only the data of the current master table to ExcelML; the two handlers below
        /// shape the styles and header row of that export.
        /// </summary>
        protected void btnLookEvaluate0_Click(object sender, EventArgs e)
        {
            grdGroup.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            grdGroup.ExportSettings.ExportOnlyData = true;
            this.grdGroup.MasterTableView.ExportToExcel();  
        }


        /// <summary>
        /// Recolours the built-in header, item and alternating-item styles and registers
        /// MyCustomStyle, which grdGroup_ExcelMLExportRowCreated applies by name.
        /// </summary>
        protected void grdGroup_ExcelMLExportStylesCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e)//默认样式
        {
            foreach (Telerik.Web.UI.GridExcelBuilder.StyleElement style in e.Styles)
            {
                if (style.Id == "headerStyle")
                {
                    style.FontStyle.Bold = true;
                    style.FontStyle.Color = Color.Gainsboro;
                    style.InteriorStyle.Color = Color.Wheat;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                else if (style.Id == "itemStyle")
                {
                    style.InteriorStyle.Color = Color.WhiteSmoke;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                else if (style.Id == "alternatingItemStyle")
                {
                    style.InteriorStyle.Color = Color.LightGray;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
            }
            Telerik.Web.UI.GridExcelBuilder.StyleElement normalStyle = new Telerik.Web.UI.GridExcelBuilder.StyleElement("MyCustomStyle");
            normalStyle.FontStyle.Bold = true;
            normalStyle.FontStyle.Italic = true;
            normalStyle.InteriorStyle.Color = Color.Gray;
            normalStyle.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
            e.Styles.Add(normalStyle);
        }
        protected void grdGroup_ExcelMLExportRowCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLRowCreatedArgs e)
        {
            if (e.RowType == Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLRowType.HeaderRow)
            {
                // Only a header row whose first cell text contains "2" gets MyCustomStyle; a
                // header such as 教工号 keeps headerStyle.
                if ((e.Row.Cells[0] != null) && ((string)e.Row.Cells[0].Data.DataItem).Contains("2"))
                {
                    e.Row.Cells[0].StyleValue = "MyCustomStyle";
                }
            }
        }

    }
}
