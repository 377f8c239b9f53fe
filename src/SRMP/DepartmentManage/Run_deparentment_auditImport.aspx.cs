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
                BtnConfirm.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditImport_BtnConfirm");
                BtnCancel.Visible = PC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditImport_BtnCancel");

                try
                {
                    if (!IsPostBack)
                    {
                        Pe_DepartmentPeizeExtend peds = new Pe_DepartmentPeizeExtend();
                        DataSet dshowDepartment = peds.GetResult("DepartmentExtendId = '" + Convert.ToString(Request["ID"]).Replace("'", "''") + "' ", "");
                        LblCardType.Text = dshowDepartment.Tables[0].Rows[0]["TypeName"].ToString().Trim();
                        LblPrizeType.Text = dshowDepartment.Tables[0].Rows[0]["PrizeName"].ToString().Trim();
                        LblWeave.Text = dshowDepartment.Tables[0].Rows[0]["Weave"].ToString().Trim();
                        LblMonth.Text = dshowDepartment.Tables[0].Rows[0]["ExtendMonth"].ToString().Trim();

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

            if (this.File_SpecialPeople.HasFile)
            {
                string fiel = Path.GetExtension(File_SpecialPeople.FileName).ToString().Trim().ToLower();
                if (fiel != ".xls")
                {
                    Response.Write("<script>alert('只可以选择Excel文件')</script>");
                }
                else
                {
                    string file = System.DateTime.Now.ToString("yyyyMMddhhmmss") + File_SpecialPeople.FileName;
                    string path = Server.MapPath("~\\File\\" + file);
                    File_SpecialPeople.SaveAs(path);

                    DataSet dt = ExecleDs(path, file);
                    DataRow[] drttsj = dt.Tables[0].Select();
                    int number = (int)dt.Tables[0].Rows.Count;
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
                        ZendaVio.SRMP_BLL.Model.Pe_PopPrize popPrizeModel = new ZendaVio.SRMP_BLL.Model.Pe_PopPrize();
                        Pe_PopPrize pkp = new Pe_PopPrize();
                        Pe_DepartmentPeizeExtend peerm = new Pe_DepartmentPeizeExtend();
                        DataSet testaddToDepar = peerm.GetList("DepartmentExtendId = '" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");

                        Os_User ou = new Os_User();
                        Pe_PrizeCard pp = new Pe_PrizeCard();
                        Os_OrganizationalStructure bbb = new Os_OrganizationalStructure();
                        //查询到二级单位下的福利卡
                        Pe_AllPrizeExtend addTotpp = new Pe_AllPrizeExtend();
                        string AllPrizeExtendId = testaddToDepar.Tables[0].Rows[0]["PrizeExtendId"].ToString().Trim();
                        DataSet AllPrize = addTotpp.GetList("PrizeExtendId='" + AllPrizeExtendId + "'");
                        DataSet deparprize = pp.GetfiveResult("  StructureNo='" + Session["DepartmentId"].ToString().Trim() + "'  and T9.TypeNo='" + AllPrize.Tables[0].Rows[0]["CardTypeId"].ToString().Trim() + "'and State='是'");

                        //**************获取excle表格数据*****************
                        string[] str_JobNumber = new string[drttsj.Length];
                        string[] str_Money = new string[drttsj.Length];
                        string[] scoreId = new string[drttsj.Length];
                        string strC = "";
                        for (int i = 0; i < drttsj.Length; i++)
                        {
                            //验证该教师是否在本表格建立的二级单位中并且卡号存在
                            int isMainNo = 0;
                           
                            scoreId[i] = tr.CreateExcelId(i);

                            for (int j = 0; j < deparprize.Tables[0].Rows.Count; j++)
                            {
                                if (drttsj[i]["教工号"].ToString().Trim() == deparprize.Tables[0].Rows[j]["TeachersNo"].ToString().Trim() && deparprize.Tables[0].Rows[j]["CardNo"].ToString().Trim() != "")
                                {
                                    isMainNo++;
                                }
                            }
                            if (isMainNo==0)
                            {
                                strC = strC + "教工号:" + System.Web.HttpUtility.JavaScriptStringEncode(drttsj[i]["教工号"].ToString()) + "不在本部门或不存在或没有卡号\\n";
                            }
                            else
                            {
                            
                            str_JobNumber[i] = drttsj[i]["教工号"].ToString().Trim();

                            DataSet dd = pkp.GetResult("PrizeExtendId='" + AllPrizeExtendId + "'", "");
                            for (int n = 0; n < dd.Tables[0].Rows.Count; n++)
                            {
                                if (str_JobNumber[i].ToString().Trim() == dd.Tables[0].Rows[n]["TeacherId"].ToString().Trim())
                                {
                                    strC = strC + "教工号:" + System.Web.HttpUtility.JavaScriptStringEncode(drttsj[i]["教工号"].ToString()) + " 已经考核过\\n";
                                }
                            }
                            }
                            str_Money[i] = (drttsj[i]["金额"].ToString().Trim());
                        }
                        if (strC != "")
                        {
                            Response.Write("<script>alert('" + strC + "请检查！')</script>");
                            return;
                        }
                        //********************验证导入的教工号是否有重复******************
                        for (int i = 0; i < drttsj.Length - 1; i++)
                        {
                            for (int t = i + 1; t < drttsj.Length; t++)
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

                        string ifYN = pkp.Services(str_JobNumber, str_Money, scoreId, testaddToDepar.Tables[0].Rows[0]["PrizeExtendId"].ToString().Trim(), "否",Convert.ToString(Request["ID"]),drttsj.Length);

                        if (ifYN == "1")
                        {
                            //备注：以下程序为自动增加和修改部门的奖金总金额部分。

                            Pe_PopPrize tkrr = new Pe_PopPrize();
                            Pe_DepartmentPeizeExtend pedddxd = new Pe_DepartmentPeizeExtend();
                            ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend pedspzd = new ZendaVio.SRMP_BLL.Model.Pe_DepartmentPeizeExtend();
                            DataSet dds = pedddxd.GetList("DepartmentExtendId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                            DataSet ddspz = tkrr.GetList("BoonDepartmentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                            pedspzd.DepartmentExtendId = dds.Tables[0].Rows[0]["DepartmentExtendId"].ToString();
                            pedspzd.AllMoney = decimal.Parse( ddspz.Tables[0].Compute("Sum(Money)", "True").ToString());
                            pedspzd.DepartmentId = dds.Tables[0].Rows[0]["DepartmentId"].ToString();
                            pedspzd.PrizeExtendId = dds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                            pedspzd.AuditingTime = "";
                            pedspzd.Remarks = dds.Tables[0].Rows[0]["Remarks"].ToString();
                            pedspzd.AuditingState = "否";
                            pedddxd.Update(pedspzd);
                            //自动修改奖金发放总表
                            ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend dddxd = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                            DataSet d = pedddxd.GetList("PrizeExtendId='" + AllPrizeExtendId + "'");
                            dddxd.PrizeExtendId = AllPrize.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                            dddxd.PrizeTypeId = AllPrize.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                            dddxd.AccountTime = AllPrize.Tables[0].Rows[0]["AccountTime"].ToString();
                            dddxd.AllMoney = decimal.Parse(d.Tables[0].Compute("Sum(AllMoney)", "True").ToString());
                            dddxd.AuditingState = AllPrize.Tables[0].Rows[0]["AuditingState"].ToString();
                            dddxd.CardTypeId = AllPrize.Tables[0].Rows[0]["CardTypeId"].ToString();
                            dddxd.DepartmentCheck = AllPrize.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                            dddxd.ExtendMonth = AllPrize.Tables[0].Rows[0]["ExtendMonth"].ToString();
                            dddxd.Remarks = AllPrize.Tables[0].Rows[0]["Remarks"].ToString();
                            dddxd.Weave = AllPrize.Tables[0].Rows[0]["Weave"].ToString();
                            addTotpp.Update(dddxd);
                            Response.Write("<script>alert('Excle表导入成功!')</script>");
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
