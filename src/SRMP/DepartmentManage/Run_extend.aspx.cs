/*
 * Serves a page that lists bonus distribution records in a Telerik grid, filtered by year, month,
 * bonus type, card type and staffing status, and lets users audit, cancel an audit, delete or
 * export a selected record. Every request first checks the login session and the menu permission,
 * then sets each button's visibility from its own permission key. On first load the grid columns
 * and dropdowns are built before sqlcl runs, because sqlcl reads the dropdown selections. Every
 * later event ends by calling sqlcl again to rebuild the filter and rebind the grid. Audit, cancel
 * and export share the id field, which holds the key of the first selected grid row for the
 * current request only.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.DAL;
using ZendaVio.SRMP_BLL.Model;
using Telerik.Web.UI;
using System.Text;
using System.Text.RegularExpressions;//加入正则表达式对象所在命名空间
//---------------以下using为导出Excel需要加入---------------------
using System.Reflection;
using System.Data.OleDb;
using System.IO;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
//---------------以上using为导出Excel需要加入---------------------
namespace SRMP.DepartmentManage
{
    public partial class Run_extend : System.Web.UI.Page
    {
        /// <summary>
        /// Key of the selected record. The audit, cancel and export handlers fill it from the
        /// grid's PrizeExtendId data key and set it back to null after use. As a field of the page
        /// instance, it does not carry over to the next request.
        /// </summary>
        private object id = null;
        /// <summary>
        /// WHERE fragment built by sqlcl. It is reset at the start of each call, so filters from an
        /// earlier call never carry over.
        /// </summary>
        private string queryString = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            // Without a login session, the browser is told to show an alert and move the parent
            // window to the login page. Response.End then stops the rest of the request.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            PublicClass pc = new PublicClass();
            // PublicMuster is asked whether the session's Eo_UserPopedom value grants the given
            // key. Failing the menu key sends the user to the error page before any button or data
            // work.
            if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend"))//判断菜单权限 
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            //按钮权限判断 开始
            this.BtnSearch.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_BtnSearch");
            // Visibility is recomputed on every request, postbacks included, so a change in the
            // session's permission value shows on the next round trip.
            this.lnkTabFiles.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_lnkTabFiles");
            this.btnNewExtend.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_btnNewExtend");
            this.btnExtendUpdate.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_btnExtendUpdate");
            this.btnSpecial.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_btnSpecial");
            this.btnDetail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_btnDetail");
            this.BtnAudit.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_BtnAudit");
            this.BtnCancelAudit.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_BtnCancelAudit");
            this.BtnExport.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_BtnExport");
            //按钮权限判断 结束

            try
            {
                // One-time setup on the first request. On postbacks the controls keep their state,
                // and each event handler rebinds the grid itself.
                if (!IsPostBack)
                {
                    // Defaults the year filter to the current year before sqlcl reads it. The
                    // value must match one of DropYear's items.
                    this.DropYear.SelectedValue = System.DateTime.Now.Year.ToString();
                    // Columns come first, then dropdowns, then data. sqlcl reads DropPrizeType and
                    // DropCardType, which DropBind fills with '全部' as the default, so on first
                    // load those two filters are off.
                    BoundColumn();
                    DropBind();
                    sqlcl();
                    // Each of these buttons calls a client-side function and returns false.
                    // Clicking it runs script in the browser and never posts back to the server.
                    btnNewExtend.Attributes["onclick"] = "openSelectCDetailWin(); return false;";
                    btnExtendUpdate.Attributes["onclick"] = "openSelectBReceiversWin();return false;";
                    btnDetail.Attributes["onclick"] = "openSelectAReceiversWin();return false;";
                    btnSpecial.Attributes["onclick"] = "openSelectDDetailWin();return false;";
                }
            }
            catch (Exception ex)
            {

                // Appends the message, stack trace, logged-in user and time to UserError.txt one
                // folder up, in UTF-16, followed by a dashed separator line. It then redirects
                // with the message in the ErrorId query value. The same block recurs in most
                // handlers below.
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 数据绑定
        /// </summary>
        public void sqlcl()
        {
            try
            {
                // Each filter left at '全部' adds nothing. Every chosen filter adds an " and Column
                // = 'value'" clause, with single quotes doubled so the value stays inside its SQL
                // string literal.
                this.queryString = "";
                if (DropPrizeType.SelectedValue != "全部")
                {
                    this.queryString = " and PrizeName = '" + DropPrizeType.SelectedValue.Replace("'", "''") + "'";
                }
                if (DropWeave.SelectedValue != "全部")
                {
                    this.queryString = this.queryString + " and Weave = '" + DropWeave.SelectedValue.Replace("'", "''") + "'";
                }
                if (DropCardType.SelectedValue != "全部")
                {
                    this.queryString = this.queryString + " and TypeName = '" + DropCardType.SelectedValue.Replace("'", "''") + "'" ;
                }

                // The year always filters. A chosen month matches ExtendMonth exactly, while '全部'
                // for month matches any ExtendMonth containing the year followed by 年. For year Y
                // and month M the exact form is 'Y年M月', so stored values must follow that pattern,
                // including whatever month text the month list uses.
                if (DropMonth.SelectedValue != "全部")
                {
                    this.queryString = this.queryString + " and ExtendMonth = '" + DropYear.SelectedValue.Replace("'", "''") + "年" + DropMonth.SelectedValue.Replace("'", "''") + "月'";
                }
                else
                {
                    queryString = this.queryString + " and ExtendMonth like '%" + DropYear.SelectedValue.Replace("'", "''") + "年%'";
                }
                

                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend ef = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                // The month step always appends a clause, so the string is never empty here. The
                // leading " and" is exactly four characters, so Substring(4) turns " and PrizeName
                // = 'A' and ..." into " PrizeName = 'A' and ...", a condition list starting with
                // its first column.
                if (this.queryString != "")
                {
                    queryString = queryString.Substring(4);//最头上的and剔除
                }
                // GetResult receives an empty first argument and the condition list as the second.
                // The first returned table becomes the grid's data source, and Rebind makes the
                // grid render it.
                System.Data.DataSet ds = ef.GetResult("", queryString);
                this.RgAllPrizeExtend.DataSource = ds.Tables[0];
                this.RgAllPrizeExtend.Rebind();
            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //GridBoundColumn及GridButtonColumn样式绑定
        private void BoundColumn()
        {
            try
            {
                // Clearing first keeps repeated calls from stacking duplicate columns. Each column
                // is added to the collection before its properties are set, the order Telerik asks
                // for with columns created in code, so the settings are tracked in view state.
                this.RgAllPrizeExtend.MasterTableView.Columns.Clear();

                GridBoundColumn boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "PrizeName";
                boundfield.DataField = "PrizeName";
                boundfield.HeaderText = "奖金类别";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "TypeName";
                boundfield.DataField = "TypeName";
                boundfield.HeaderText = "卡类别";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "AllMoney";
                boundfield.DataField = "AllMoney";
                boundfield.HeaderText = "金额";
                // Sums AllMoney over the bound rows and shows the total in the footer after the
                // '总金额：' text.
                boundfield.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
                boundfield.FooterText = "总金额：";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "ExtendMonth";
                boundfield.DataField = "ExtendMonth";
                boundfield.HeaderText = "应发月份";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "AccountTime";
                boundfield.DataField = "AccountTime";
                boundfield.HeaderText = "实到日期";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "Weave";
                boundfield.DataField = "Weave";
                boundfield.HeaderText = "是否在编";

                boundfield = new GridBoundColumn();
                this.RgAllPrizeExtend.MasterTableView.Columns.Add(boundfield);
                boundfield.UniqueName = "AuditingState";
                boundfield.DataField = "AuditingState";
                boundfield.HeaderText = "是否审核";

                GridButtonColumn ButtonField = new GridButtonColumn();
                // Inserting at the current column count places the delete button after the seven
                // data columns. Its Delete command name raises the grid's DeleteCommand after a
                // RadWindow confirmation.
                this.RgAllPrizeExtend.MasterTableView.Columns.AddAt(this.RgAllPrizeExtend.Columns.Count, ButtonField);
                ButtonField.ButtonType = Telerik.Web.UI.GridButtonColumnType.ImageButton;
                ButtonField.CommandName = "Delete";
                ButtonField.HeaderText = "删除";
                ButtonField.ConfirmDialogType = Telerik.Web.UI.GridConfirmDialogType.RadWindow;
                ButtonField.ConfirmText = "您是否真的要进行删除？";
                ButtonField.ConfirmTitle = "删除系部";
                ButtonField.UniqueName = "Delete";
                // PrizeExtendId is the data key that the audit, cancel, export and delete handlers
                // read back through DataKeyValues by item index. The data source must therefore
                // contain that column.
                this.RgAllPrizeExtend.MasterTableView.DataKeyNames = new string[] { "PrizeExtendId" };

            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //绑定下拉框
        private void DropBind()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Pe_CardType cardTypeBLL = new ZendaVio.SRMP_BLL.BLL.Pe_CardType();
                DataSet DS = cardTypeBLL.GetList("");
                // The '全部' item is added first, so it is the default selection and matches the
                // string sqlcl treats as no filter. Text and value are both TypeName because sqlcl
                // filters on the name, not an id.
                this.DropCardType.Items.Clear();
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                item.Value = "全部";
                item.Text = "全部";
                DropCardType.Items.Add(item);
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    item = new System.Web.UI.WebControls.ListItem();
                    item.Text = DS.Tables[0].Rows[i]["TypeName"].ToString();
                    item.Value = DS.Tables[0].Rows[i]["TypeName"].ToString();
                    DropCardType.Items.Add(item);
                }


                // Same pattern for bonus types, keyed by PrizeName so it lines up with the
                // PrizeName filter in sqlcl.
                ZendaVio.SRMP_BLL.BLL.Pe_PrizeType p = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeType();
                DataSet CS = p.GetList("");
                DropPrizeType.Items.Clear();
                item = new System.Web.UI.WebControls.ListItem();
                item.Value = "全部";
                item.Text = "全部";
                DropPrizeType.Items.Add(item);
                for (int i = 0; i < CS.Tables[0].Rows.Count; i++)
                {
                    item = new System.Web.UI.WebControls.ListItem();
                    item.Text = CS.Tables[0].Rows[i]["PrizeName"].ToString();
                    item.Value = CS.Tables[0].Rows[i]["PrizeName"].ToString();
                    DropPrizeType.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }



        //ajax绑定
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            try
            {
                // Only the 'Rebind' argument reloads the grid; any other argument is ignored.
                if (e.Argument == "Rebind")
                {
                    sqlcl();
                }
            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //审核------参加本次补发的各部门须全部审核通过
        protected void BtnAudit_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, it alerts and rebinds so the grid still shows data after
                // the postback.
                if (RgAllPrizeExtend.SelectedIndexes.Count == 0)
                {
                    Response.Write("<script>window.alert('请选择要审核的记录！')</script>");
                    sqlcl();
                    return;
                }
                // Only the first selected row is audited, even if several are selected. Its key
                // comes from the data keys set in BoundColumn.
                id = this.RgAllPrizeExtend.SelectedItems[0].OwnerTableView.DataKeyValues[this.RgAllPrizeExtend.SelectedItems[0].ItemIndex]["PrizeExtendId"];
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend DepartmentCheck = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                DataSet DepartmentCheckds = DepartmentCheck.GetList("PrizeExtendId='" + Convert.ToString(id).Replace("'", "''") + "'");
                // Every department row for this distribution must already be audited. One row with
                // AuditingState '否' stops the whole audit. With no department rows the loop does
                // nothing and the audit goes ahead.
                for (int i = 0; i < DepartmentCheckds.Tables[0].Rows.Count; i++)
                {
                    if (DepartmentCheckds.Tables[0].Rows[i]["AuditingState"].ToString() == "否")
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('还有部门没有审核，请通知该部门审核！');", true);
                        sqlcl();
                        return;
                    }
                }
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend Extend = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend Ex = new ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend allPrizeExtendModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                // The model below copies each column from the first row of this result, so a
                // missing record throws and ends in the catch block.
                DataSet ds = Extend.GetList("PrizeExtendId='" + Convert.ToString(id).Replace("'", "''") + "'");
                if (id == null)
                {
                    Response.Write("<script>alert('请选择要审核的记录！')</script>");
                    sqlcl();
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend Detail = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                DataSet Detailds = Detail.GetDetail("PrizeExtendId='" + Convert.ToString(id).Replace("'", "''") + "'");

                // Every column is copied from the stored row into the model passed to Update. Only
                // AuditingState, set to '是', and AccountTime, set to today as yyyy-MM-dd, change.
                // Decimal.Parse throws on an empty or non-numeric AllMoney.
                allPrizeExtendModel.PrizeExtendId = id.ToString();
                allPrizeExtendModel.AllMoney = Decimal.Parse(ds.Tables[0].Rows[0]["AllMoney"].ToString());
                allPrizeExtendModel.CardTypeId = ds.Tables[0].Rows[0]["CardTypeId"].ToString();
                allPrizeExtendModel.ExtendMonth = ds.Tables[0].Rows[0]["ExtendMonth"].ToString();
                allPrizeExtendModel.PrizeTypeId = ds.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                allPrizeExtendModel.Remarks = ds.Tables[0].Rows[0]["Remarks"].ToString();
                allPrizeExtendModel.Weave = ds.Tables[0].Rows[0]["Weave"].ToString();
                allPrizeExtendModel.DepartmentCheck = ds.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                allPrizeExtendModel.AuditingState = "是";
                allPrizeExtendModel.AccountTime = DateTime.Now.ToString("yyyy-MM-dd");

                Extend.Update(allPrizeExtendModel);

                // Clearing id and rebinding shows the new audit state in the grid.
                id = null;
                sqlcl();

            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //单击页面处理
        protected void RgDeparentment_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            // The grid's data source is assigned in code on each call to sqlcl. Paging, sorting
            // and grouping therefore each rebuild it through sqlcl before the grid renders.
            sqlcl();
        }
        //查看
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            sqlcl();
        }

        /// <summary>
        /// 导出EXCEL按钮
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            // This handler has no catch block, so its errors are not written to UserError.txt.
            if (RgAllPrizeExtend.SelectedIndexes.Count == 0)
            {
                Response.Write("<script>window.alert('请选择要导出的记录！')</script>");
                sqlcl();
                return;
            }
            // As with audit, only the first selected row is exported.
            id = this.RgAllPrizeExtend.SelectedItems[0].OwnerTableView.DataKeyValues[this.RgAllPrizeExtend.SelectedItems[0].ItemIndex]["PrizeExtendId"];

            if (id == null)
            {
                Response.Write("<script>alert('请选择要导出的记录！')</script>");
                return;
            }
            ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend p = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
            DataSet CS = p.GetList("PrizeExtendId='" + id.ToString().Replace("'", "''") + "'");
            // Only audited records ('是') can be exported. The state is read from the first
            // returned row, so a missing record throws.
            if (CS.Tables[0].Rows[0]["AuditingState"].ToString() != "是")
            {
                Response.Write("<script>alert('本次发放为通过审核,请联系财务室！')</script>");
                return;
            }
            // Starts Excel through COM interop on the server and adds an empty workbook. Values
            // set through xlApp.Cells land on the active sheet of that workbook.
            Excel.ApplicationClass xlApp = new Excel.ApplicationClass();
            object missing = System.Reflection.Missing.Value;

            Excel.WorkbookClass wk = (Excel.WorkbookClass)xlApp.Workbooks.Add(missing);

            DataSet ds = p.ExportResult(id.ToString());
            // Row 1 holds seven fixed headers. The data loop writes however many columns
            // ExportResult returns, so any column beyond the seventh gets no header.
            xlApp.Cells[1, 1] = "教工号";
            xlApp.Cells[1, 2] = "教工姓名";
            xlApp.Cells[1, 3] = "教工卡号";
            xlApp.Cells[1, 4] = "金额";
            xlApp.Cells[1, 5] = "所在部门";
            xlApp.Cells[1, 6] = "在职状态";
            xlApp.Cells[1, 7] = "在编状态";
            // Excel cells are 1-based and row 1 is the header, so DataTable row i-1 goes to sheet
            // row i+1. For example, the first data row (i=1) reads table row 0 and fills sheet row
            // 2. The leading apostrophe makes Excel store each value as text.
            for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
            {
                for (int j = 1; j <= ds.Tables[0].Columns.Count; j++)
                {
                    xlApp.Cells[i + 1, j] = "'" + ds.Tables[0].Rows[i - 1][j - 1];
                }
            }
            id = null;

            string fileExt = ".xls";
            // Names the file from the current time to the second, plus the unpadded millisecond
            // count. For example, 5 ms gives a name ending in '5.xls'.
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + fileExt;
            String OldFileName = Server.MapPath("../File/" + fileName);

            // Marking the workbook saved lets Close run without a save prompt, after SaveCopyAs
            // has written the copy under ../File.
            wk.Saved = true;
            xlApp.ActiveWorkbook.SaveCopyAs(OldFileName);
            wk.Close(missing, missing, missing);
            xlApp.Quit();
            // Streams the saved file as a download, with its URL-encoded name and its length read
            // from disk. Response.End finishes the request so no page markup follows the file.
            Response.ClearHeaders();
            Response.Buffer = false;

            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", new FileInfo(OldFileName).Length.ToString());
            Response.WriteFile(Server.MapPath("../File/" + fileName));
            Response.Flush();
            Response.Close();
            Response.End();
        }

        //排序
        protected void RgAllPrizeExtend_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            sqlcl();
        }
        //单击页面处理
        protected void RgAllPrizeExtend_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            sqlcl();
        }

        //取消审核
        protected void BtnCancelAudit_Click(object sender, EventArgs e)
        {
            try
            {
                // Same empty-selection handling as in audit.
                if (RgAllPrizeExtend.SelectedIndexes.Count == 0)
                {
                    Response.Write("<script>window.alert('请选择要取消审核的记录！')</script>");
                    sqlcl();
                    return;
                }

                // Cancel works on the first selected row. Unlike audit, it does not check the
                // department rows.
                id = this.RgAllPrizeExtend.SelectedItems[0].OwnerTableView.DataKeyValues[this.RgAllPrizeExtend.SelectedItems[0].ItemIndex]["PrizeExtendId"];
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend Extend = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend Ex = new ZendaVio.SRMP_BLL.DAL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend allPrizeExtendModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                DataSet ds = Extend.GetList("PrizeExtendId='" + Convert.ToString(id).Replace("'", "''") + "'");
                if (id == null)
                {
                    Response.Write("<script>alert('请选择要审核的记录！')</script>");
                    return;
                }
                // Same copy of the stored row as in audit, except that AuditingState becomes '否'
                // and AccountTime keeps its stored value instead of taking today's date.
                allPrizeExtendModel.PrizeExtendId = id.ToString();
                allPrizeExtendModel.AllMoney = Decimal.Parse(ds.Tables[0].Rows[0]["AllMoney"].ToString());
                allPrizeExtendModel.CardTypeId = ds.Tables[0].Rows[0]["CardTypeId"].ToString();
                allPrizeExtendModel.ExtendMonth = ds.Tables[0].Rows[0]["ExtendMonth"].ToString();
                allPrizeExtendModel.PrizeTypeId = ds.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                allPrizeExtendModel.Remarks = ds.Tables[0].Rows[0]["Remarks"].ToString();
                allPrizeExtendModel.Weave = ds.Tables[0].Rows[0]["Weave"].ToString();
                allPrizeExtendModel.AuditingState = "否";
                allPrizeExtendModel.AccountTime = ds.Tables[0].Rows[0]["AccountTime"].ToString();
                allPrizeExtendModel.DepartmentCheck =ds.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                Extend.Update(allPrizeExtendModel);

                id = null;
                sqlcl();

            }
            catch (Exception ex)
            {
                string s = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(s, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Two grouping handlers with the same body; both only rebind.
        /// </summary>
        protected void RgAllPrizeExtend_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }
        protected void RgAllPrizeExtend_GroupsChanging1(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }
        protected void RgAllPrizeExtend_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // Key of the row whose delete button was clicked, read by that row's own item index.
            string prizeExtendId = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["PrizeExtendId"].ToString();
            ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend xbll = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
            // Deleting requires the same permission key as the adjust button, not a key of its
            // own.
            if (!new PublicClass().PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_extend_btnExtendUpdate"))
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            // An audited record ('是') cannot be deleted until its audit is cancelled. The check
            // reads the first returned row, so a missing record throws, and this handler has no
            // catch block.
            if (xbll.GetList("PrizeExtendId='" + prizeExtendId.Replace("'", "''") + "'").Tables[0].Rows[0]["AuditingState"].ToString() == "是")
            {
                Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                return;
            }
            xbll.Delete(prizeExtendId);
            sqlcl();
        }
    }
}
