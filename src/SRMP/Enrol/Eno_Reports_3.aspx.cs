/*
 * Shows a per-school report in a RadGrid filtered by query string values, with an Excel export.
 * Page_Load calls datashow on every request. datashow sets the title label, builds a condition and
 * parameter list through ReportFilter, and first asks for a count. A count of zero alerts and
 * closes the window; otherwise boundcolumn rebuilds the four columns and the grid is bound to the
 * school list. The export writes the grid as ExcelML named after the label, and the styles handler
 * recolours the header and row styles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;
using ZendaVio.SRMP.EnrolStudents.BLL;
using ZendaVio.SRMP.EnrolStudents.Model;
using Telerik.Web.UI;
using Telerik.Web.UI.GridExcelBuilder;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_3 : System.Web.UI.Page
    {
        /// <summary>
        /// Business object used for both the count query and the school list.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool shool = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool();//生源学校绑定
        decimal summoney = 0;
        protected void Page_Load(object sender, EventArgs e)
        {


            try
            {
                // Runs on postbacks too, so the columns and data are rebuilt before any button
                // handler, including the export, runs.
                datashow();


            }
            catch (Exception ex)
            {

                // A failure is appended to UserError.txt with the message, the full exception, the
                // session login and the time, and the user is then redirected to the error page.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }


        }

        #region 关闭当前页面
        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            try
            {
             

                // Closes the window by registering the client CancelEdit script.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {

                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region 列名
      
        /// <summary>
        /// 列名
        /// </summary>
        private void boundcolumn()
        {
            try
            {


                // Columns are cleared first because this runs on every request; otherwise each
                // postback would add another set of four.
                grdDataShow1.Columns.Clear();
                GridBoundColumn bl = new GridBoundColumn();
                // Each column is added to the grid before its properties are set, the order
                // RadGrid expects for columns built in code.
                this.grdDataShow1.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Schoolname";
                bl.DataField = "St_Schoolname";
                bl.HeaderText = "学校名称";
                //学校人数
                bl = new GridBoundColumn();
                this.grdDataShow1.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "学校人数";
                bl.DataField = "学校人数";
                bl.HeaderText = "学校人数";
                // Sums the count column into the footer, after the text 总人数：.
                bl.Aggregate = GridAggregateFunction.Sum;
                bl.FooterText = "总人数：";


                bl = new GridBoundColumn();
                this.grdDataShow1.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "平均成绩";
                bl.DataField = "平均成绩";
                bl.HeaderText = "平均成绩";


                bl = new GridBoundColumn();
                this.grdDataShow1.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "百分比";
                bl.DataField = "百分比";
                bl.HeaderText = "占总人数百分比";
            }
            catch (Exception ex)
            {
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion


        #region 数据源
        /// <summary>
        /// 数据源
        /// </summary>

        public void datashow()
        {
            // Request["queryString2"] must be present: a missing value throws and Page_Load's
            // catch redirects. The HTML-encoded text titles the page and also becomes the export
            // file name.
            lalname.Text = Server.HtmlEncode(Request["queryString2"].ToString());
            List<object> values = new List<object>();
            // ReportFilter returns the condition text and adds the matching parameter values to
            // values, in order.
            string condition = ZendaVio.SRMP.EnrolStudents.BLL.Es_Student.ReportFilter(Request.QueryString, values);
            DataSet set = shool.shoolling(condition, values.ToArray());
            // The count query returns one row whose column1 holds the number of matches, and zero
            // ends the report.
            if (int.Parse(set.Tables[0].Rows[0]["column1"].ToString()) == 0)
            {
            
                Response.Write("<script>window.alert('没有可以查询的数据')</script>");
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            else
            {


                // The condition is passed twice, so the parameter list is repeated to match. For
                // example, values a, b become a, b, a, b.
                DataSet set1 = shool.GetshoolList(condition, condition, values.Concat(values).ToArray());

                boundcolumn();
                this.grdDataShow1.DataSource = set1.Tables[0];
                this.grdDataShow1.Rebind();
            }

        }
        #endregion
        //excle表
        protected void btnTabExport_Click(object sender, EventArgs e)
        {
            // Exports data only in ExcelML format, under the label text as the file name.
            this.grdDataShow1.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            this.grdDataShow1.ExportSettings.ExportOnlyData = true;
            this.grdDataShow1.ExportSettings.FileName = lalname.Text;
            this.grdDataShow1.MasterTableView.ExportToExcel();
        }
        #region 相对于Excle表的格式设置
        protected void grdDataShow1_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            {
                // Only the three built-in style ids are changed, and any other style passes
                // through as it is.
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
                        style.InteriorStyle.Color = System.Drawing.Color.WhiteSmoke;
                        style.InteriorStyle.Pattern = InteriorPatternType.Solid;
                    }
                    else if (style.Id == "alternatingItemStyle")
                    {
                        style.InteriorStyle.Color = System.Drawing.Color.LightGray;
                        style.InteriorStyle.Pattern = InteriorPatternType.Solid;
                    }

                }

                // The custom style is added after the loop, because adding to e.Styles while
                // enumerating it would throw.
                StyleElement myStyle = new StyleElement("MyCustomStyle");
                myStyle.FontStyle.Bold = true;
                myStyle.FontStyle.Italic = true;
                myStyle.InteriorStyle.Color = Color.Gray;
                myStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
                e.Styles.Add(myStyle);
            }
        }


        #endregion 相对于Excle表的格式设置
    }
}
