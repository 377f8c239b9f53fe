/*
 * Shows a grid of amounts per staff member and month and lets the user export it to Excel. The
 * same login and page-permission gate as the other pages runs first and sets whether the export
 * and return buttons are visible. The five grid columns are created in code on the first request
 * only, while the data query runs on every request. The query is filtered by the ExtendYear,
 * ExtendMonth, TeacherId and TeacherName request values. Export works from the grid as bound by
 * that query, and the ExcelML styles handler recolours the header and item rows and adds one extra
 * style.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Data;
using System.Drawing;
using SRMP;
using System.IO;
namespace SRMP.reports
{
    public class reportPopExtend : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected Button btnExport;
        protected Button btnReturn;
        protected RadGrid RadDataShow;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass pclass = new PublicClass();
                //判定调入的菜单项功能是否有权限 
                if (!pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportPopExtend"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    #region 功能权限

                    btnExport.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportPopExtend_btnExport");
                    btnReturn.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_reportPopExtend_btnReturn");

                    #endregion
                }
                try
                {
                    // Columns are added only on the first request, but DataShow queries and
                    // rebinds on every request, postbacks included, so an export click works on
                    // freshly queried rows.
                    if (!IsPostBack) BoundColumn();
                    DataShow();
 

                }
                catch (Exception ex)
                {
                    string sFile = Server.MapPath("..\\UserError.txt");
                    using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                    oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                    oSw.Close();

                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
            }
        }
        private void BoundColumn()
        {
            GridBoundColumn StaffNo = new GridBoundColumn();
            // Each column is put into the Columns collection before its properties are set, the
            // order RadGrid expects for columns created in code so that their settings survive
            // postbacks.
            RadDataShow.MasterTableView.Columns.Add(StaffNo);
            // UniqueName and DataField match the column names in the table returned by
            // GetPopExtendResports; HeaderText is only the shown title.
            StaffNo.UniqueName = "TeacherId";
            StaffNo.DataField = "TeacherId";
            StaffNo.HeaderText = "教工号";

            GridBoundColumn EmployeeName = new GridBoundColumn();
            RadDataShow.MasterTableView.Columns.Add(EmployeeName);
            EmployeeName.UniqueName = "Eo_UserName";
            EmployeeName.DataField = "Eo_UserName";
            EmployeeName.HeaderText = "教工姓名";

            GridBoundColumn Department = new GridBoundColumn();
            RadDataShow.MasterTableView.Columns.Add(Department);
            Department.UniqueName = "StructureName";
            Department.DataField = "StructureName";
            Department.HeaderText = "所属部门";

            GridBoundColumn Money = new GridBoundColumn();
            RadDataShow.MasterTableView.Columns.Add(Money);
            Money.UniqueName = "Money";
            Money.DataField = "Money";
            Money.HeaderText = "金额";

            GridBoundColumn ExtendMonth = new GridBoundColumn();
            RadDataShow.MasterTableView.Columns.Add(ExtendMonth);
            ExtendMonth.UniqueName = "ExtendMonth";
            ExtendMonth.DataField = "ExtendMonth";
            ExtendMonth.HeaderText = "奖金月份";
        }
        private void DataShow()
        {
            ZendaVio.SRMP_BLL.BLL.Pe_PopPrize bllPop = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            // Filter gets the values list plus alternating clauses and request values; each clause
            // uses ? as its placeholder, with ExtendYear matched as a prefix of ExtendMonth and
            // TeacherId and TeacherName matched as substrings.
            string strQuery = ZendaVio.SRMP_BLL.Tool.DbHelperSQL.Filter(values, "ExtendMonth like concat(?, '%')", Request["ExtendYear"], "ExtendMonth=?", Request["ExtendMonth"],
                "TeacherId like concat('%', ?, '%')", Request["TeacherId"], "Eo_UserName like concat('%', ?, '%')", Request["TeacherName"]);
            // The query text and the collected values are passed together, so Filter has to fill
            // values before ToArray copies them.
            DataSet ds = bllPop.GetPopExtendResports(strQuery, values.ToArray());
            RadDataShow.DataSource = ds.Tables[0];
            // Rebind makes the grid pick up the new DataSource during this request.
            RadDataShow.Rebind();
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // ExcelML output with data only, so the export carries just the bound rows without the
            // page's controls.
            RadDataShow.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            RadDataShow.ExportSettings.ExportOnlyData = true;
            RadDataShow.ExportSettings.FileName = "人员月工资报表";
            RadDataShow.MasterTableView.ExportToExcel();
        }
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Leaves the report for the finance page through a relative path.
            Response.Redirect("..\\FinanceManage\\Run_ExtendLookPop.aspx");
        }
        protected void grdGroup_ExcelMLExportStylesCreated(object source, Telerik.Web.UI.GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e)
        {
            // Only the three named style ids are changed; any other style in the list is left as
            // RadGrid created it.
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

            // A new style named MyCustomStyle, bold italic on solid gray, is appended to the
            // styles written into the export.
            Telerik.Web.UI.GridExcelBuilder.StyleElement styleAlt = new Telerik.Web.UI.GridExcelBuilder.StyleElement("MyCustomStyle");
            styleAlt.FontStyle.Bold = true;
            styleAlt.FontStyle.Italic = true;
            styleAlt.InteriorStyle.Color = Color.Gray;
            styleAlt.InteriorStyle.Pattern = Telerik.Web.UI.GridExcelBuilder.InteriorPatternType.Solid;
            e.Styles.Add(styleAlt);
        }
    }
}
