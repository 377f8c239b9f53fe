/*
 * Shows a per-staff report for one term, narrowed by an optional department and teaching group,
 * and exports it to Excel. On every request, Page_Load checks login and permission and sets button
 * visibility. It adds the grid columns only on first load but reloads the data on every request,
 * postbacks included, so the grid has rows for export and grid events. btnExport_Click sets the
 * ExcelML export options. grdGroup_ExcelMLExportStylesCreated then restyles the workbook's header
 * and row styles and adds a custom style.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Common;
using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP.EnrolStudents;
using Telerik.Web.UI;
using System.IO;
using Telerik.Web.UI.GridExcelBuilder;
using System.Drawing;

namespace SRMP.reports
{
    public class reportQuery : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected Button btnExport;
        protected Button btnReturn;
        protected RadGrid grdGroup;
       
        protected void Page_Load(object sender, EventArgs e)
        {

            //每次请求（含回发）都判断登录与权限
            {
                // Without a login, the user is alerted and sent to the login page, and
                // Response.End stops the request.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
			        Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }

                PublicClass Pub = new PublicClass();
                if (!Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportQuery"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                btnExport.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportQuery_btnExport");
                btnReturn.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportQuery_btnReturn");
            }
            // The columns are built once, but DataLoad runs on every request because a hand-set
            // data source isn't kept between postbacks.
            if (!IsPostBack) BoundColumn();
            DataLoad();

        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            // Goes to the Select_Query page in the sibling CX folder.
            Response.Redirect("..\\CX\\Select_Query.aspx");
        }


        private void DataLoad()
        {
            ZendaVio.SRMP_BLL.BLL.Eo_SetStaff setstaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
            // TermId is required: if it is missing, ToString throws, and DataLoad has no catch of
            // its own. ifnull(?,Col) turns a filter off when its value is null, because the column
            // is then compared with itself, though rows where that column is null still fail.
            // DepartmentId and TeachingId follow the filter text in the same order as the two ?
            // markers.
            DataSet Data = setstaff.GetReport(Request["TermId"].ToString(), " Eo_UserState='在职' and DepartmentId=ifnull(?,DepartmentId) and TeachingId=ifnull(?,TeachingId)", Request["DepartmentId"], Request["TeachingId"]);


            // The grid redraws from the first returned table.
            grdGroup.DataSource = Data.Tables[0];
            grdGroup.Rebind();

        }

        private void BoundColumn()
        {
            try
            {


                // Seven columns in display order: staff number, name, department, teaching group,
                // then three count columns whose data fields are the report's own column names.
                GridBoundColumn col = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col);
                col.UniqueName = "TeachersNo";
                col.DataField = "TeachersNo";
                col.HeaderText = "教工号";


                GridBoundColumn col0 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col0);
                col0.UniqueName = "Eo_UserName";
                col0.DataField = "Eo_UserName";
                col0.HeaderText = "教工姓名";

                GridBoundColumn col1 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col1);
                col1.UniqueName = "DepartmentName";
                col1.DataField = "DepartmentName";
                col1.HeaderText = "所属部门";

                GridBoundColumn col2 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col2);
                col2.UniqueName = "TeachingName";
                col2.DataField = "TeachingName";
                col2.HeaderText = "所属教研室";


               

               

                GridBoundColumn col3 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col3);
                col3.UniqueName = "听公开课次数";
                col3.DataField = "听公开课次数";
                col3.HeaderText = "听公开课次数";

                GridBoundColumn col4 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col4);
                col4.UniqueName = "听非公开课次数";
                col4.DataField = "听非公开课次数";
                col4.HeaderText = "听非公开课次数";


                GridBoundColumn col5 = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(col5);
                col5.UniqueName = "开课次数";
                col5.DataField = "开课次数";
                col5.HeaderText = "开课次数(公开课)";

               

                // Eo_UserId is the row key, so it must be a column of the report data even though
                // no grid column shows it.
                this.grdGroup.MasterTableView.DataKeyNames = new string[] {"Eo_UserId"};
            }
            catch (Exception Ex)
            {
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        { 
             

            // The ExcelML format is what lets grdGroup_ExcelMLExportStylesCreated restyle the
            // output, and ExportOnlyData limits the file to the data cells.
            grdGroup.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            grdGroup.ExportSettings.ExportOnlyData = true;//只导出数据
            grdGroup.ExportSettings.FileName = "全校公开课报表";
            grdGroup.MasterTableView.ExportToExcel();
        }

        protected void grdGroup_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            // Only the three listed style ids are changed; any other style keeps its defaults.
            foreach (StyleElement style in e.Styles)
            {
                if (style.Id == "headerStyle")
                {
                    style.FontStyle.Bold = true;
                    style.FontStyle.Color = Color.Gainsboro;
                    style.InteriorStyle.Color = Color.Wheat;
                    style.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
                else if (style.Id == "itemStyle")
                {
                    style.InteriorStyle.Color = Color.WhiteSmoke;
                    style.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
                else if (style.Id == "alternatingItemStyle")
                {
                    style.InteriorStyle.Color = Color.LightGray;
                    style.InteriorStyle.Pattern = InteriorPatternType.Solid;
                }
            }

            // Adds a named style to the export's style set; a cell takes it only where something
            // assigns this id.
            StyleElement mergedOrderIdStyle = new StyleElement("MyCustomStyle");
            mergedOrderIdStyle.FontStyle.Bold = true;
            mergedOrderIdStyle.FontStyle.Italic = true;
            mergedOrderIdStyle.InteriorStyle.Color = Color.Gray;
            mergedOrderIdStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
            e.Styles.Add(mergedOrderIdStyle);
        }

        protected void grdGroup_ExcelMLExportRowCreated(object source, GridExportExcelMLRowCreatedArgs e)
        {
        }
    }
}
