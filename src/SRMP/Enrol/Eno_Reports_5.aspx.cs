/*
 * Shows a per-area enrolment summary. On every request it rebuilds four grid columns and turns the
 * query string into a filter condition plus parameter values. It then runs a count query and, if
 * the count is non-zero, binds the per-area rows to the grid. The label holding the report title
 * also names the Excel file the export button produces, and the ExcelML style handler recolours
 * the exported header and row styles. Errors are appended to a shared log file and end in a
 * redirect to the error page.
 */
using System;

namespace SRMP.Enrol
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;

    using Telerik.Web.UI;
    using Telerik.Charting.OfficeIntegration;
    using Telerik.Web.UI.GridExcelBuilder;
    using System.Drawing;
    using ZendaVio.SRMP.EnrolStudents.BLL;
    using ZendaVio.SRMP.EnrolStudents.Model;

    public class Eno_Reports_5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected System.Web.UI.WebControls.Label lalname;
        protected Telerik.Web.UI.RadGrid grdDataShow;
        protected System.Web.UI.WebControls.Button btnTabExport;
        protected System.Web.UI.WebControls.Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // There is no first-load check here, so every request, postbacks included,
                // rebuilds the columns and rebinds fresh data before any button's click handler
                // runs. That includes the export handler.
                BoundColumn();//添加标题
                datashow();
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }

        public void datashow()
        {
            try
            {
                // The title comes from the queryString2 value and is HTML-encoded before display.
                // A missing value makes ToString throw and sends the request to the catch below.
                // The encoded text is reused later as the export file name.
                lalname.Text = Server.HtmlEncode(Request["queryString2"].ToString());
                List<object> values = new List<object>();
                // ReportFilter reads the whole query string, returns the condition text and fills
                // values with the matching parameter values. The list is therefore complete before
                // either query receives it.
                string condition = ZendaVio.SRMP.EnrolStudents.BLL.Es_Student.ReportFilter(Request.QueryString, values);
                DataSet dsarea = bllArea.Arealing(condition, values.ToArray());
                // The count query must return a row whose column1 holds the number of matching
                // records. Zero shows an alert, closes through the client CancelEdit() function
                // and skips binding. An empty table or a non-numeric value throws and reaches the
                // catch.
                if (Int32.Parse(dsarea.Tables[0].Rows[0]["column1"].ToString()) == 0)
                {
                    // Written straight into the response during load, so this alert script comes
                    // ahead of the rendered page markup.
                    Response.Write("<script>window.alert('没有可以查询的数据')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                // The condition is passed twice, so the values are passed twice in the same order.
                // With values [a, b] the call receives [a, b, a, b], one set for each copy of the
                // condition.
                DataSet ds = bllArea.BaAreaList(condition, condition, values.Concat(values).ToArray());
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }

        public void BoundColumn()
        {
            try
            {
                // Clearing first keeps the rebuild on every request from adding a second set of
                // columns.
                grdDataShow.Columns.Clear();
                GridBoundColumn column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_AreaName";
                column.DataField = "St_AreaName";
                column.HeaderText = "区域名称";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                // Bound by name to the 报名人数 field of the area rows. Its footer shows the sum over
                // all bound rows after the 总人数： text.
                column.UniqueName = "报名人数";
                column.DataField = "报名人数";
                column.HeaderText = "报名人数";
                column.Aggregate = GridAggregateFunction.Sum;
                column.FooterText = "总人数：";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "平均成绩";
                column.DataField = "平均成绩";
                column.HeaderText = "平均成绩";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "百分比";
                column.DataField = "百分比";
                column.HeaderText = "百分比";
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Business-layer object for area queries, used for both the count call and the list call
        /// in datashow.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Area bllArea = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Area();

        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            // Closes through the client-side CancelEdit() function, the same call datashow makes
            // when nothing matches.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
        protected void btnTabExport_Click(object sender, EventArgs e)
        {
            // Exports the data Page_Load has just bound as an ExcelML workbook holding data only.
            // The file is named after the encoded report title in the label.
            grdDataShow.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            grdDataShow.ExportSettings.ExportOnlyData = true;
            grdDataShow.ExportSettings.FileName = lalname.Text;
            grdDataShow.MasterTableView.ExportToExcel();
        }
        protected void grdDataShow_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            // Runs while the ExcelML export is built. The header, item and alternating-item styles
            // get solid fills, and the header is also bold. Styles with any other id are left
            // unchanged.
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
            // A further bold italic style on a solid gray fill is added to the workbook's style
            // list under the id MyCustomStyle.
            StyleElement customStyle = new StyleElement("MyCustomStyle");
            customStyle.FontStyle.Bold = true;
            customStyle.FontStyle.Italic = true;
            customStyle.InteriorStyle.Color = Color.Gray;
            customStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
            e.Styles.Add(customStyle);
        }
    }
}
