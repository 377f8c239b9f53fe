/*
 * Lets a signed-in user with the right permission change one prize-issue record (picked by the ID
 * query value): set its account date, import a staff-number/amount Excel sheet, or both. Page_Load
 * checks the session and permissions, then on first request fills single-item drop-down lists and
 * the department-check box from the stored record. BtnConfirm_Click first updates the account date
 * when one is picked, then validates and imports the uploaded sheet, then recomputes the record's
 * total. Every database filter is built as a string, with the ID passed through SqlValue, and each
 * failure is appended to UserError.txt before redirecting to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using ZendaVio.SRMP_BLL.BLL;
using System.IO;
using System.Text;

namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Update : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, including postbacks, so the login and permission checks also
        /// guard the button handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in user, the script sends the parent window to the login page, and
            // Response.End stops the rest of the page from running.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass pc = new PublicClass();
                // PublicMuster is asked with the user's permission string and a page key; on false
                // the user is sent to the error page, and no data is loaded.
                if (pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Update") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Each button is shown only when the user holds the matching button key, so a
                    // user may open the page yet be unable to confirm.
                    BtnConfirm.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Update_BtnConfirm");
                    BtnCancel.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Update_BtnCancel");
                    try
                    {
                        // The record is loaded only on the first request; on postback the lists
                        // and the check box keep their view-state values.
                        if (!IsPostBack)
                        {
                            ChkDepartmentCheck.Enabled = false;
                            //绑定下拉列表
                            DropBind();
                            //判断是否审核
                            Pe_AllPrizeExtend extendBLL = new Pe_AllPrizeExtend();
                            // Rows[0] assumes the ID matches a record; an unknown or missing ID
                            // throws here and ends in the catch below.
                            DataSet ds = extendBLL.GetList("PrizeExtendId='" + SqlValue(Request["ID"]) + "'");
                            // Only the exact trimmed value "是" ticks the box; any other value,
                            // empty included, leaves it clear.
                            if (ds.Tables[0].Rows[0]["DepartmentCheck"].ToString().Trim() == "是")
                            {
                                ChkDepartmentCheck.Checked = true;
                            }
                            else
                            {
                                ChkDepartmentCheck.Checked = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Appends, in Unicode, the message, the full exception, the user name and
                        // the current time, then a separator line, to one shared log file.
                        string errorPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter ErrorWrite = new StreamWriter(errorPath, true, Encoding.Unicode);
                        ErrorWrite.WriteLine(ex.Message.ToString().Trim() + ex.ToString().Trim() + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "--------" + System.DateTime.Now);
                        ErrorWrite.WriteLine("---------------------------------------------------------------------------------------------------");
                        ErrorWrite.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString().Trim() + ",请与管理员联系！");
                    }
                }
            }
        }


        /// <summary>
        /// Each list gets one item holding the stored value, so the form shows the record's current
        /// settings rather than a full choice list.
        /// </summary>
        private void DropBind()
        {
            try
            {
                Pe_AllPrizeExtend extendBLL = new Pe_AllPrizeExtend();
                // GetResult is used instead of GetList because the PrizeName and TypeName columns
                // read below come from it.
                DataSet ds = extendBLL.GetResult("PrizeExtendId='" + SqlValue(Request["ID"]) + "'", "");

                //绑定奖金类型下拉列表
                ListItem dropitem1 = new ListItem();
                dropitem1.Text = ds.Tables[0].Rows[0]["PrizeName"].ToString().Trim();
                dropitem1.Value = ds.Tables[0].Rows[0]["PrizeName"].ToString().Trim();
                this.DropPrizeType.Items.Add(dropitem1);

                //绑定员工领取方式下拉列表
                ListItem dropitem2 = new ListItem();
                dropitem2.Text = ds.Tables[0].Rows[0]["TypeName"].ToString().Trim();
                dropitem2.Value = ds.Tables[0].Rows[0]["TypeName"].ToString().Trim();
                this.DropCardType.Items.Add(dropitem2);

                //绑定奖金等次下拉列表
                this.DropWeave.SelectedValue = ds.Tables[0].Rows[0]["Weave"].ToString().Trim();


                //绑定年下拉列表
                ListItem dropitem3 = new ListItem();
                // DropWeave, just above, selects an existing item by the stored value instead of
                // adding one, unlike the other lists.
                ListItem dropitem4 = new ListItem();
                // ExtendMonth must be at least 7 characters, with the year in characters 0–3 and
                // the month in 5–6 (YYYY?MM...); a shorter value throws and goes to the catch.
                dropitem3.Text = ds.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim().Substring(5, 2);
                dropitem3.Value = ds.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim().Substring(5, 2);

                dropitem4.Text = ds.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim().Substring(0, 4);
                dropitem4.Value = ds.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim().Substring(0, 4);
                this.DropYear.Items.Add(dropitem4);
                //绑定月下拉列表
                this.DropMonth.Items.Add(dropitem3);

            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter ErrorWrite = new StreamWriter(errorPath, true, Encoding.Unicode);
                ErrorWrite.WriteLine(ex.Message.ToString().Trim() + ex.ToString().Trim() + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "--------" + System.DateTime.Now);
                ErrorWrite.WriteLine("---------------------------------------------------------------------------------------------------");
                ErrorWrite.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString().Trim() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// Runs two separate steps, the account-date update and the Excel import, so a picked date
        /// is saved even when the import then fails or is refused.
        /// </summary>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The record is re-read and every stored field is copied into the model, so Update
                // changes only AccountTime.
                if (RdpAccountTime.SelectedDate != null)
                {
                    //更新日期

                    ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend model = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                    Pe_AllPrizeExtend allPrizeExtendBLL = new Pe_AllPrizeExtend();
                    DataSet ds = allPrizeExtendBLL.GetList("PrizeExtendId='" + SqlValue(Request["ID"]) + "'");

                    model.PrizeExtendId = Convert.ToString(Request["ID"]);
                    model.AllMoney = decimal.Parse(ds.Tables[0].Rows[0]["AllMoney"].ToString().Trim());
                    model.AuditingState = ds.Tables[0].Rows[0]["AuditingState"].ToString().Trim();
                    model.CardTypeId = ds.Tables[0].Rows[0]["CardTypeId"].ToString().Trim();
                    model.ExtendMonth = ds.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim();
                    model.PrizeTypeId = ds.Tables[0].Rows[0]["PrizeTypeId"].ToString().Trim();
                    model.Remarks = ds.Tables[0].Rows[0]["Remarks"].ToString().Trim();
                    model.Weave = ds.Tables[0].Rows[0]["Weave"].ToString().Trim();
                    model.DepartmentCheck = ds.Tables[0].Rows[0]["DepartmentCheck"].ToString().Trim();
                    // The picked date is stored as text in yyyy-MM-dd form.
                    model.AccountTime = RdpAccountTime.SelectedDate.Value.ToString("yyyy-MM-dd");
                    allPrizeExtendBLL.Update(model);
                }
                //如果有文件上传
                if (File_SpecialPeople.HasFile)
                {
                    ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend allPrizeExtendModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                    Pe_AllPrizeExtend allPrizeExtendBLL = new Pe_AllPrizeExtend();
                    // The record is read again here; when a date was just picked, this copy
                    // already holds it.
                    DataSet ds = allPrizeExtendBLL.GetList("PrizeExtendId='" + SqlValue(Request["ID"]) + "'");

                    //已经审核的通知记录不允许修改
                    if (ds.Tables[0].Rows[0]["AuditingState"].ToString().Trim() == "是")
                    {
                        // An audited record (AuditingState "是") refuses the import, but a date
                        // picked in the same click has already been saved above.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该记录已经审核，不能导入！');", true);
                        return;
                    }

                    // The extension is lower-cased, so ".XLS" passes while ".xlsx" is refused.
                    string extendName = System.IO.Path.GetExtension(File_SpecialPeople.FileName).ToString().Trim().ToLower();
                    if (extendName != ".xls")
                    {
                        Response.Write("<script>alert('只可以选择Excel文件')</script>");
                        return;
                    }
                    else
                    {
                        // The upload is saved under the site's File folder, its name prefixed with
                        // a timestamp to the second, before the sheet is read.
                        string fileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + File_SpecialPeople.FileName;
                        string filepath = Server.MapPath("~\\" + "File" + "\\" + fileName);
                        File_SpecialPeople.SaveAs(filepath);
                        DataSet dataset = ExecleDs(filepath, fileName); //调用方法绑定excel文件到dataset中
                        DataRow[] datarow = dataset.Tables[0].Select();
                        // The sheet must have 教工号 as its first column and 金额 as its second; any
                        // other first two headers stop the import.
                        int rowcount = dataset.Tables[0].Rows.Count;

                        //判断是否为正确的Excel模板
                        if (dataset.Tables[0].Columns[0].ToString().Trim() != "教工号" || dataset.Tables[0].Columns[1].ToString().Trim() != "金额")
                        {
                            Response.Write("<script>alert('请使用正规的Excel模板!')</script>");
                            return;
                        }
                        else
                        {
                            // An empty sheet only alerts; nothing is written and the dialog stays
                            // open.
                            if (rowcount == 0)
                            {
                                Response.Write("<script>alert('Excel表为空表,无数据!')</script>");
                            }
                            else
                            {
                                ZendaVio.SRMP_BLL.DAL.Pe_PopPrize popprizeDAL = new ZendaVio.SRMP_BLL.DAL.Pe_PopPrize();
                                ZendaVio.SRMP_BLL.Model.Pe_PopPrize popPrize_model = new ZendaVio.SRMP_BLL.Model.Pe_PopPrize();
                                Pe_PopPrize popBLL = new Pe_PopPrize();

                                //查询特殊指定人员
                                DataSet dspup = popBLL.GetResult("SpecialPeople='是' ", "");
                                Os_User userBLL = new Os_User();
                                // Only cards whose State is "是" and whose TypeNo equals this
                                // record's CardTypeId count as valid for the staff check below.
                                Pe_PrizeCard cardBLL = new Pe_PrizeCard();
                                //根据是否领卡取出满足要求的人员
                                DataSet cardds = cardBLL.GetList(" State='是' and TypeNo='" + ds.Tables[0].Rows[0]["CardTypeId"].ToString().Trim() + "'");


                                // The three arrays are parallel and indexed by sheet row; entry i
                                // of each belongs to row i.
                                string[] Xh = new string[datarow.Length];//将教工号放到String型的数组中
                                string[] Money = new string[datarow.Length]; //将金额放到String型的数组中
                                string[] PopIds = new string[datarow.Length]; //将Id放到面String型的数组中

                                string Str = "";
                                //判断特殊指定人员是否存在或者有银行卡
                                Os_User userModelBLL = new Os_User();
                                
                                // One pass builds an ID and reads the amount for every row, and
                                // collects every error so the user sees them all at once.
                                for (int i = 0; i < datarow.Length; i++)
                                {
                                    // Counts matching card rows; any count above zero means the
                                    // staff number has a non-empty card number of the needed type.
                                    int ivalue = 0;
                                    //生成Id
                                    PopIds[i] = popprizeDAL.CreateExcelId(i);
                                    //判断是否存在并且该教工有银行卡
                                    for (int j = 0; j < cardds.Tables[0].Rows.Count; j++)
                                    {
                                        // Matching is on trimmed text, so staff numbers must be
                                        // equal as strings.
                                        if (datarow[i]["教工号"].ToString().Trim() == cardds.Tables[0].Rows[j]["TeachersNo"].ToString().Trim() && cardds.Tables[0].Rows[j]["CardNo"].ToString().Trim() != "")
                                        {
                                            ivalue = ivalue + 1;
                                        }
                                    }
                                    if (ivalue == 0)
                                    {
                                        // JavaScriptStringEncode escapes the staff number so it
                                        // cannot break the quoted alert text; "\\n" in C# becomes
                                        // a line break in the alert.
                                        Str = Str + "教工号:"+ HttpUtility.JavaScriptStringEncode(datarow[i]["教工号"].ToString()) + "不存在或无银行卡\\n";
                                    }
                                    else
                                    {
                                        Xh[i] = datarow[i]["教工号"].ToString().Trim();

                                        // The rows already imported for this record are queried
                                        // again for each valid row, and each match adds an
                                        // "already assessed" message.
                                        DataSet st_IdDs = popBLL.GetResult("PrizeExtendId='" + SqlValue(Request["ID"]) + "'", "");
                                        for (int j = 0; j < st_IdDs.Tables[0].Rows.Count; j++)
                                        {
                                            if (Xh[i].ToString().Trim() == st_IdDs.Tables[0].Rows[j]["TeacherId"].ToString().Trim())
                                            {
                                                Str = Str + "教工号:" + HttpUtility.JavaScriptStringEncode(datarow[i]["教工号"].ToString()) + "已经考核过!\\n";
                                            }
                                        }
                                    }

                                    // Amounts are kept as text; they are not checked as numbers
                                    // here.
                                    Money[i] = datarow[i]["金额"].ToString().Trim();
                                }
                                // Any error stops the import before duplicates are checked, so
                                // every Xh entry is filled when the next check runs.
                                if (Str != "")
                                {
                                    Response.Write("<script>alert('" + Str + "请检查！')</script>");
                                    return;
                                }

                                //判断重复
                                for (int i = 0; i < datarow.Length; i++)
                                {
                                    // Each pair i<j with equal staff numbers adds a message; a
                                    // number that appears 3 times gives 3 messages (pairs 0-1, 0-2
                                    // and 1-2).
                                    for (int j = i + 1; j < datarow.Length; j++)
                                    {
                                        // Xh holds trimmed values, so two cells that differ only
                                        // in outer spaces still count as duplicates.
                                        if (Xh[j] == Xh[i]) { Str = Str + "教工号:" + HttpUtility.JavaScriptStringEncode(Xh[j]) + "重复" + "\\n"; }
                                    }
                                }
                                if (Str != "")
                                {
                                    Response.Write("<script>alert('" + Str + "请检查！')</script>");
                                    return;
                                }


                                //插入数据库

                                String test = popBLL.Services(Xh, Money, PopIds, Convert.ToString(Request["ID"]), "是", "Excel", datarow.Length);



                                // Services must return "1" for the record's total to be recomputed
                                // and the dialog closed; any other return only alerts.
                                if (test == "1")
                                {
                                    Pe_AllPrizeExtend extendBLL = new Pe_AllPrizeExtend();
                                    ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend extendModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                                    Pe_PopPrize popBLL1 = new Pe_PopPrize();
                                    // Both reads happen after the insert, so Popds holds the new
                                    // rows too.
                                    DataSet tempds = extendBLL.GetList("PrizeExtendId='" + SqlValue(Request["ID"]) + "'");
                                    DataSet Popds = popBLL1.GetList("PrizeExtendId='" + SqlValue(Request["ID"]) + "'");

                                    extendModel.PrizeExtendId = tempds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                                    extendModel.PrizeTypeId = tempds.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                                    extendModel.AccountTime = tempds.Tables[0].Rows[0]["AccountTime"].ToString();
                                    // The total is summed over every prize row of this record, old
                                    // and new; e.g. an existing 100 plus imported 50 and 30 gives
                                    // AllMoney 180.
                                    extendModel.AllMoney = decimal.Parse(Popds.Tables[0].Compute("Sum(Money)", "True").ToString());
                                    extendModel.AuditingState = tempds.Tables[0].Rows[0]["AuditingState"].ToString();
                                    extendModel.CardTypeId = tempds.Tables[0].Rows[0]["CardTypeId"].ToString();
                                    extendModel.DepartmentCheck = tempds.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                                    extendModel.ExtendMonth = tempds.Tables[0].Rows[0]["ExtendMonth"].ToString();
                                    extendModel.Remarks = tempds.Tables[0].Rows[0]["Remarks"].ToString();
                                    extendModel.Weave = tempds.Tables[0].Rows[0]["Weave"].ToString();
                                    extendBLL.Update(extendModel);

                                    Response.Write("<script>alert('Excle表导入成功!')</script>");
                                    // CloseAndRebind runs in the browser after the page loads,
                                    // closing the dialog and refreshing its caller.
                                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                                }
                                else
                                {
                                    Response.Write("<script>alert('本次导入没有成功!')</script>");
                                }
                            }
                        }
                    }
                }
                else if (RdpAccountTime.SelectedDate == null)
                {
                    // Reached only when no file was uploaded; with neither a date nor a file,
                    // nothing has been saved.
                    Response.Write("<script>alert('到账时间和Excel导入必须选择其中一个，设置失败！')</script>");
                }
                else
                {
                    // A date was saved and no file was given, so the dialog closes at once.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
            }
            catch (Exception ex)
            {
                // The log entry is written before the message is checked, so format errors are
                // logged as well.
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter ErrorWrite = new StreamWriter(errorPath, true, Encoding.Unicode);
                ErrorWrite.WriteLine(ex.Message.ToString().Trim() + ex.ToString().Trim() + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "--------" + System.DateTime.Now);
                ErrorWrite.WriteLine("---------------------------------------------------------------------------------------------------");
                ErrorWrite.Close();
                string returnerror = "";
                // An exception whose message equals this text gets a template alert and stays on
                // the page; every other exception redirects to the error page.
                if (ex.Message.ToString().Trim() == "外部表不是预期的格式。")
                {
                    Response.Write("<script>alert('格式不正确，请使用模板文件导入！')</script>");
                }
                else
                {
                    returnerror = ex.Message.ToString().Trim() + ",请与管理员联系！";
                    Response.Redirect("../PageError.aspx?ErrorId=" + returnerror);
                }
            }
        }
        /// <summary>
        /// CancelEdit runs in the browser and saves nothing.
        /// </summary>
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// Doubles every single quote so the text fits inside a single-quoted SQL literal; a null
        /// value becomes an empty string.
        /// </summary>
        private static string SqlValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        #region Excel导入到数据库


        /// <summary>
        /// The sheet is read into one table, named by the second argument (the stored file name),
        /// and wrapped in a new DataSet so callers use Tables[0].
        /// </summary>
        public DataSet ExecleDs(string filenameurl, string table)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(ZendaVio.SRMP_BLL.Tool.ExcelFile.Read(filenameurl, table));

            return ds;

        }



        #endregion
    }
}
