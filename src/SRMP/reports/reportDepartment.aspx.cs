/*
 * Shows a department report in a Telerik RadGrid. It covers in-service staff of the session's
 * DepartmentId for the TermId term, optionally limited to one TeachingId, with per-teacher counts
 * of classes attended and open classes given. Page_Load checks login and permission, adds the
 * columns once, and reloads the data on every request. As a result, the export handler, which runs
 * after Page_Load, exports a freshly bound grid. ExcelML export styles are adjusted in the
 * styles-created event.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.Office.Interop.Excel;





using System.Web;
using System.Web.UI.HtmlControls;
using System.Drawing;
using Telerik.Web.UI;
using Telerik.Web.UI.GridExcelBuilder;
using ZendaVio.SRMP_BLL.BLL;



namespace SRMP.reports
{
    public partial class reportDepartment : System.Web.UI.Page
    {

        /// <summary>
        /// Every request rechecks login and the page permission, then sets the export and return
        /// buttons' visibility from their own keys.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                else
                {
                    PublicClass publicClass = new PublicClass();
                    //判断用户有无当前权限
                    if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartment"))
                    {
                        Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                        btnExport.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartment_btnExport");
                        btnReturn.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartment_btnReturn");
                    }
                }
            }
            // Columns are added only on the first request, but DataLoad runs on every request,
            // postbacks included, so the grid is rebound before any button handler runs.
            if (!IsPostBack) BoundColumn();
            DataLoad();
        }

        /// <summary>
        /// Sends the browser to the department selection page in the CX folder.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("..\\CX\\Select_Department.aspx");
        }

        private void DataLoad()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff eoSetStaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                // The session DepartmentId and the TermId query value are required: if either is
                // missing, ToString throws and the catch block logs and redirects.
                string departmentId = Session["DepartmentId"].ToString();
                // The values stay out of the condition text as ? markers, with departmentId and
                // the TeachingId query value passed after it. When the value bound to the second
                // marker is null, ifnull yields the row's own TeachingId, so that test matches
                // every row whose TeachingId isn't null.
                DataSet ds = eoSetStaff.GetReport(Request["TermId"].ToString(), "DepartmentId=? and Eo_UserState='在职' and TeachingId=ifnull(?,TeachingId)", departmentId, Request["TeachingId"]);
                grdGroup.DataSource = ds.Tables[0];
                grdGroup.Rebind();

            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");
                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);
                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                // Logged to UserError.txt with user and time, then redirected with the message in
                // ErrorId.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //动态列
        private void BoundColumn()
        {
            try
            {
                // As with all columns here, each is added to the collection before its properties
                // are set.
                GridBoundColumn gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "TeachersNo";
                gb.DataField = "TeachersNo";
                gb.HeaderText = "教工号";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Eo_UserName";
                gb.DataField = "Eo_UserName";
                gb.HeaderText = "教工姓名";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "DepartmentName";
                gb.DataField = "DepartmentName";
                gb.HeaderText = "所属部门";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "TeachingName";
                gb.DataField = "TeachingName";
                gb.HeaderText = "所属教研室";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                // UniqueName and DataField equal the report's column names, so these three count
                // columns bind only if GetReport returns columns with exactly these names.
                gb.UniqueName = "听公开课次数";
                gb.DataField = "听公开课次数";
                gb.HeaderText = "听公开课次数";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "听非公开课次数";
                gb.DataField = "听非公开课次数";
                gb.HeaderText = "听非公开课次数";

                gb = new GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "开课次数";
                gb.DataField = "开课次数";
                gb.HeaderText = "开课次数(公开课)";
                // The data key is Eo_UserId, a field not shown in any column.
                grdGroup.MasterTableView.DataKeyNames = new String[] { "Eo_UserId" };
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                // Same logging and redirect as in DataLoad.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Exports data only, as ExcelML, under the file name 部门报表; the grid already holds current
        /// rows because DataLoad ran in Page_Load.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            grdGroup.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            grdGroup.ExportSettings.ExportOnlyData = true;
            grdGroup.ExportSettings.FileName = "部门报表";
            grdGroup.MasterTableView.ExportToExcel();
        }
        //导出Excel样式设置
        protected void grdGroup_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            // Only the three built-in style ids are changed. The header gets bold Gainsboro text
            // on solid Wheat, and items and alternating items get solid WhiteSmoke and LightGray,
            // so exported rows alternate shades.
            foreach (StyleElement style in e.Styles)
            {
                //导出表头字样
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
            // A further style with id MyCustomStyle, bold italic on solid gray, is added to the
            // export's style collection.
            StyleElement myCustomStyle = new StyleElement("MyCustomStyle");
            myCustomStyle.FontStyle.Bold = true;
            myCustomStyle.FontStyle.Italic = true;
            myCustomStyle.InteriorStyle.Color = Color.Gray;
            myCustomStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
            e.Styles.Add(myCustomStyle);
        }
        protected void grdGroup_ExcelMLExportRowCreated(object source, GridExportExcelMLRowCreatedArgs e)
        {

        }

    }
}
