/*
 * Builds a Telerik RadGrid of student enrolment records at runtime, fills it from a filter taken
 * from the request's query string, and exports every column to an Excel file on request. Page_Load
 * runs on every request, postbacks included, with no IsPostBack check. It wires the detail
 * button's client script, rebuilds all columns with boundcolumn, then loads data with datashow.
 * The export handler unhides columns by position, so it depends on the exact order in which
 * boundcolumn adds them. Failures in Page_Load and boundcolumn are appended to a shared log file
 * before the user is redirected to an error page.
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

using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_11 : System.Web.UI.Page
    {
        /// <summary>
        /// One business-layer object per page instance, used only by datashow to run the student
        /// query. ASP.NET creates a new page object for each request, so nothing held here carries
        /// over between requests.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student student = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Returning false after openSelectBDetailWin stops the browser's default submit,
                // so clicking the detail button opens the client window without posting the page
                // back.
                btnTab1Detail.Attributes["onclick"] = "openSelectBDetailWin(); return false;";
                // Columns must exist before datashow binds data. Because this runs on every
                // request, the columns are rebuilt on the export postback too, and
                // btnTabExport_Click relies on them having the same positions there.
                boundcolumn();
                datashow();
            }
            catch (Exception ex)
            {

                // The ".." makes the path resolve one folder above this page's folder. The
                // StreamWriter below opens it in append mode with UTF-16 (Encoding.Unicode), so
                // entries from all requests accumulate in one file.
                string Path = Server.MapPath("..\\UserError.txt");

                using System.IO.StreamWriter writer = new System.IO.StreamWriter(Path, true, System.Text.Encoding.Unicode);
                // sw and writer are the same stream under two names, and both write calls go to
                // the same entry.
                System.IO.StreamWriter sw = writer;
                // The entry holds the message, then the full exception text (which repeats the
                // message and adds the stack trace), the Eo_UserLog session value and the time.
                // Convert.ToString turns a missing session value into an empty string, not a null
                // error.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) +
                            "--------" + System.DateTime.Now);
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                // Closing before Redirect makes sure the entry is flushed to disk before the
                // request is ended by the redirect.
                writer.Close();
                // The error page receives the exception message in its ErrorId query value,
                // followed by a fixed note asking the user to contact the administrator.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }
        //动态加载grid的列
        private void boundcolumn()
        {
            try
            {
                // Clears the grid's column list before the adds below, which all go through
                // MasterTableView.Columns.
                grdDataShow.Columns.Clear();
                Telerik.Web.UI.GridBoundColumn boundColumn;
                // Every column follows the same steps: create it, add it to the master table, then
                // set UniqueName, DataField and HeaderText, and for some columns set Visible to
                // false. Counting from this first column as index 0, the order of additions gives
                // indexes 0 to 40. btnTabExport_Click addresses columns by these indexes.
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_StudentId";
                boundColumn.DataField = "St_StudentId";
                boundColumn.HeaderText = "管理号";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Exam";
                boundColumn.DataField = "St_Exam";
                boundColumn.HeaderText = "准考证号";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Name";
                boundColumn.DataField = "St_Name";
                boundColumn.HeaderText = "学生姓名";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Sex";
                boundColumn.DataField = "St_Sex";
                boundColumn.HeaderText = "性别";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Brith1";
                boundColumn.DataField = "St_Brith1";
                boundColumn.HeaderText = "出生日期";
                // Index 4, the first hidden column. Hidden columns stay off the page but are
                // turned back on for export.
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SchoolLog";
                boundColumn.DataField = "St_SchoolLog";
                boundColumn.HeaderText = "毕业学校名";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_School_Remarks";
                boundColumn.DataField = "St_School_Remarks";
                boundColumn.HeaderText = "毕业学校备注";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Phone";
                boundColumn.DataField = "St_Phone";
                boundColumn.HeaderText = "联系电话";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_IdentityCard";
                boundColumn.DataField = "St_IdentityCard";
                boundColumn.HeaderText = "学生身份证号";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityClassName";
                boundColumn.DataField = "St_SpecialityClassName";
                // Indexes 9 and 10 hold the first pair of speciality fields. Indexes 11 and 12
                // (speclass, spe) hold the second pair, under data field names that lack the St_
                // prefix.
                boundColumn.HeaderText = "专业大类一";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityName";
                boundColumn.DataField = "St_SpecialityName";
                boundColumn.HeaderText = "专业小类一";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "speclass";
                boundColumn.DataField = "speclass";
                boundColumn.HeaderText = "专业大类二";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "spe";
                boundColumn.DataField = "spe";
                boundColumn.HeaderText = "专业小类二";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_AreaName";
                boundColumn.DataField = "St_AreaName";
                boundColumn.HeaderText = "所属区域";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Time1";
                boundColumn.DataField = "St_Time1";
                boundColumn.HeaderText = "录入时间";
                // Index 14, hidden. Index 15 (St_Live) stays visible, which is why the export list
                // jumps from 14 to 16.
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Live";
                boundColumn.DataField = "St_Live";
                boundColumn.HeaderText = "是否住宿";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GoverFace";
                boundColumn.DataField = "St_GoverFace";
                boundColumn.HeaderText = "政治面貌";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Long";
                boundColumn.DataField = "St_Long";
                boundColumn.HeaderText = "学生特长";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Address";
                boundColumn.DataField = "St_Address";
                boundColumn.HeaderText = "家庭地址";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Code";
                boundColumn.DataField = "St_Code";
                boundColumn.HeaderText = "邮政编码";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentAppellation";
                boundColumn.DataField = "St_ParentAppellation";
                // Indexes 20 to 27 are the two sets of parent details, all hidden on the page.
                boundColumn.HeaderText = "家长称谓一";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentName";
                boundColumn.DataField = "St_ParentName";
                boundColumn.HeaderText = "家长姓名一";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentWork";
                boundColumn.DataField = "St_ParentWork";
                boundColumn.HeaderText = "家长工作单位一";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentPhone";
                boundColumn.DataField = "St_ParentPhone";
                boundColumn.HeaderText = "家长联系电话一";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentsAppellation";
                boundColumn.DataField = "St_ParentsAppellation";
                boundColumn.HeaderText = "家长称谓二";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentsName";
                boundColumn.DataField = "St_ParentsName";
                boundColumn.HeaderText = "家长姓名二";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentsWork";
                boundColumn.DataField = "St_ParentsWork";
                boundColumn.HeaderText = "家长工作单位二";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_ParentsPhone";
                boundColumn.DataField = "St_ParentsPhone";
                boundColumn.HeaderText = "家长联系电话二";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeAll";
                boundColumn.DataField = "St_GradeAll";
                // Index 28, the total score, is visible. The export list skips 28 and reveals the
                // hidden subject scores at 29 to 36.
                boundColumn.HeaderText = "总分";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeChinese";
                boundColumn.DataField = "St_GradeChinese";
                boundColumn.HeaderText = "语文";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeMath";
                boundColumn.DataField = "St_GradeMath";
                boundColumn.HeaderText = "数学";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeEnglish";
                boundColumn.DataField = "St_GradeEnglish";
                boundColumn.HeaderText = "英语";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradePhysics";
                boundColumn.DataField = "St_GradePhysics";
                boundColumn.HeaderText = "物理";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeChymist";
                boundColumn.DataField = "St_GradeChymist";
                boundColumn.HeaderText = "化学";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradePolity";
                boundColumn.DataField = "St_GradePolity";
                boundColumn.HeaderText = "政治";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeHistroy";
                boundColumn.DataField = "St_GradeHistroy";
                boundColumn.HeaderText = "历史";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_GradeOther";
                boundColumn.DataField = "St_GradeOther";
                boundColumn.HeaderText = "加分";
                boundColumn.Visible = false;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Charge_All";
                boundColumn.DataField = "St_Charge_All";
                // Indexes 37 to 40 are the fee columns. They are visible and are never touched by
                // the export handler.
                boundColumn.HeaderText = "应收费用";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_derate";
                boundColumn.DataField = "St_derate";
                boundColumn.HeaderText = "费用减免";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Actual";
                boundColumn.DataField = "St_Actual";
                boundColumn.HeaderText = "已收费用";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_Charge_State";
                boundColumn.DataField = "St_Charge_State";
                boundColumn.HeaderText = "是否缴清";
            }
            catch (Exception ex)
            {

                // Same logging and redirect as in Page_Load. An error while building columns is
                // recorded here before datashow would have run.
                string Path = Server.MapPath("..\\UserError.txt");

                using System.IO.StreamWriter writer = new System.IO.StreamWriter(Path, true, System.Text.Encoding.Unicode);
                System.IO.StreamWriter sw = writer;
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) +
                            "--------" + System.DateTime.Now);
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// 动态加载grid数据
        /// </summary>
        public void datashow()
        {
            // queryString1 must be present in the request, or the ToString call throws. The text
            // is HTML-encoded for display in the label, and that same encoded text later becomes
            // the export file name.
            lalname.Text = Server.HtmlEncode(Request["queryString1"].ToString());
            List<object> values = new List<object>();
            // ReportFilter reads the whole query string, returns the condition text and adds its
            // accompanying values to the list. Those values go to GetstuList as an array together
            // with the condition.
            string condition = ZendaVio.SRMP.EnrolStudents.BLL.Es_Student.ReportFilter(Request.QueryString, values);
            DataSet ds = student.GetstuList(condition, values.ToArray());
            // The query must return at least one table. With zero rows the grid is not bound on
            // this request and keeps whatever it had.
            if (ds.Tables[0].Rows.Count == 0)
            {
                // Response.Write places this script ahead of the page markup, so the alert appears
                // before the page itself renders.
                Response.Write("<script>window.alert('没有可以查询的数据')</script>");
                // Scripts registered with the same type and key are only added once per request.
                // This call and the one in btnTab1Export0_Click share "mykey", so at most one
                // CancelEdit call is emitted per page.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            else
            {
                // Setting DataSource and then calling Rebind binds the grid right away to this
                // table.
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }
        }

        /// <summary>
        /// Does no server-side work of its own. It only queues the client function CancelEdit to
        /// run when the browser loads the response; Page_Load has already rebuilt and reloaded the
        /// grid on this postback.
        /// </summary>
        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }


        /// <summary>
        /// 刷新Ajax
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            // Any argument other than "Rebind" is ignored. Page_Load has already run datashow on
            // this request, so "Rebind" queries and binds a second time.
            if (e.Argument == "Rebind")
            {
                datashow();
            }
        }



        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTabExport_Click(object sender, EventArgs e)
        {      
            // The indexes listed here are exactly those boundcolumn marks hidden: 4, 6–8, 14,
            // 16–27 and 29–36. After this, all 41 columns are visible. For example, index 4 is the
            // birth-date column and index 28 (total score) is skipped because it is already
            // visible. Reordering or inserting columns in boundcolumn shifts these positions and
            // exposes the wrong ones.
            grdDataShow.MasterTableView.Columns[4].Visible = true;
            grdDataShow.MasterTableView.Columns[6].Visible = true;
            grdDataShow.MasterTableView.Columns[7].Visible = true;
            grdDataShow.MasterTableView.Columns[8].Visible = true;
            grdDataShow.MasterTableView.Columns[14].Visible = true;
            grdDataShow.MasterTableView.Columns[16].Visible = true;
            grdDataShow.MasterTableView.Columns[17].Visible = true;
            grdDataShow.MasterTableView.Columns[18].Visible = true;
            grdDataShow.MasterTableView.Columns[19].Visible = true;
            grdDataShow.MasterTableView.Columns[20].Visible = true;
            grdDataShow.MasterTableView.Columns[21].Visible = true;
            grdDataShow.MasterTableView.Columns[22].Visible = true;
            grdDataShow.MasterTableView.Columns[23].Visible = true;
            grdDataShow.MasterTableView.Columns[24].Visible = true;
            grdDataShow.MasterTableView.Columns[25].Visible = true;
            grdDataShow.MasterTableView.Columns[26].Visible = true;
            grdDataShow.MasterTableView.Columns[27].Visible = true;
            grdDataShow.MasterTableView.Columns[29].Visible = true;
            grdDataShow.MasterTableView.Columns[30].Visible = true;
            grdDataShow.MasterTableView.Columns[31].Visible = true;
            grdDataShow.MasterTableView.Columns[32].Visible = true;
            grdDataShow.MasterTableView.Columns[33].Visible = true;
            grdDataShow.MasterTableView.Columns[34].Visible = true;
            grdDataShow.MasterTableView.Columns[35].Visible = true;
            grdDataShow.MasterTableView.Columns[36].Visible = true;
            // ExcelML is the format whose styles grdDataShow_ExcelMLExportStylesCreated adjusts
            // during the export.
            this.grdDataShow.ExportSettings.Excel.Format = Telerik.Web.UI.GridExcelExportFormat.ExcelML;

            // Exports cell values only, without the grid's controls and formatting.
            this.grdDataShow.ExportSettings.ExportOnlyData = true;
            // Because the label text was HTML-encoded in datashow, characters such as & reach the
            // file name in encoded form.
            this.grdDataShow.ExportSettings.FileName = this.lalname.Text;
            // Sends the export to the browser as the response, instead of rendering the page.
            this.grdDataShow.MasterTableView.ExportToExcel();

        }

        /// <summary>
        /// excel样式
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdDataShow_ExcelMLExportStylesCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e)
        {
            // Restyles only the three built-in styles with these Ids. Styles with any other Id are
            // left unchanged, and alternating WhiteSmoke and LightGray backgrounds give the
            // exported rows a banded look.
            foreach (Telerik.Web.UI.GridExcelBuilder.StyleElement style in e.Styles)
            {
                if (style.Id == "headerStyle")
                {
                    // The header gets bold Gainsboro text on a solid Wheat background. Solid is
                    // set alongside each colour so the colour shows as a fill.
                    style.FontStyle.Bold = true;
                    style.FontStyle.Color = System.Drawing.Color.Gainsboro;
                    style.InteriorStyle.Color = System.Drawing.Color.Wheat;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                else if (style.Id == "itemStyle")
                {
                    style.InteriorStyle.Color = System.Drawing.Color.WhiteSmoke;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
                else if (style.Id == "alternatingItemStyle")
                {
                    style.InteriorStyle.Color = System.Drawing.Color.LightGray;
                    style.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
                }
            }

            //create a custom export style and add it to the document
            Telerik.Web.UI.GridExcelBuilder.StyleElement style1 = new Telerik.Web.UI.GridExcelBuilder.StyleElement("MyCustomStyle");
            // The new style is bold and italic on a solid gray fill. Once added to e.Styles it
            // becomes part of the exported document's styles under the Id MyCustomStyle.
            style1.FontStyle.Bold = true;
            style1.FontStyle.Italic = true;
            style1.InteriorStyle.Color = System.Drawing.Color.Gray;
            style1.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
            e.Styles.Add(style1);
        }
    }
}
