/*
 * Imports per-teacher prize amounts from an uploaded .xls sheet into one department prize
 * distribution record, chosen by the ID query value. The first request shows that record's card
 * type, prize type, staffing flag and month, and closes the editor at once if the record is
 * already audited. On confirm the sheet is saved and read, then checked in turn: the header first,
 * then each row against the department's welfare cards and against prizes already recorded, then
 * for repeated teacher numbers. Only a sheet with no problems is passed to popPrizeBLL.Services.
 * After a successful import the department total is recomputed and reset to unaudited, and then
 * the overall distribution total is recomputed from all its departments.
 */
using System;
using System.Data;
using Telerik.Web.UI;
using System.Data.OleDb;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;
using SRMP;
using System.Transactions;
namespace SRMP.DepartmentManage
{
    /// <summary>
    /// 方法说明：部门奖惩导入。
    /// </summary>
    public partial class Run_deparentment_auditImport : System.Web.UI.Page
    {

        /// <summary>
        /// 方法说明：页面初始化。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is the same login gate as the other pages: the parent window goes to the login
            // page and the response ends.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass PC = new PublicClass();
                //验证编辑人是否有操作本页的权限，如么有则跳出到无权编辑页。
                Boolean rowsTrue = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditImport");
                if (rowsTrue == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                // Each button is shown according to its own permission key, separately from the
                // page-level check above.
                BtnConfirm.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditImport_BtnConfirm");
                BtnCancel.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditImport_BtnCancel");

                try
                {
                    if (!IsPostBack)
                    {
                        Pe_DepartmentPeizeExtend peds = new Pe_DepartmentPeizeExtend();
                        // Single quotes in ID are doubled before it goes into the condition text.
                        // The code reads Rows[0] directly, so an unknown ID throws, and the catch
                        // below logs the error and redirects to the error page.
                        DataSet dshowDepartment = peds.GetResult("DepartmentExtendId = '" + Convert.ToString(Request["ID"]).Replace("'", "''") + "' ", "");
                        LblCardType.Text = dshowDepartment.Tables[0].Rows[0]["TypeName"].ToString().Trim();
                        LblPrizeType.Text = dshowDepartment.Tables[0].Rows[0]["PrizeName"].ToString().Trim();
                        LblWeave.Text = dshowDepartment.Tables[0].Rows[0]["Weave"].ToString().Trim();
                        LblMonth.Text = dshowDepartment.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim();

                        // An audited record (是) cannot take an import. The user is told to cancel
                        // the audit first, and the client function CancelEdit is started when the
                        // page loads.
                        if (dshowDepartment.Tables[0].Rows[0]["AuditingState"].ToString().Trim() == "是")
                        {
                            Response.Write("<script>alert('该记录已经审核，不能进行导入操作，请取消审核！')</script>");
                            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                        }

                    }
                }
                catch (Exception xx)
                {

                    string error = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(xx.Message.ToString().Trim() + xx.ToString().Trim() + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "--------" + System.DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString().Trim() + "," + "请与管理员联系！");

                }
            }
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {

            // Without a chosen file the click does nothing.
            if (this.File_SpecialPeople.HasFile)
            {
                string fiel = Path.GetExtension(File_SpecialPeople.FileName).ToString().Trim().ToLower();
                // Only the .xls extension passes, compared in lower case, so .XLS is accepted but
                // .xlsx is not.
                if (fiel != ".xls")
                {
                    Response.Write("<script>alert('只可以选择Excel文件')</script>");
                }
                else
                {
                    // The timestamp prefix keeps repeated uploads of the same file name apart in
                    // the File folder. The same prefixed name is also passed to ExecleDs.
                    string file = System.DateTime.Now.ToString("yyyyMMddhhmmss") + File_SpecialPeople.FileName;
                    string path = Server.MapPath("~\\File\\" + file);
                    File_SpecialPeople.SaveAs(path);

                    DataSet dt = ExecleDs(path, file);
                    DataRow[] rows = dt.Tables[0].Select();
                    int number = dt.Tables[0].Rows.Count;
                    // The header is checked before the row count, so a sheet with wrong headers is
                    // reported as a template error even when it is empty. The first two columns
                    // must be named 教工号 and 金额.
                    if (dt.Tables[0].Columns[0].ToString().Trim() != "教工号" || dt.Tables[0].Columns[1].ToString().Trim() != "金额")
                    {
                        Response.Write("<script>alert('请使用正规的Excel模板!')</script>");
                    }
                    else if (number == 0)
                    {
                        Response.Write("<script>alert('Excel表为空表,无数据!')</script>");
                    }
                    else
                    {
                        ZendaVio.SRMP_BLL.DAL.Pe_PopPrize tr = new ZendaVio.SRMP_BLL.DAL.Pe_PopPrize();
                        Pe_PopPrize popPrizeBLL = new Pe_PopPrize();
                        Pe_DepartmentPeizeExtend departmentExtendBLL = new Pe_DepartmentPeizeExtend();
                        DataSet dsDepartmentExtend = departmentExtendBLL.GetList("DepartmentExtendId = '" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");

                        Pe_PrizeCard pp = new Pe_PrizeCard();
                        //查询到二级单位下的福利卡
                        Pe_AllPrizeExtend allPrizeExtendBLL = new Pe_AllPrizeExtend();
                        string AllPrizeExtendId = dsDepartmentExtend.Tables[0].Rows[0]["PrizeExtendId"].ToString().Trim();
                        DataSet AllPrize = allPrizeExtendBLL.GetList("PrizeExtendId='" + AllPrizeExtendId + "'");
                        // These are the welfare cards of the session's department whose type
                        // matches the card type of the overall distribution and whose State is 是.
                        // A teacher is accepted only if one of these rows has that teacher's
                        // number and a non-empty CardNo.
                        DataSet deparprize = pp.GetfiveResult("  StructureNo='" + Session["DepartmentId"].ToString().Trim() + "'  and T9.TypeNo='" + AllPrize.Tables[0].Rows[0]["CardTypeId"].ToString().Trim() + "'and State='是'");

                        //**************获取excle表格数据*****************
                        string[] str_JobNumber = new string[rows.Length];
                        string[] str_Money = new string[rows.Length];
                        string[] scoreId = new string[rows.Length];
                        string strC = "";
                        for (int i = 0; i < rows.Length; i++)
                        {
                            //验证该教师是否在本表格建立的二级单位中并且卡号存在
                            int isMainNo = 0;
                           
                            // An id is generated from the row index for every row, valid or not,
                            // so that scoreId stays aligned with the other arrays.
                            scoreId[i] = tr.CreateExcelId(i);

                            for (int j = 0; j < deparprize.Tables[0].Rows.Count; j++)
                            {
                                if (rows[i]["教工号"].ToString().Trim() == deparprize.Tables[0].Rows[j]["TeachersNo"].ToString().Trim() && deparprize.Tables[0].Rows[j]["CardNo"].ToString().Trim() != "")
                                {
                                    isMainNo++;
                                }
                            }
                            // A teacher with no matching card row gets a message and leaves
                            // str_JobNumber[i] null. A matched teacher is checked against prizes
                            // already recorded under the same PrizeExtendId, which are queried
                            // again for each matched row, and each earlier record adds one
                            // message.
                            if (isMainNo==0)
                            {
                                // JavaScriptStringEncode keeps a teacher number from breaking the
                                // alert's quoted string. The doubled backslash leaves \n in the
                                // script text, which the browser shows as a line break in the
                                // alert.
                                strC = strC + "教工号:" + System.Web.HttpUtility.JavaScriptStringEncode(rows[i]["教工号"].ToString()) + "不在本部门或不存在或没有卡号\\n";
                            }
                            else
                            {
                            
                            str_JobNumber[i] = rows[i]["教工号"].ToString().Trim();

                            DataSet dd = popPrizeBLL.GetResult("PrizeExtendId='" + AllPrizeExtendId + "'", "");
                            for (int n = 0; n < dd.Tables[0].Rows.Count; n++)
                            {
                                if (str_JobNumber[i].ToString().Trim() == dd.Tables[0].Rows[n]["TeacherId"].ToString().Trim())
                                {
                                    strC = strC + "教工号:" + System.Web.HttpUtility.JavaScriptStringEncode(rows[i]["教工号"].ToString()) + " 已经考核过\\n";
                                }
                            }
                            }
                            // The amount is taken as raw text for every row and is not checked
                            // here.
                            str_Money[i] = (rows[i]["金额"].ToString().Trim());
                        }
                        // Any message stops the import before the duplicate check. That check
                        // therefore runs only when every row matched, so str_JobNumber holds no
                        // nulls.
                        if (strC != "")
                        {
                            Response.Write("<script>alert('" + strC + "请检查！')</script>");
                            return;
                        }
                        //********************验证导入的教工号是否有重复******************
                        for (int i = 0; i < rows.Length - 1; i++)
                        {
                            for (int t = i + 1; t < rows.Length; t++)
                            {
                                if (str_JobNumber[t] == str_JobNumber[i])
                                {
                                    strC = strC + "教工号:" + System.Web.HttpUtility.JavaScriptStringEncode(str_JobNumber[t]) + "重复\\n";
                                }
                            }
                        }
                        if (strC != "")
                        {
                            Response.Write("<script>alert('" + strC + "请检查！')</script>");
                            return;
                        }
                        //*************************执行导入命令

                        string ifYN = popPrizeBLL.Services(str_JobNumber, str_Money, scoreId, dsDepartmentExtend.Tables[0].Rows[0]["PrizeExtendId"].ToString().Trim(), "否",Convert.ToString(Request["ID"]),rows.Length);

                        if (ifYN == "1")
                        {
                            //备注：以下程序为自动增加和修改部门的奖金总金额部分。

                            ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend departmentExtendModel = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();
                            DataSet dds = departmentExtendBLL.GetList("DepartmentExtendId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                            DataSet dsPopPrize = popPrizeBLL.GetList("BoonDepartmentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                            departmentExtendModel.DepartmentExtendId = dds.Tables[0].Rows[0]["DepartmentExtendId"].ToString();
                            // The department total is summed over all prize rows under this
                            // department record, not only the imported ones. For example, existing
                            // rows of 300 plus imported rows of 200 give 500.
                            departmentExtendModel.AllMoney = decimal.Parse( dsPopPrize.Tables[0].Compute("Sum(Money)", "True").ToString());
                            departmentExtendModel.DepartmentId = dds.Tables[0].Rows[0]["DepartmentId"].ToString();
                            departmentExtendModel.PrizeExtendId = dds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                            // Importing clears the audit time and sets the record back to
                            // unaudited (否). The other fields are copied from the stored row, so
                            // the model carries their current values.
                            departmentExtendModel.AuditingTime = "";
                            departmentExtendModel.Remarks = dds.Tables[0].Rows[0]["Remarks"].ToString();
                            departmentExtendModel.AuditingState = "否";
                            departmentExtendBLL.Update(departmentExtendModel);
                            //自动修改奖金发放总表
                            ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend allPrizeExtendModel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                            // This query must run after the department update above. That way the
                            // overall total, Sum(AllMoney) over all department records of this
                            // distribution, already includes the new department amount.
                            DataSet d = departmentExtendBLL.GetList("PrizeExtendId='" + AllPrizeExtendId + "'");
                            // Every other field of the overall record is copied from AllPrize,
                            // which was read before the import, so only AllMoney takes a new
                            // value.
                            allPrizeExtendModel.PrizeExtendId = AllPrize.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                            allPrizeExtendModel.PrizeTypeId = AllPrize.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                            allPrizeExtendModel.AccountTime = AllPrize.Tables[0].Rows[0]["AccountTime"].ToString();
                            allPrizeExtendModel.AllMoney = decimal.Parse(d.Tables[0].Compute("Sum(AllMoney)", "True").ToString());
                            allPrizeExtendModel.AuditingState = AllPrize.Tables[0].Rows[0]["AuditingState"].ToString();
                            allPrizeExtendModel.CardTypeId = AllPrize.Tables[0].Rows[0]["CardTypeId"].ToString();
                            allPrizeExtendModel.DepartmentCheck = AllPrize.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                            allPrizeExtendModel.ExtendMonth = AllPrize.Tables[0].Rows[0]["ExtendMonth"].ToString();
                            allPrizeExtendModel.Remarks = AllPrize.Tables[0].Rows[0]["Remarks"].ToString();
                            allPrizeExtendModel.Weave = AllPrize.Tables[0].Rows[0]["Weave"].ToString();
                            allPrizeExtendBLL.Update(allPrizeExtendModel);
                            Response.Write("<script>alert('Excle表导入成功!')</script>");
                            // After the success alert, the client function CloseAndRebind starts
                            // when the page loads. A Services result other than 1 leaves both
                            // totals untouched.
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
        /// <summary>
        /// Wraps the single table from ExcelFile.Read in a new DataSet, so the caller can reach it
        /// as Tables[0]. The caller passes the saved file name as the second argument.
        /// </summary>
        public DataSet ExecleDs(string filenameurl, string table)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(ZendaVio.SRMP_BLL.Tool.ExcelFile.Read(filenameurl, table));
            return ds;
        }
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling only starts the client function CancelEdit; nothing is written on the
                // server.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception xx)
            {

                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                sw.WriteLine(xx.Message.ToString().Trim() + xx.ToString().Trim() + "---------" + Convert.ToString(Session["Eo_UserLog"]).Trim() + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId" + "=" + xx.Message.ToString().Trim() + "," + "请与管理员联系！");

            }
        }
    }
}
