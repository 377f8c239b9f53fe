/*
 * Lists payment details for the students of the classes given as a comma-separated banjihao query
 * value, with an Excel export. Page_Load wires the detail button to a client-side window and calls
 * datashow. datashow checks the class list, rebuilds eight columns through boundcolumn, and binds
 * rows from GetclassList using one parameter per class. The grid's selection, sort, paging, update
 * and grouping events each call datashow again. The export writes the grid as ExcelML under a
 * fixed name, with recoloured header and row styles.
 */
using System;
using System.Data;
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
    public partial class Eno_Reports_8 : System.Web.UI.Page
    {
        //实例化类文件
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge charge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
      
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // Returning false from the click handler keeps the button from posting back, so it
                // only runs openShowDetailWin in the browser.
                btnTab1Detail.Attributes["onclick"] = "openShowDetailWin(); return false;";
                // Binds on every request, so the grid event handlers below bind a second time
                // after their own event.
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
            // Closes the window through the client CancelEdit script, with no work on the server.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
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

                // Cleared first because this runs on every call to datashow, including those from
                // grid events; otherwise the columns would pile up.
                grdDataShow.Columns.Clear();



                // Eight columns in this order: exam number, name, class, amount due, reduction,
                // amount received, amount owed and the paid-in-full flag.
                GridBoundColumn bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Exam";
                bl.DataField = "St_Exam";
                bl.HeaderText = "准考证号";
                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Name";
                bl.DataField = "St_Name";
                bl.HeaderText = "学生姓名";



                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_ClassName";
                bl.DataField = "St_ClassName";
                bl.HeaderText = "所在班级";


                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Charge_All";
                bl.DataField = "St_Charge_All";
                bl.HeaderText = "应收费用";

				bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_derate";
                bl.DataField = "St_derate";
                bl.HeaderText = "费用减免";
                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_AllMoney";
                bl.DataField = "St_AllMoney";
                bl.HeaderText = "实收费用";


                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Money";
                bl.DataField = "St_Money";
                bl.HeaderText = "欠费金额";
              
                bl = new GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(bl);
                bl.UniqueName = "St_Charge_State";
                bl.DataField = "St_Charge_State";
                bl.HeaderText = "是否缴清";
           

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
            try
            {
                // An empty banjihao alerts and closes the window. A missing banjihao makes
                // ToString throw, and the catch below turns that into a redirect to the error
                // page.
                if (Request["banjihao"].ToString() == "")
                {
                    Response.Write("<script>window.alert('请选择班级')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                // Columns are built before the data source is set, so the bound rows find their
                // fields.
                boundcolumn();

                string[] banjihao = Request["banjihao"].ToString().Split(',');
                // Split keeps empty pieces, and each piece gets its own ? placeholder. For
                // example, "3,5,9" gives St_Student_Class in (?,?,?) with the values "3", "5" and
                // "9". Only rows with St_State '是' are listed.
                DataSet set = charge.GetclassList("St_State='是' and St_Student_Class in (" + string.Join(",", Array.ConvertAll(banjihao, id => "?")) + ")", banjihao);
                this.grdDataShow.DataSource = set.Tables[0];
                this.grdDataShow.Rebind();


            }
            catch (Exception ex)
            {
                // Same logging and redirect as in Page_Load.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
        #region 前页面
        /// <summary>
        /// Each grid event rebinds through datashow, so the grid shows fresh rows after selection,
        /// sorting, paging, updates or grouping.
        /// </summary>
        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            datashow();
        }
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            datashow();
        }
        #endregion
        #region 跳转页
        //跳转页
        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            datashow();
        }
        #endregion
        #region 更新
        //更新
        protected void grdDataShow_ItemUpdated(object source, GridUpdatedEventArgs e)
        {
            datashow();
        }
        #endregion
        #region 分组
        protected void grdDataShow_OnGroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            datashow();
        }
        #endregion
        #region excle表1
        //excle表
        protected void btnTabExport_Click(object sender, EventArgs e)
        {
            this.grdDataShow.ExportSettings.Excel.Format = GridExcelExportFormat.ExcelML;
            this.grdDataShow.ExportSettings.ExportOnlyData = true;
            // The file name is fixed, unlike Eno_Reports_3, which takes the name from its label.
            this.grdDataShow.ExportSettings.FileName = "班级缴费信息";
            this.grdDataShow.MasterTableView.ExportToExcel();
        }

        protected void grdDataShow_ExcelMLExportStylesCreated(object source, GridExportExcelMLStyleCreatedArgs e)
        {
            {
                // Only the header, item and alternating item styles are recoloured, and any other
                // style passes through unchanged.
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
                // Added after the loop, because adding to e.Styles while enumerating it would
                // throw.
                StyleElement myStyle = new StyleElement("MyCustomStyle");
                myStyle.FontStyle.Bold = true;
                myStyle.FontStyle.Italic = true;
                myStyle.InteriorStyle.Color = Color.Gray;
                myStyle.InteriorStyle.Pattern = InteriorPatternType.Solid;
                e.Styles.Add(myStyle);
            }
        }

        #endregion
    }
}
