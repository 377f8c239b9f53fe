/*
 * Lists fee records of students, filtered by year, class, exam number and name taken from the
 * request, in a Telerik grid whose seven columns are built in code, and exports that grid to
 * Excel. Page_Load calls boundcolumn and then datashow on every request, postbacks included. The
 * grid is therefore rebuilt and rebound before any button handler runs, which is what gives the
 * export its rows. datashow also sets the label whose text becomes the export file name.
 * Exceptions are appended to UserError.txt and end in a redirect to the error page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Telerik.Web.UI;
using Telerik.Web.UI.GridExcelBuilder;
using System.Drawing;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_9 : System.Web.UI.Page
    {
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge charge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student student = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // There is no IsPostBack check: the columns and the data are rebuilt on each
                // request, and datashow calls boundcolumn once more itself.
                boundcolumn();
                datashow();
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 动态绑定GRID列
        /// </summary>
        private void boundcolumn()
        {
            try
            {
                // Clearing first keeps the second call in the same request from adding the seven
                // columns again.
                this.grdDataShow.Columns.Clear();
                GridBoundColumn col;
                //第1列
                col = new GridBoundColumn();
                // Each column is added to the collection before its properties are set. Telerik
                // asks for this order when columns are created in Page_Load, so that their
                // settings are kept in ViewState.
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_Exam";
                // DataField must match a column name in the table returned by GetargeList, or
                // binding that column fails.
                col.DataField = "St_Exam";
                col.HeaderText = "准考证号";

                //第2列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_Name";
                col.DataField = "St_Name";
                col.HeaderText = "学生姓名";

                //第3列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_ClassName";
                col.DataField = "St_ClassName";
                col.HeaderText = "所在班级";

                //第4列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_ChargeNames";
                col.DataField = "St_ChargeNames";
                col.HeaderText = "缴费名称";

                //第5列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_Charge";
                col.DataField = "St_Charge";
                col.HeaderText = "缴费金额";
                // Sum totals St_Charge over the bound rows for the footer, and FooterText gives
                // that footer its caption.
                col.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
                col.FooterText = "总金额：";


                //第6列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_ChargeTime1";
                col.DataField = "St_ChargeTime1";
                col.HeaderText = "缴费时间";

                //第7列
                col = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "St_ChargeNum";
                col.DataField = "St_ChargeNum";
                col.HeaderText = "缴费发票号";
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }




        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            // This only registers the client-side CancelEdit call; no export happens here.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        public void datashow()
        {
            try
            {
                // HtmlEncode keeps the request text from being read as markup in the label, and
                // the same text later names the export file. A missing queryString1 throws here
                // and ends in the catch.
                lalname.Text = Server.HtmlEncode(Request["queryString1"].ToString());
                boundcolumn();
                List<object> values = new List<object>();
                // Each clause with a ? placeholder is passed next to its request value, and Filter
                // fills values while building condition. The list and the condition then go
                // together to GetargeList, so their order must match. The name clause wraps its
                // value in % signs to match any name that contains it.
                string condition = ZendaVio.SRMP_BLL.Tool.DbHelperSQL.Filter(values, "St_StudentYear=?", Request["St_StudentYear"], "St_Student_Class=?", Request["St_Student_Class"],
                    "St_Exam=?", Request["St_Exam"], "St_Name like concat('%', ?, '%')", Request["St_Name"]);
                // St_State='是' is always prepended, so only rows in that state are listed,
                // whatever the other filters hold.
                DataSet ds = charge.GetargeList("St_State='是' and " + condition, values.ToArray());

                // With no rows, the user gets an alert and CancelEdit is registered for the
                // client. The method then returns before any data source is assigned.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>window.alert('没有可以查询的数据')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;  
                }

                // Rebind makes the grid bind at once to the table just assigned.
                this.grdDataShow.DataSource = ds.Tables[0];
                this.grdDataShow.Rebind();
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnTabExport_Click(object sender, EventArgs e)
        {
            // ExcelML format is what raises the ExcelMLExportStylesCreated event below. The export
            // draws on the rows Page_Load bound during this same postback.
            grdDataShow.ExportSettings.Excel.Format = Telerik.Web.UI.GridExcelExportFormat.ExcelML;
            grdDataShow.ExportSettings.ExportOnlyData=true;
            grdDataShow.ExportSettings.FileName = lalname.Text;
            grdDataShow.MasterTableView.ExportToExcel();



        }
        protected void grdDataShow_ExcelMLExportStylesCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e)
        {
            // Styles are matched by Id. The built-in header, item and alternating-item styles each
            // get a solid fill, and the header style also gets bold text.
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

            // A further style with the Id MyCustomStyle, bold italic on a solid gray fill, is
            // added to the collection written into the file.
            StyleElement newCustomStyle = new StyleElement("MyCustomStyle");
            newCustomStyle.FontStyle.Bold = true;
            newCustomStyle.FontStyle.Italic = true;
            newCustomStyle.InteriorStyle.Color = Color.Gray;
            newCustomStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
            e.Styles.Add(newCustomStyle);
        }
    }
}
