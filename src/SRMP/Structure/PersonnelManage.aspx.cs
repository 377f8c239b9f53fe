/*
 * Lists staff users in a filterable grid. Users with the right permissions can import new staff
 * from an .xls workbook, export the filtered list to an .xls file, and delete users who have no
 * current organisational link. Every request first checks the session login and permission string,
 * then shows each toolbar button only if its own permission code is granted. On the first request
 * the department filter, the grid columns and the data are built in that order; later events only
 * refill the data. LoadSelected turns the filters into a SQL condition in the shared queryString
 * field, which both LoadData and the export read before querying.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.DAL;

namespace SRMP.Structure
{
    public partial class PersonnelManage : System.Web.UI.Page
    {
        /// <summary>
        /// SQL condition written by LoadSelected and read right after it by LoadData and the
        /// export; it is empty when no filter is chosen.
        /// </summary>
        string queryString = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Without a login the script alerts and moves the parent frame to the login page;
                // Response.End stops the request so none of the code below runs.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                //权限控制
                PublicClass pc = new PublicClass();
                // PublicMuster checks a permission code against the user's permission string; on
                // failure PageError.aspx is opened without ErrorId, so it prints its no-permission
                // notice.
                if (!(pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1")))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // Each toolbar button has its own permission code, prefixed by the page code;
                // visibility is set again on every request, including postbacks.
                this.btnTabConfirm.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnTabConfirm");
                this.btnTabFormFile.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnTabFormFile");
                this.btnTabExportData.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnTabExportData");
                this.btnTabTeachersDetail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnTabTeachersDetail");
                this.btnTabTransferDetail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnTabTransferDetail");
                this.btnAddTeacher.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_1_btnAddTeacher");
                
            }
            try
            {
                // On first load the order matters: LoadStructure fills drpXStructure before
                // LoadData reads its selected value through LoadSelected, and the columns exist
                // before data is bound.
                if (!IsPostBack)
                {
                    LoadStructure();
                    Boundcolumn();
                    LoadData();
                }
                // Returning false from the client onclick stops the form submit, so these three
                // buttons only run their client script and the click does not reach their empty
                // server Click handlers.
                btnTabTransferDetail.Attributes["onclick"] = "openShowDetailWin2();return false";
                btnTabTeachersDetail.Attributes["onclick"] = "openShowDetailWin1();return false";
                btnAddTeacher.Attributes["onclick"] = "openShowDetailWin3();return false";

            }
            catch (Exception f)
            {
                // Appends the message, the full exception text, the login and the time to
                // UserError.txt in the parent folder, adds a separator line, then opens
                // PageError.aspx with the message as ErrorId; the other catch blocks in this class
                // use the same pattern.
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + f.Message.ToString() + "" + "\r\n" + "" + f.ToString() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + f.Message.ToString() + ",请与管理员联系！");
            }
        }

        //查询字符串组装部份。
        private void LoadSelected()
        {
            // Reset first so repeated calls in one request do not stack conditions; e.g. log text
            // 01, state 在职 and the other filters empty or 全部 give "Eo_UserLog like '%01%' and
            // Eo_UserState = '在职'".
            queryString = "";
            if (txtLog.Text.ToString() != "")
            {
                if (queryString != "")
                {
                    queryString += " and ";
                }
                // Doubling single quotes keeps typed text inside the SQL string literal, e.g. a'b
                // becomes a''b; every filter value is treated this way.
                queryString = "Eo_UserLog like '%" + txtLog.Text.ToString().Replace("'", "''") + "%'";
            }
            if (txtName.Text.ToString() != "")
            {
                if (queryString != "")
                {
                    queryString += " and ";
                }
                queryString += " Eo_UserName like '%" + txtName.Text.ToString().Replace("'", "''") + "%'";
            }
            // The 全部 item added by LoadStructure has an empty value, so choosing it adds no
            // department condition.
            if (drpXStructure.SelectedValue.ToString() != "")
            {
                if (queryString != "")
                {
                    queryString += " and ";
                }
                queryString += " StructureName = '" + drpXStructure.SelectedValue.ToString().Replace("'", "''") + "'";
            }
            // The two state dropdowns use the text 全部 itself as their no-filter value instead of
            // an empty value.
            if (drpState.SelectedValue.ToString() != "全部")
            {
                if (queryString != "")
                {
                    queryString += " and ";
                }
                queryString += " Eo_UserState = '" + drpState.SelectedValue.ToString().Replace("'", "''") + "'";
            }
            if (drpZState.SelectedValue.ToString() != "全部")
            {
                if (queryString != "")
                {
                    queryString += " and ";
                }
                queryString += " Eo_UserWeave = '" + drpZState.SelectedValue.ToString().Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Fills drpStructure with organisational structure numbers as values and names as text,
        /// with no 全部 entry, from GetList called with an empty condition.
        /// </summary>
        private void LoadDStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure orGanal = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                System.Data.DataSet ds = orGanal.GetList("");
                drpStructure.Items.Clear();
                ListItem item = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = ds.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString();
                    item.Text = ds.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    drpStructure.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + ex.Message.ToString() + "" + "\r\n" + "" + ex.ToString() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Fills the department filter with a leading 全部 item of empty value, then one item per row
        /// returned for History='否', using StructureName as both text and value because
        /// LoadSelected filters on StructureName.
        /// </summary>
        private void LoadStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_Structure orGanal = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                System.Data.DataSet ds = orGanal.GetShenStructure(" Os_Structure.History='否'");
                drpXStructure.Items.Clear();
                ListItem item = new ListItem();
                item.Text = "全部";
                item.Value = "";
                drpXStructure.Items.Add(item);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = ds.Tables[0].Rows[i]["StructureName"].ToString();
                    item.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                    drpXStructure.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + ex.Message.ToString() + "" + "\r\n" + "" + ex.ToString() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Builds the grid columns in code on the first request only. Each column is added to the
        /// collection before its properties are set, so the grid keeps those settings in view state
        /// and the columns survive postbacks without being built again.
        /// </summary>
        private void Boundcolumn()
        {
            try
            {
                Telerik.Web.UI.GridBoundColumn boundcolumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundcolumn);
                boundcolumn.UniqueName = "Eo_UserLog";
                boundcolumn.DataField = "Eo_UserLog";
                boundcolumn.HeaderText = "教工号";
                boundcolumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundcolumn);
                boundcolumn.UniqueName = "Eo_UserName";
                boundcolumn.DataField = "Eo_UserName";
                boundcolumn.HeaderText = "教师名称";
                boundcolumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundcolumn);
                boundcolumn.UniqueName = "StructureName";
                boundcolumn.DataField = "StructureName";
                boundcolumn.HeaderText = "行政部门";
                boundcolumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundcolumn);
                boundcolumn.UniqueName = "Eo_UserState";
                boundcolumn.DataField = "Eo_UserState";
                boundcolumn.HeaderText = "在职情况";
                boundcolumn = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundcolumn);
                boundcolumn.UniqueName = "Eo_UserWeave";
                boundcolumn.DataField = "Eo_UserWeave";
                boundcolumn.HeaderText = "在编与否";
                // Image button column appended after the data columns; its Delete command name
                // raises the grid's delete command once the confirmation window is accepted.
                Telerik.Web.UI.GridButtonColumn buttonColumn = new Telerik.Web.UI.GridButtonColumn();
                grdDataShow.MasterTableView.Columns.AddAt(grdDataShow.Columns.Count, buttonColumn);
                buttonColumn.ButtonType = Telerik.Web.UI.GridButtonColumnType.ImageButton;
                buttonColumn.CommandName = "Delete";
                buttonColumn.HeaderText = "操作";
                buttonColumn.ConfirmDialogType = Telerik.Web.UI.GridConfirmDialogType.RadWindow;
                buttonColumn.ConfirmText = "您是否真的要进行删除？";
                buttonColumn.ConfirmTitle = "删除用户";
                buttonColumn.UniqueName = "Delete";
                // Eo_UserId is kept as the row key so grdDataShow_DeleteCommand can read it from
                // DataKeyValues without showing it as a column.
                this.grdDataShow.MasterTableView.DataKeyNames = new string[] { "Eo_UserId" };
            }
            catch (Exception ex)
            {
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + ex.Message.ToString() + "" + "\r\n" + "" + ex.ToString() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //前台数据绑定,前台数据列表显示
        private void LoadData()
        {
            try
            {
                // Rebuilds the filter from the current control values, queries GetTList with it
                // and rebinds; the grid's data is set only here, so each grid event handler below
                // calls this method again.
                LoadSelected();
                ZendaVio.SRMP_BLL.BLL.Os_User User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                System.Data.DataSet ds = User.GetTList(queryString);
                this.grdDataShow.DataSource = ds.Tables[0];
                this.grdDataShow.Rebind();
            }
            catch (Exception ex)
            {
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + ex.Message.ToString() + "" + "\r\n" + "" + ex.ToString() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

      //转教师详细信息，请注意。
        protected void btnTabTeachersDetail_Click(object sender, EventArgs e)
        {

        }

        protected void btnTabTransferDetail_Click(object sender, EventArgs e)
        {

        }
        protected void btnAddTeacher_Click(object sender, EventArgs e)
        {

        }

        protected void btnTabFormFile_Click(object sender, EventArgs e)
        {
            try
            {
                // With no file chosen the import is skipped and only the list is reloaded.
                if (inptFlie.HasFile)
                {
                    string LeiPath = System.IO.Path.GetExtension(inptFlie.FileName).ToString().ToLower();
                    // Only the lower-cased extension .xls passes, so a .XLS name is accepted while
                    // .xlsx or .csv is rejected with an alert.
                    if (LeiPath != ".xls")
                    {
                        Response.Write("<script>alert('只可以选择Excel文件')</script>");
                        return;
                    }
                    // Prefixes the upload name with the current time and saves it under ~/File;
                    // ExecleDs then reads that saved copy and receives the same name as its table
                    // argument.
                    string FlieName = System.DateTime.Now.ToString("yyyymmddhhMMss") + inptFlie.FileName;
                    string FileURL = Server.MapPath("~\\File\\" + FlieName);

                    inptFlie.SaveAs(FileURL);
                    DataSet ds = ExecleDs(FileURL, FlieName);
                    DataRow[] dr = ds.Tables[0].Select();
                    int rows = ds.Tables[0].Rows.Count;
                    if (rows == 0)
                    {
                        Response.Write("<script>alert('Excel表为空表,无数据!')</script>");
                        return;
                    }
                    // The first five columns must carry these exact headers, in this order and
                    // after trimming; further columns are not checked. A sheet with fewer than
                    // five columns throws here, and the catch below turns that into a redirect.
                    if (ds.Tables[0].Columns[0].ToString().Trim() != "教工号" || ds.Tables[0].Columns[1].ToString().Trim() != "教师名称" || ds.Tables[0].Columns[2].ToString().Trim() != "教师状态" || ds.Tables[0].Columns[3].ToString().Trim() != "教师编制" || ds.Tables[0].Columns[4].ToString().Trim() != "备注")
                    {
                        Response.Write("<script>alert('格式不正确，请使用模板文件导入!')</script>");
                        return;
                    }

                    ZendaVio.SRMP_BLL.BLL.Os_User OsUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
                    ZendaVio.SRMP_BLL.DAL.Os_User OsUserDa = new ZendaVio.SRMP_BLL.DAL.Os_User();

                    ZendaVio.SRMP_BLL.Model.Os_User OsUsers = new ZendaVio.SRMP_BLL.Model.Os_User();
                    string[] id = new string[dr.Length];
                    string[] log = new string[dr.Length];
                    string[] name = new string[dr.Length];
                    string[] state = new string[dr.Length];
                    string[] weave = new string[dr.Length];
                    string[] bresult = new string[dr.Length];
                    string sresult = "";
                    // All existing users are loaded once, and each Excel row's trimmed staff
                    // number is compared with every existing Eo_UserLog, so the work grows with
                    // rows times users.
                    DataSet dss = OsUser.GetList("");
                    //（以下验证当前条件和已去处重复数据准备）
                    for (int i = 0; i < dr.Length; i++)
                    {
                        int rowi = 0;
                        // The arrays are parallel, with index i holding Excel row i; an id is
                        // created for every row, including rows that then fail the check.
                        id[i] = OsUserDa.CreateExcelId(i);
                        for (int ii = 0; ii < dss.Tables[0].Rows.Count; ii++)
                        {
                            if (dr[i]["教工号"].ToString().Trim() == dss.Tables[0].Rows[ii]["Eo_UserLog"].ToString().Trim())
                            {
                                rowi = rowi + 1;
                            }
                        }
                        if (rowi != 0)
                        {
                            // Existing numbers are gathered into one alert; \\n becomes a line
                            // break inside the JavaScript string, and the number is escaped for
                            // that string.
                            sresult = sresult + "教工号:" + HttpUtility.JavaScriptStringEncode(dr[i]["教工号"].ToString().Trim()) + "已存在" + "\\n";
                        }
                        else
                        {
                            log[i] = dr[i]["教工号"].ToString().Trim();
                            name[i] = dr[i]["教师名称"].ToString().Trim();
                            state[i] = dr[i]["教师状态"].ToString().Trim();
                            weave[i] = dr[i]["教师编制"].ToString().Trim();
                            bresult[i] = dr[i]["备注"].ToString().Trim();
                        }
                    }
                    // Any clash with an existing user ends the import with an alert, so no row
                    // reaches Services.
                    if (sresult != "")
                    {
                        Response.Write("<script>alert('" + sresult + "请检查！')</script>");
                        return;
                    }

                    //（以下验证当前条件--Excle是否有主键重复字段）
                    for (int i = 0; i < dr.Length - 1; i++)
                    {
                        for (int ii = i + 1; ii < dr.Length; ii++)
                        {
                            if (log[ii] == log[i])
                            {
                                sresult = sresult + "教工号:" + HttpUtility.JavaScriptStringEncode(log[ii]) + "重复" + "\\n";
                            }
                        }

                    }

                    if (sresult != "")
                    {
                        Response.Write("<script>alert('" + sresult + "请检查！')</script>");
                        return;
                    }

                    // Services receives the parallel arrays and the row count; only the return
                    // value "1" is reported as success.
                    string result = OsUser.Services(id, log, name, state, weave, bresult, dr.Length);

                    if (result == "1")
                    {
                        Response.Write("<script>alert('Excle表导入成功!')</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('本次导入没有成功!')</script>");
                    }
                }

                // Reached after a finished import, whether or not Services succeeded, and when no
                // file was chosen; the early returns above skip it.
                LoadData();
            }
            catch (Exception ex)
            {
                string strPathDebug = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathDebug, true, System.Text.Encoding.Unicode);
                sw.WriteLine("" + ex.Message.ToString().Trim() + "" + "\r\n" + "" + ex.ToString().Trim() + "" + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "" + "--------" + DateTime.Now + "");
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                string mes = "";
                // An exception with exactly this message is reported by alert as a wrong-format
                // workbook and the page carries on; every other failure is logged and redirected
                // to PageError.aspx.
                if (ex.Message.ToString().Trim() == "外部表不是预期的格式。")
                {
                    Response.Write("<script>alert('格式不正确，请使用模板文件导入！')</script>");
                }
                else
                {
                    mes = ex.Message.ToString().Trim() + ",请与管理员联系！";
                    Response.Redirect("../PageError.aspx?ErrorId=" + mes);
                }
            }
        }

         /// <summary>
         /// Wraps the single table returned by ExcelFile.Read for the saved file in a new DataSet,
         /// so the caller reads it as Tables[0].
         /// </summary>
         public DataSet ExecleDs(String filenameurl,string table)
        {
            DataSet myDataSet = new DataSet();
            myDataSet.Tables.Add(ZendaVio.SRMP_BLL.Tool.ExcelFile.Read(filenameurl, table));
            return myDataSet;

        }

        /// <summary>
        /// Grouping, selection, sorting, paging and page-size changes all refill the grid from a
        /// fresh query with the current filters.
        /// </summary>
        protected void grdDataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void grdDataShow_DeleteCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            // The clicked row's Eo_UserId comes from the DataKeyNames set in Boundcolumn, and its
            // login number is then looked up.
            string id = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Eo_UserId"].ToString();
            string log = new ZendaVio.SRMP_BLL.BLL.Os_User().GetModel(id).Eo_UserLog;
            // Any current (History='否') row in Os_StructureTeacher for this login number blocks
            // the delete with an alert.
            if (new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher().GetList("TeachersNo = '" + log.Replace("'", "''") + "' and History='否'").Tables[0].Rows.Count != 0)
            {
                Response.Write("<script>alert('用户存在组织关系,无法删除！')</script>");
                return;
            }
            new ZendaVio.SRMP_BLL.BLL.Os_User().Delete(id);
            LoadData();
        }
        protected void btnTabConfirm_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void drpStructure_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Only the argument Rebind reloads the grid; any other argument is ignored.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
            {
                LoadData();
            }
        }
        protected void grdDataShow_PageSizeChanged(object source, Telerik.Web.UI.GridPageSizeChangedEventArgs e)
        {
            LoadData();
        }

        //获取Excel列表
        protected void btnTabExportData_Click(object sender, EventArgs e)
        {
            // Exports the rows that match the current filters through an Excel instance on the
            // server: headers go in row 1 and data from row 2, then a copy is saved under ../File
            // and sent to the browser.
            LoadSelected();
            ZendaVio.SRMP_BLL.BLL.Os_User User = new ZendaVio.SRMP_BLL.BLL.Os_User();
            // Starts Excel and adds a blank workbook; both are closed and quit after the copy is
            // saved below.
            Microsoft.Office.Interop.Excel.ApplicationClass excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            Microsoft.Office.Interop.Excel.WorkbookClass xpDoc = (Microsoft.Office.Interop.Excel.WorkbookClass)excel.Workbooks.Add(System.Reflection.Missing.Value);
            System.Data.DataSet ds;
            ds = User.GetTTList(queryString);
            //设置表头显示标题
            excel.Cells[1, 1] = "教工号";
            excel.Cells[1, 2] = "教师名称";
            excel.Cells[1, 3] = "行政部门";
            excel.Cells[1, 4] = "教师状态";
            excel.Cells[1, 5] = "教师编制";
            excel.Cells[1, 6] = "备注";
            //写入数据
            for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
            {
                for (int ii = 1; ii <= ds.Tables[0].Columns.Count; ii++)
                {
                    // Row i of the data goes to sheet row i + 1 because row 1 holds the headers.
                    // The leading apostrophe makes Excel keep each value as text, so a staff
                    // number such as 00123 keeps its zeros. As many columns are written as
                    // GetTTList returns, next to six headers.
                    excel.Cells[i + 1, ii] = "'" + ds.Tables[0].Rows[i - 1][ii - 1].ToString();
                }
            }
            //调用方法导出
            string FileExtStr = ".xls";
            // Timestamp to the second, then the millisecond count and .xls; the same name is used
            // to save the file and to send it.
            string filename = System.DateTime.Now.ToString("yyyyMMddHHmmss") + System.DateTime.Now.Millisecond + FileExtStr;

            string path = Server.MapPath("../File/" + filename);
            // Marking the workbook as saved lets Close run without a save prompt, while SaveCopyAs
            // writes the file to path.
            xpDoc.Saved = true;
            excel.ActiveWorkbook.SaveCopyAs(path);
            xpDoc.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            excel.Quit();

            //输出Excel文件
            Response.ClearHeaders();
            // Sends the saved file as a download, with octet-stream type, a URL-encoded attachment
            // name and a Content-Length taken from the file on disk; Response.End then stops the
            // page, so no page markup follows the file.
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(filename, System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", new System.IO.FileInfo(path).Length.ToString());
            Response.WriteFile(Server.MapPath("../File/" + filename));
            Response.Flush();
            Response.Close();
            Response.End();
        }

    }
}
