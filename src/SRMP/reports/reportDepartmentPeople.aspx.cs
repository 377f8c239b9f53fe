/*
 * Shows the staff list whose filter Select_DepartmentPeople stored in
 * Session["DepartmentPeopleQuery"], and exports it to Excel in ExcelML format. Page_Load checks
 * login and permissions, adds the four columns only on first load, and calls dataLoad on every
 * request, postbacks included, so the grid has data when the export button runs. The ExcelML style
 * handler recolors the header, item and alternating-row styles and adds one extra named style. The
 * return button goes back to the query page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;
using System.Drawing;
using Telerik.Web.UI.GridExcelBuilder;
using ZendaVio.SRMP_BLL.BLL;


namespace SRMP.reports
{
    public partial class reportDepartmentPeople : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on every request, including the export postback.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass pcAssist = new PublicClass();
                //1权限控制
                if (pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartmentPeople") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }

                // Button visibility is recomputed from the session's popedom string on each
                // request.
                btnExport.Visible = pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartmentPeople_btnExport");
                btnReturn.Visible = pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportDepartmentPeople_btnReturn");

                //2绑定属性列
                if (!IsPostBack) boundColumn();
                //3绑定方法
                dataLoad();
            }
        }


        /// <summary>
        /// 绑定列和每列的状态
        /// </summary>
        private void boundColumn()
        {
            try
            {
                // These columns and fields must match the ones on Select_DepartmentPeople, because
                // both pages bind the DataSet returned by GetDepartmentPeople.
                Telerik.Web.UI.GridBoundColumn gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserLog";
                gridCol1.UniqueName = "Eo_UserLog";
                gridCol1.HeaderText = "教工号";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserName";
                gridCol1.UniqueName = "Eo_UserName";
                gridCol1.HeaderText = "教工姓名";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserWeave";
                gridCol1.UniqueName = "Eo_UserWeave";
                gridCol1.HeaderText = "教工编制";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserState";
                gridCol1.UniqueName = "Eo_UserState";
                gridCol1.HeaderText = "教工状态";
            }
            catch (Exception eMM)
            {
                string strFilePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
                sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                    + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 数据绑定
        /// </summary>
        private void dataLoad()
        {
            try
            {
                // If this page is opened without the query page having set the key, ToString on
                // null throws and the catch block redirects to the error page.
                string strWhere = Session["DepartmentPeopleQuery"].ToString();

                Os_User TeachersBll = new Os_User();
                // The stored text is used as the whole filter, so the rows match what the query
                // page used when export was pressed.
                DataSet teacherDs = TeachersBll.GetDepartmentPeople(strWhere);
                grdDataShow.DataSource = teacherDs;
                grdDataShow.Rebind();
            }
            catch (Exception eMM)
            {
                string strFilePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
                sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                    + ",请与管理员联系！");
            }
        }


        //返回
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Loads the query page fresh, so its filter fields start empty.
            Response.Redirect("..\\CX\\Select_DepartmentPeople.aspx");
        }


        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // ExcelML output; ExportOnlyData leaves controls out of the file, and FileName sets
            // the name of the downloaded file.
            grdDataShow.ExportSettings.Excel.Format = Telerik.Web.UI.GridExcelExportFormat.ExcelML;
            grdDataShow.ExportSettings.ExportOnlyData = true;
            grdDataShow.ExportSettings.FileName = "部门人员";

            // Exports the master table with the data bound by dataLoad earlier in this same
            // request.
            grdDataShow.MasterTableView.ExportToExcel();
        }


        /// <summary>
        /// Leaves each exported row unchanged.
        /// </summary>
        protected void grdGroup_ExcelMLExportRowCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLRowCreatedArgs e)
        {

        }

        /// <summary>
        /// Finds the grid's built-in export styles by Id and changes only those three; any other
        /// style passes through unchanged.
        /// </summary>
        protected void grdGroup_ExcelMLExportStylesCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e)
        {
            // Format header style
            foreach (Telerik.Web.UI.GridExcelBuilder.StyleElement style in e.Styles)
            {
                if (style.Id == "headerStyle")
                {
                    // Bold header text on a solid wheat fill.
                    style.FontStyle.Bold = true;
                    style.FontStyle.Color = System.Drawing.Color.Gainsboro;
                    style.InteriorStyle.Color = System.Drawing.Color.Wheat;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                // Format item style
                else if (style.Id == "itemStyle")
                {
                    // Plain rows use a solid white-smoke fill, and alternating rows use light
                    // gray, so the rows are striped.
                    style.InteriorStyle.Color = System.Drawing.Color.WhiteSmoke;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                // Format alternating item style
                else if (style.Id == "alternatingItemStyle")
                {
                    style.InteriorStyle.Color = System.Drawing.Color.LightGray;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
            }
            // Create a new style element
            Telerik.Web.UI.GridExcelBuilder.StyleElement myStyle = new Telerik.Web.UI.GridExcelBuilder.StyleElement("MyCustomStyle");
            // Bold italic text on a solid gray fill.
            myStyle.FontStyle.Bold = true;
            myStyle.FontStyle.Italic = true;
            myStyle.InteriorStyle.Color = System.Drawing.Color.Gray;
            myStyle.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;

            // Adds the style to the workbook's style list under the id MyCustomStyle.
            e.Styles.Add(myStyle);
        }

    }
}
