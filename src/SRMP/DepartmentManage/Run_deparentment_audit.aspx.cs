/*
 * Lets a logged-in department user list, audit, un-audit, clear and export the department's prize
 * release records for a chosen year, month, prize type and Weave value. Page_Load checks the
 * session and per-button permission keys. On the first request it builds the grid columns, fills
 * the prize type list and runs the query, in that order. sqlcl is the one path that loads the
 * grid, so searches, paging, sorting, grouping, ajax rebinds and the action handlers all call it
 * again. The action handlers read the DepartmentExtendId key of the first selected grid row into
 * the id field, fetch that record, write a changed model back through the business layer and then
 * rebind. Each catch appends the exception to UserError.txt and redirects to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using ZendaVio.SRMP_BLL.DAL;
using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
using ZendaVio.SRMP_BLL;
using System.Reflection;

namespace SRMP.DepartmentManage
{
    public partial class Run_deparentment_audit : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the DepartmentExtendId of the grid row being acted on. A new page object serves
        /// each request, so the value does not carry across postbacks, and each handler sets it
        /// from the selection before using it.
        /// </summary>
        object id = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null Session["Eo_UserLog"] is treated as not logged in. The script sends
            // window.parent to the login page, so a page shown inside a frame moves the whole
            // parent. Response.End stops processing, so the permission checks below do not run.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                 PublicClass pc = new PublicClass();
                 // PublicMuster takes the user's permission string and a page key. A false result
                 // sends the user to the error page, and Response.Redirect ends the response
                 // there. Session["Eo_UserPopedom"] must be set whenever Eo_UserLog is, because
                 // ToString is called on it outside the try.
                 if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit"))
                     Response.Redirect("../PageError.aspx");
                 // Each button's visibility follows its own permission key, so a user can open the
                 // page and see only some actions. These checks run on every request, postbacks
                 // included.
                 BtnSearch.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_BtnSearch");
                 lnkTabFiles.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_lnkTabFiles");
                 btnDetail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_btnDetail");
                 BtnAudit.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_BtnAudit");
                 BtnCancelAudit.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_BtnCancelAudit");
                 btnClear.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_btnClear");
                 btnImport.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_btnImport");
                 BtnExport.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_audit_BtnExport");
                try
                {
                    // Column setup, list filling and the first query run only on the first
                    // request. Later requests rely on view state for the columns and list items,
                    // and call sqlcl for the data.
                    if (!IsPostBack)
                    {
                        // Defaults the year filter to the current year as text, for example
                        // "2024", which must match the value of a DropYear item.
                        DropYear.SelectedValue = DateTime.Now.Year.ToString();
                        // BoundColumn must run before sqlcl so the grid has its columns when data
                        // is bound. DropBind must also run before sqlcl so DropPrizeType holds the
                        // "全部" item. That item is first and therefore selected, which means no
                        // prize filter on the first query.
                        BoundColumn();
                        DropBind();
                        sqlcl();
                        // Both buttons open client windows. The trailing return false stops the
                        // browser from posting the form, so these clicks do not reach a server
                        // handler.
                        btnDetail.Attributes["onclick"] = "openSelectAReceiversWin();return false;";
                        btnImport.Attributes["onclick"] = "openSelectCDetailWin();return false;";

                    }
                }
                catch (Exception ex)
                {

                    // Appends the message, the full exception text, the logged-in user and the
                    // time to UserError.txt one folder up, in Unicode, followed by a separator
                    // line. The redirect then carries the exception message in the ErrorId query
                    // value, followed by a request to contact the administrator. Every catch below
                    // repeats this block.
                    string lsFile = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                    sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
            }
        }
        /// <summary>
        /// Builds an extra condition fragment from the four filters and loads this department's
        /// records into the grid. Each clause starts with " and ", and a month clause is added in
        /// both branches, so the fragment is never empty and always restricts the year. For
        /// example, prize "全部", Weave "是", year "2024" and month "全部" give " and Weave = '是' and
        /// ExtendMonth like '%2024年%'".
        /// </summary>
        public void sqlcl()
        {
            try
            {
                string where = "";

                if (DropPrizeType.SelectedValue != "全部")
                {
                    where = " and PrizeName = '" + DropPrizeType.SelectedValue.Replace("'", "''") + "'";

                }
                if(DropWeave.SelectedValue != "全部")
                {
                    where = where + " and Weave = '" + DropWeave.SelectedValue.Replace("'", "''") + "'";
                }
                // ExtendMonth is compared as text of the form year, 年, month, 月. With year 2024
                // and month 3 the exact match is '2024年3月', so month item values must match how
                // the months are stored. With month "全部", the LIKE matches any ExtendMonth
                // containing '2024年'.
                if (DropMonth.SelectedValue != "全部")
                {

                    where = where + " and ExtendMonth = '" + DropYear.SelectedValue.Replace("'", "''") + "年" + DropMonth.SelectedValue.Replace("'", "''") + "月'";

                }
                else
                {
                    where = where + " and ExtendMonth like '%" + DropYear.SelectedValue.Replace("'", "''") + "年%'";
                }

                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend extend = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                // The department condition comes from Session["DepartmentId"], so the grid shows
                // only the user's own department. If that session value is missing, ToString
                // throws and the catch logs it. GetResult takes this condition as its first
                // argument and the filter fragment as its second.
                DataSet dssql = extend.GetResult("DepartmentId='" + Session["DepartmentId"].ToString() + "'", where);
                // The table is assigned directly and Rebind called, rather than supplied through a
                // grid data event. That is why every paging, sort and grouping event must run
                // sqlcl again with the current filters.
                RgDeparentment.DataSource = dssql.Tables[0];
                RgDeparentment.Rebind();
                where = "";
            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Rebuilds the grid's seven columns from scratch. Each DataField has to match a column
        /// returned by GetResult. DepartmentExtendId is not among these columns; the handlers read
        /// it from the grid's data keys instead.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                this.RgDeparentment.MasterTableView.Columns.Clear();

                GridBoundColumn gridBoundColumn5 = new GridBoundColumn();  //奖金类别
                // Each column is added to the collection before its properties are set, so the
                // grid tracks those settings in view state. This method runs only on the first
                // request, so the columns survive postbacks that way.
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn5);
                gridBoundColumn5.UniqueName = "PrizeName";
                gridBoundColumn5.DataField = "PrizeName";
                gridBoundColumn5.HeaderText = "奖金类别";

                GridBoundColumn gridBoundColumn7 = new GridBoundColumn();  //卡名称
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn7);
                gridBoundColumn7.UniqueName = "TypeName";
                gridBoundColumn7.DataField = "TypeName";
                gridBoundColumn7.HeaderText = "卡类别";

                GridBoundColumn gridBoundColumn15 = new GridBoundColumn(); //金额
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn15);
                gridBoundColumn15.UniqueName = "AllMoney";
                gridBoundColumn15.DataField = "AllMoney";
                gridBoundColumn15.HeaderText = "金额";
                // Sums AllMoney over the bound rows and shows the total in the footer after the
                // FooterText label.
                gridBoundColumn15.Aggregate = GridAggregateFunction.Sum;
                gridBoundColumn15.FooterText = "总金额：";

                GridBoundColumn gridBoundColumn8 = new GridBoundColumn();   //应发月份
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn8);
                gridBoundColumn8.UniqueName = "ExtendMonth";
                gridBoundColumn8.DataField = "ExtendMonth";
                gridBoundColumn8.HeaderText = "应发月份";

                GridBoundColumn gridBoundColumn13 = new GridBoundColumn();   //实到日期
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn13);
                gridBoundColumn13.UniqueName = "AccountTime";
                gridBoundColumn13.DataField = "AccountTime";
                gridBoundColumn13.HeaderText = "实到日期";
                GridBoundColumn gridBoundColumn14 = new GridBoundColumn(); //是否在编
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn14);
                gridBoundColumn14.UniqueName = "Weave";
                gridBoundColumn14.DataField = "Weave";
                gridBoundColumn14.HeaderText = "是否在编";

                GridBoundColumn gridBoundColumn11 = new GridBoundColumn(); //是否审核
                this.RgDeparentment.MasterTableView.Columns.Add(gridBoundColumn11);
                gridBoundColumn11.UniqueName = "AuditingState";
                gridBoundColumn11.DataField = "AuditingState";
                gridBoundColumn11.HeaderText = "是否审核";

            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Rebuilds the prize type list. "全部" goes first, and sqlcl treats it as no prize filter.
        /// Then one item is added per row, with PrizeName as both text and value, because sqlcl
        /// filters on PrizeName itself. If GetList returns no rows, the list holds only "全部".
        /// </summary>
        private void DropBind()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Pe_PrizeType pptype = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeType();
                DataSet ds = pptype.GetList("");
                DropPrizeType.Items.Clear();
                ListItem dr = new ListItem();
                dr.Value = "全部";
                dr.Text = "全部";
                DropPrizeType.Items.Add(dr);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    dr = new ListItem();
                    dr.Text = ds.Tables[0].Rows[i]["PrizeName"].ToString();
                    dr.Value = ds.Tables[0].Rows[i]["PrizeName"].ToString();
                    DropPrizeType.Items.Add(dr);
                }

            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Paging, and likewise the sorting and grouping handlers below, change only the grid's
        /// view. Each reruns sqlcl so the grid is rebound with the current filters.
        /// </summary>
        protected void RgDeparentment_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlcl();
        }
        /// <summary>
        /// Marks the first selected record as audited. It reads the stored row by
        /// DepartmentExtendId and copies its fields into a new model so Update keeps them. It then
        /// sets AuditingState to "是" and AuditingTime to today as yyyy-MM-dd, for example
        /// 2024-03-07. If several rows are selected, only the first is used.
        /// </summary>
        protected void BtnAudit_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection, an alert script is written into the response and the grid is
                // requeried before returning.
                if (RgDeparentment.SelectedIndexes.Count == 0)
                {
                    Response.Write("<script>window.alert('请选择要审核的记录！')</script>");
                    sqlcl();
                    return;
                }

                // The key is taken from DataKeyValues at the selected item's index, so
                // DepartmentExtendId must be one of the grid's data key names.
                id = RgDeparentment.SelectedItems[0].OwnerTableView.DataKeyValues[RgDeparentment.SelectedItems[0].ItemIndex]["DepartmentExtendId"];
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend depeExtend = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend peExtendDAL = new ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend model = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();
                DataSet dsSpecial = depeExtend.GetList("DepartmentExtendId='" + id + "'");

                if (id == null)
                {
                    Response.Write("<script>alert('请选择要审核的记录！')</script>");
                    sqlcl();
                    return;

                }
                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize specialPople = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                DataSet ds = specialPople.GetList("BoonDepartmentId = '" + id + "' and SpecialPeople = '否'");

                model.DepartmentExtendId = id.ToString();
                // The model is filled from row 0 of the lookup. If no row matches, Rows[0] throws
                // and the catch logs the error. AllMoney is parsed back from its stored text so
                // the amount is written unchanged.
                model.AllMoney = decimal.Parse(dsSpecial.Tables[0].Rows[0]["AllMoney"].ToString());
                model.DepartmentId = dsSpecial.Tables[0].Rows[0]["DepartmentId"].ToString();
                model.PrizeExtendId = dsSpecial.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                model.AuditingTime = DateTime.Now.ToString("yyyy-MM-dd");
                model.Remarks = dsSpecial.Tables[0].Rows[0]["Remarks"].ToString();
                model.AuditingState = "是";
                depeExtend.Update(model);
                // Clears id after the update, then reloads the grid so the new audit state shows.
                id = null;
                    sqlcl();
            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Reverses the audit of the first selected record. The parent Pe_AllPrizeExtend row is
        /// found through the record's PrizeExtendId. If that parent's AuditingState is "是", the
        /// user is told the release is already audited and to contact the finance office, and
        /// nothing is written.
        /// </summary>
        protected void BtnCancelAudit_Click(object sender, EventArgs e)
        {
            if (RgDeparentment.SelectedIndexes.Count == 0)
            {
                Response.Write("<script>window.alert('请选择取消审核的记录！')</script>");
                sqlcl();
                return;
            }

            id = RgDeparentment.SelectedItems[0].OwnerTableView.DataKeyValues[RgDeparentment.SelectedItems[0].ItemIndex]["DepartmentExtendId"];
            try
            {
                if (id == null)
                {
                    // This branch registers the alert through ScriptManager.RegisterStartupScript
                    // instead of Response.Write. A registered startup script also runs when the
                    // request is an ajax partial update.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择取消审核的记录！');", true);
                    sqlcl();
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend depeExtend = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend peExtendDAL = new ZendaVio.SRMP_BLL.DAL.Pe_DepartmentPeizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend model = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();
                DataSet dsSpecial = depeExtend.GetList("DepartmentExtendId='" + id + "'");

                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend allPrize = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                DataSet dsAllPrize = allPrize.GetList("PrizeExtendId='" + dsSpecial.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");

                if (dsAllPrize.Tables[0].Rows[0]["AuditingState"].ToString() == "是")
                {
                    Response.Write("<script>alert('本次发放已经审核，请联系财务室！')</script>");
                    sqlcl();
                    return;
                }

                model.DepartmentExtendId = id.ToString();
                model.AllMoney = decimal.Parse(dsSpecial.Tables[0].Rows[0]["AllMoney"].ToString());
                model.DepartmentId = dsSpecial.Tables[0].Rows[0]["DepartmentId"].ToString();
                model.PrizeExtendId = dsSpecial.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                // Cancelling writes an empty AuditingTime and sets AuditingState to "否". The other
                // fields are copied from the stored row so Update leaves them as they were.
                model.AuditingTime = "";
                model.Remarks = dsSpecial.Tables[0].Rows[0]["Remarks"].ToString();
                model.AuditingState = "否";
                depeExtend.Update(model);
                id = null;
                sqlcl();
            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            sqlcl();
        }
        /// <summary>
        /// Checks only the id field and writes an alert when it is null. The import button's client
        /// onclick returns false, so a click opens the import window instead of posting back here.
        /// </summary>
        protected void BtnImport_Click(object sender, EventArgs e)
        {
            //导入
            try
            {
                if (id == null)
                {
                    Response.Write("<script>alert('请选择要导入的记录！')</script>");
                    return;
                }
            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Exports the first selected record's details to an .xls file built through Excel
        /// automation on the server. The file is saved under ../File and streamed back as a
        /// download.
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            //导出

            if (RgDeparentment.SelectedIndexes.Count == 0)
            {
                Response.Write("<script>window.alert('请选择要导出的记录！')</script>");
                sqlcl();
                return;
            }

            id = RgDeparentment.SelectedItems[0].OwnerTableView.DataKeyValues[RgDeparentment.SelectedItems[0].ItemIndex]["DepartmentExtendId"];
            if (id == null)
            {
                Response.Write("<script>alert('请选择要导出的记录！')</script>");

            }
            else
            {
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend specialPople = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                Microsoft.Office.Interop.Excel.Application excel;
                Microsoft.Office.Interop.Excel.Workbook xBk;
                excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                xBk = (Microsoft.Office.Interop.Excel.WorkbookClass)excel.Workbooks.Add(Missing.Value);
                // ExportResult's filter qualifies the column with Tdp, unlike the bare column
                // names given to GetList.
                DataSet ds = specialPople.ExportResult("Tdp.DepartmentExtendId='" + id + "'");
                // Row 1 holds the two headers, 教工号 and 金额. The data starts at row 2.
                excel.Cells[1, 1] = "教工号";
                excel.Cells[1, 2] = "金额";

                // Excel cells are 1-based and DataTable rows and columns are 0-based, so data row
                // i-1, column j-1 goes to cell (i+1, j). The first data row therefore lands in row
                // 2, under the headers. Each value gets a leading apostrophe so Excel stores it as
                // text, which keeps leading zeros in a number such as a staff number.
                for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
                {
                    for (int j = 1; j <= ds.Tables[0].Columns.Count; j++)
                    {
                        excel.Cells[i + 1, j] = "'" + ds.Tables[0].Rows[i - 1][j - 1].ToString();

                    }
                }
                id = null;
                string fix = ".xls";
                // The name is the current time to the second plus the millisecond count. For
                // example, 20240307142501 and 37 give 2024030714250137.xls. The milliseconds are
                // not zero-padded.
                string newName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + System.DateTime.Now.Millisecond + fix;
                string filePath = Server.MapPath("../File/" + newName);
                // Setting Saved to true marks the workbook as having no unsaved changes, so Close
                // does not prompt. SaveCopyAs writes the file to filePath without changing that
                // state.
                xBk.Saved = true;
                ((Microsoft.Office.Interop.Excel._Workbook)excel.ActiveWorkbook).SaveCopyAs(filePath);
                xBk.Close(Missing.Value, Missing.Value, Missing.Value);
                excel.Quit();
                Response.ClearHeaders();
                Response.Buffer = false;
                Response.ContentType = "application/octet-stream";
                // The file name is URL-encoded as UTF-8 for the header, and Content-Length is the
                // saved file's size. Response.End after the write keeps the page's own HTML out of
                // the download.
                Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(newName, System.Text.Encoding.UTF8));
                Response.AppendHeader("Content-Length", new FileInfo(filePath).Length.ToString());
                Response.WriteFile(Server.MapPath("../File/" + newName));
                Response.Flush();
                Response.Close();
                Response.End();
            }


        }

        protected void RgDeparentment_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlcl();
        }

        protected void RgDeparentment_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlcl();
        }

        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Only an ajax request whose argument is exactly "Rebind" reloads the grid. Any other
            // argument does nothing.
            if (e.Argument == "Rebind")
            {
                sqlcl();
            }
        }

        /// <summary>
        /// Clears the assessment of the first selected record. It deletes the record's Pe_PopPrize
        /// detail rows, sets its AllMoney to 0, then recomputes the parent Pe_AllPrizeExtend total.
        /// A record already audited ("是") is refused, and the user is asked to cancel the audit
        /// first.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (RgDeparentment.SelectedIndexes.Count == 0)
                {
                    Response.Write("<script>window.alert('请选择要清空考核的发放！')</script>");
                    sqlcl();
                    return;
                }

                id = RgDeparentment.SelectedItems[0].OwnerTableView.DataKeyValues[RgDeparentment.SelectedItems[0].ItemIndex]["DepartmentExtendId"];

                if (id == null)
                {
                    Response.Write("<script>alert('请选择要清空考核的发放！')</script>");
                    sqlcl();
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend dpDepartmentPeizeExtend = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend newModel = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();
                DataSet ds = dpDepartmentPeizeExtend.GetList("DepartmentExtendId = '" + id.ToString() + "' ");
                if (ds.Tables[0].Rows[0]["AuditingState"].ToString() == "是")
                {
                    Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                    sqlcl();
                    return;
                }


                // Detail rows are linked through BoonDepartmentId, which equals the record key,
                // and are deleted one at a time by PrizeId. With no detail rows, the loop does
                // nothing.
                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize specialPople = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize(); //删除补发人员发放记录
                DataSet dsDetail = specialPople.GetList("BoonDepartmentId='" + id.ToString() + "'");
                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    specialPople.Delete(dsDetail.Tables[0].Rows[i]["PrizeId"].ToString());
                }

                // Only AllMoney changes. The audit state, audit time, links and remarks are copied
                // from the stored row so Update keeps them.
                newModel.AllMoney = 0;
                newModel.AuditingState = ds.Tables[0].Rows[0]["AuditingState"].ToString();
                newModel.AuditingTime = ds.Tables[0].Rows[0]["AuditingTime"].ToString();
                newModel.PrizeExtendId = ds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                newModel.DepartmentId = ds.Tables[0].Rows[0]["DepartmentId"].ToString();
                newModel.Remarks = ds.Tables[0].Rows[0]["Remarks"].ToString();
                newModel.DepartmentExtendId = id.ToString();
                dpDepartmentPeizeExtend.Update(newModel);

                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend allPrizePrizeExtend1 = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend allPrizeModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                DataSet dsAllPrizeExtend = allPrizePrizeExtend1.GetList("PrizeExtendId='" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");
                // The department rows sharing this PrizeExtendId are read after the Update above,
                // so the cleared record counts as 0 in the new total. Reading them before the
                // Update would keep its old amount.
                DataSet dsDepartmentPrizeExtend = dpDepartmentPeizeExtend.GetList("PrizeExtendId='" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");

                allPrizeModel.PrizeExtendId = dsAllPrizeExtend.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                allPrizeModel.PrizeTypeId = dsAllPrizeExtend.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                allPrizeModel.AccountTime = dsAllPrizeExtend.Tables[0].Rows[0]["AccountTime"].ToString();
                // The parent total is the sum of AllMoney over those department rows, with "True"
                // as a filter that matches all of them. For example, departments at 1000, 500 and
                // 250, with the 500 cleared, give 1250. The parent's other fields are copied from
                // its stored row.
                allPrizeModel.AllMoney = decimal.Parse(dsDepartmentPrizeExtend.Tables[0].Compute("Sum(AllMoney)", "True").ToString());
                allPrizeModel.AuditingState = dsAllPrizeExtend.Tables[0].Rows[0]["AuditingState"].ToString();
                allPrizeModel.CardTypeId = dsAllPrizeExtend.Tables[0].Rows[0]["CardTypeId"].ToString();
                allPrizeModel.DepartmentCheck = dsAllPrizeExtend.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                allPrizeModel.ExtendMonth = dsAllPrizeExtend.Tables[0].Rows[0]["ExtendMonth"].ToString();
                allPrizeModel.Remarks = dsAllPrizeExtend.Tables[0].Rows[0]["Remarks"].ToString();
                allPrizeModel.Weave = dsAllPrizeExtend.Tables[0].Rows[0]["Weave"].ToString();
                allPrizePrizeExtend1.Update(allPrizeModel);


                // Reports success and reloads the grid so the zeroed amount shows.
                Response.Write("<script>alert('清除考核人员成功！')</script>");
                sqlcl();
                id = null;

            }
            catch (Exception ex)
            {

                string lsFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(lsFile, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
