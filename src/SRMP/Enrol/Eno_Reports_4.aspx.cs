/*
 * Shows a per-speciality enrolment report in a Telerik RadGrid and lets the user export it to
 * Excel. On every request Page_Load calls datashow. datashow labels the report from queryString2,
 * builds the grid's five bound columns in boundcolumn, and turns the query string into a filter
 * condition plus parameter values. It runs a count query first, so an empty result ends with an
 * alert before the list is bound. The export button writes the bound grid as ExcelML, and
 * grdDataShow_ExcelMLExportStylesCreated restyles its header and row styles.
 */
using ZendaVio.SRMP.EnrolStudents.BLL;
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Telerik.Web.UI;
using Telerik.Web.UI.GridExcelBuilder;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_4 : System.Web.UI.Page
    {
        #region 声明变量
        /// <summary>
        /// There is one instance per page object, and ASP.NET creates a new page object for each
        /// request, so the count and list queries share it only within one request.
        /// </summary>
        Es_Speciality spe = new Es_Speciality();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load has no postback check and runs before click handlers, so the grid is
            // rebuilt and rebound on every request, including the export postback.
            try
            {
                datashow();
            }
            catch (Exception ex)
            {
                // The log is appended in Unicode to UserError.txt in the page's parent folder. It
                // holds the message, the full exception text, the Eo_UserLog session value and the
                // time, followed by a separator line.
                string fileadd = Server.MapPath("..\\UserError.txt");
                using StreamWriter writer = new StreamWriter(fileadd, true, Encoding.Unicode);
                writer.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                // The exception message goes to the error page in ErrorId, joined by a comma to
                // the contact-the-administrator text.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + "," + "请与管理员联系！");
            }
        }

        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            // This uses the same type and key "mykey" as datashow, so if both register in one
            // request, only the first CancelEdit() call is emitted.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        private void boundcolumn()
        {
            try
            {
                // Clearing first stops columns from piling up, because boundcolumn runs on every
                // request.
                grdDataShow.Columns.Clear();
                GridBoundColumn boundColumn;
                boundColumn = new GridBoundColumn();
                // Each column joins the collection before its properties are set, the order
                // Telerik asks for with columns built in code, so their settings are kept in view
                // state.
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityClassName";
                boundColumn.DataField = "St_SpecialityClassName";
                boundColumn.HeaderText = "专业大类";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityName";
                boundColumn.DataField = "St_SpecialityName";
                boundColumn.HeaderText = "所选专业";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "报名人数";
                boundColumn.DataField = "报名人数";
                boundColumn.HeaderText = "报名人数";
                // The footer shows the footer text followed by the column total; for example, rows
                // of 12 and 30 give 42.
                boundColumn.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
                boundColumn.FooterText = "总人数：";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "平均成绩";
                boundColumn.DataField = "平均成绩";
                boundColumn.HeaderText = "平均成绩";

                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "百分比";
                boundColumn.DataField = "百分比";
                boundColumn.HeaderText = "占总人数百分比";
            }
            catch (Exception ex)
            {
                string fileadd = Server.MapPath("..\\UserError.txt");
                using StreamWriter writer = new StreamWriter(fileadd, true, Encoding.Unicode);
                writer.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + "," + "请与管理员联系！");
            }
        }

        public void datashow()
        {
            try
            {
                // Because of the HTML encoding, the label, and with it the export file name, holds
                // encoded text: "A&B" becomes "A&amp;B".
                lalname.Text = Server.HtmlEncode(Request["queryString2"].ToString());
                boundcolumn();
                List<object> values = new List<object>();
                // ReportFilter receives the query string and the values list; that list's contents
                // are then sent with the returned condition to both queries.
                string condition = ZendaVio.SRMP.EnrolStudents.BLL.Es_Student.ReportFilter(Request.QueryString, values);
                DataSet dsc = spe.speling(condition, values.ToArray());
                // Only the first row of the first table is read. A zero in column1 shows an alert,
                // asks the client to run CancelEdit(), and returns with the grid unbound.
                if (int.Parse(dsc.Tables[0].Rows[0]["column1"].ToString()) == 0)
                {
                    Response.Write("<script>window.alert('没有可以查询的数据')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }


                // The condition is passed twice, so the values are doubled in the same order: [a,
                // b] becomes [a, b, a, b].
                DataSet ds = spe.GetspeList(condition, condition, values.Concat(values).ToArray());
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception ex)
            {
                string fileadd = Server.MapPath("..\\UserError.txt");
                using StreamWriter writer = new StreamWriter(fileadd, true, Encoding.Unicode);
                writer.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + "," + "请与管理员联系！");
            }
        }

        protected void btnTabExport_Click(object sender, EventArgs e)
        {
            // The ExcelML format is what raises the ExcelMLExportStylesCreated event handled
            // below.
            grdDataShow.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            grdDataShow.ExportSettings.ExportOnlyData = true;
            grdDataShow.ExportSettings.FileName = lalname.Text;
            grdDataShow.MasterTableView.ExportToExcel();
        }

        protected void grdDataShow_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            foreach (StyleElement style in e.Styles)
            {
                // Styles are matched by their built-in Id, and any other style is left as Telerik
                // made it.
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

            //添加自定义的Excel导出样式
            StyleElement MyCustomStyle = new StyleElement("MyCustomStyle");
            MyCustomStyle.FontStyle.Bold = true;
            MyCustomStyle.FontStyle.Italic = true;
            MyCustomStyle.InteriorStyle.Color = Color.Gray;
            MyCustomStyle.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
            // The style is added after the loop, because adding it inside would change e.Styles
            // while it is being enumerated.
            e.Styles.Add(MyCustomStyle);

        }
    }
}
