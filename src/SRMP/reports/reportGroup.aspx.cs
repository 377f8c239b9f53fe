/*
 * Shows a staff activity report for one teaching group in a Telerik grid and exports it to Excel.
 * Page_Load checks login and permissions and builds the grid's columns on the first request. Then,
 * on every request including postbacks, it queries Eo_SetStaff.GetReport and rebinds, so the grid
 * already has data when the export click handler runs later in the same request. The export uses
 * ExcelML, and the styles event recolours the header and row styles of the generated workbook.
 */
namespace SRMP.reports
{
    using ZendaVio.SRMP_BLL.BLL;
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Telerik.Web.UI;
    using Telerik.Web.UI.GridExcelBuilder;

    public class reportGroup : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Exports only the data rows, in ExcelML format, under the file name 教研室报表. This works
        /// because Page_Load has already bound the grid earlier in the same request.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            this.grdGroup.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            this.grdGroup.ExportSettings.ExportOnlyData = true;    //导出数据
            this.grdGroup.ExportSettings.FileName = "教研室报表";   //导出文件的的名称
            this.grdGroup.MasterTableView.ExportToExcel(); // 资源导出到该表
        }

        /// <summary>
        /// Adds seven bound columns: staff number, name, department, teaching group, and three
        /// counts whose field names are the report's own column names. Rows are then keyed by
        /// Eo_UserId. It is called only on the first request, because the columns persist in view
        /// state and a second call would duplicate them.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                GridBoundColumn column = new GridBoundColumn();
                // Each column is added before its properties are set, as Telerik requires for
                // columns created in code so the values are tracked in view state.
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "TeachersNo";
                column.DataField = "TeachersNo";
                column.HeaderText = "教工号";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_UserName";
                column.DataField = "Eo_UserName";
                column.HeaderText = "教工姓名";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "DepartmentName";
                column.DataField = "DepartmentName";
                column.HeaderText = "所属部门";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "TeachingName";
                column.DataField = "TeachingName";
                column.HeaderText = "所属教研室";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "听公开课次数";
                column.DataField = "听公开课次数";
                column.HeaderText = "听公开课次数";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "听非公开课次数";
                column.DataField = "听非公开课次数";
                column.HeaderText = "听非公开课次数";
                column = new GridBoundColumn();
                this.grdGroup.MasterTableView.Columns.Add(column);
                column.UniqueName = "开课次数";
                column.DataField = "开课次数";
                column.HeaderText = "开课次数(公开课)";
                // DataKeyNames lets grid handlers read each row's Eo_UserId, even though no column
                // displays it.
                this.grdGroup.MasterTableView.DataKeyNames = new string[] { "Eo_UserId" };
            }
            catch (Exception exception)
            {
                string path = base.Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                writer     .WriteLine(exception.Message.ToString() + exception.ToString() + "---------" + Convert.ToString(this.Session["Eo_UserLog"]) + "--------" + DateTime.Now.ToString());
                writer    .WriteLine("---------------------------------------------------------------------------------------------------");
                writer    .Close();
                this.Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Sends the user back to the group selection page.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            this.Response.Redirect(@"..\CX\Select_Group.aspx");
        }

        /// <summary>
        /// Session["TeachingId"] and the TermId query-string value must both be present, because
        /// each is read with ToString.
        /// </summary>
        private void DataLoad()
        {
            Eo_SetStaff staff = new Eo_SetStaff();
            string str2 = this.Session["TeachingId"].ToString();
            // The two "?" placeholders take str2 and the DepartmentId query value, in that order.
            // When the second parameter is NULL, ifnull returns the row's own DepartmentId, so the
            // condition matches every row that has a department; a value D keeps only department
            // D. Only staff whose state is '在职' are included.
            DataSet set = staff.GetReport(this.Request["TermId"].ToString(), "TeachingId=? and Eo_UserState='在职' and DepartmentId=ifnull(?,DepartmentId)", str2, this.Request["DepartmentId"]);
            this.grdGroup.DataSource = set.Tables[0];
            this.grdGroup.Rebind();
        }

        protected void grdGroup_ExcelMLExportRowCreated(object source, GridExportExcelMLRowCreatedArgs e)
        {
        }

        /// <summary>
        /// Adjusts the built-in ExcelML styles by id. The header gets bold gainsboro text on a
        /// solid wheat fill, normal rows get a solid white-smoke fill, and alternating rows get
        /// solid light gray; any other style is left unchanged.
        /// </summary>
        protected void grdGroup_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            foreach (StyleElement element in e.Styles)
            {
                if (element.Id == "headerStyle")
                {
                    element.FontStyle.Bold = true;
                    element.FontStyle.Color = Color.Gainsboro;
                    element.InteriorStyle.Color = Color.Wheat;
                    element.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
                else if (element.Id == "itemStyle")
                {
                    element.InteriorStyle.Color = Color.WhiteSmoke;
                    element.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
                else if (element.Id == "alternatingItemStyle")
                {
                    element.InteriorStyle.Color = Color.LightGray;
                    element.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
            }
            // Adds a bold italic style on a solid gray fill, named MyCustomStyle, to the exported
            // workbook's style set.
            StyleElement item = new StyleElement("MyCustomStyle");
            item.FontStyle.Bold = true;
            item.FontStyle.Italic = true;
            item.InteriorStyle.Color = Color.Gray;
            item.InteriorStyle.Pattern = InteriorPatternType.Solid;
            e.Styles.Add(item);
        }

        /// <summary>
        /// Uses the same login and permission gate as the other pages. Response.End and
        /// Response.Redirect both end the request, so the binding below runs only for permitted
        /// users.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (this.Session["Eo_UserLog"] == null)
                {
                    this.Response.Write("<script>alert('请先登录！')</script>");
                    this.Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    this.Response.End();
                }
                else
                {
                    PublicClass class2 = new PublicClass();
                    if (!class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_reportGroup"))
                    {
                        this.Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        this.btnExport.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_reportGroup_btnExport");
                        this.btnReturn.Visible = class2.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_reportGroup_btnReturn");
                    }
                }
            }
            // Columns are built only once, but DataLoad runs on every request, so postbacks,
            // including the export click, always find the grid bound.
            if (!base.IsPostBack) this.BoundColumn();
            this.DataLoad();
        }
        protected RadScriptManager RadScriptManager1;
        protected Button btnExport;
        protected Button btnReturn;
        protected RadGrid grdGroup;
    }
}
