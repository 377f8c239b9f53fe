/*
 * Edits the Money of one Pe_PopPrize row, picked by the ID request value, and keeps its parent
 * Pe_AllPrizeExtend total in step. Page_Load checks login and permission, then on the first
 * request fills the name and amount boxes. It warns and closes the editor when the parent record
 * is already audited. BtnConfirm_Click writes the new amount back along with the row's other
 * stored fields. It then recomputes the parent's AllMoney as the sum of Money over every
 * Pe_PopPrize row sharing its PrizeExtendId, and writes the parent back with its other fields
 * copied as read. The child update has to run before that sum so the total includes the new
 * amount.
 */
using Microsoft.Office.Interop.Excel;
using ZendaVio.SRMP.EnrolStudents;
using ZendaVio.SRMP_BLL.Model;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Excel = Microsoft.Office.Interop.Excel;

namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_SpecialUpdate : System.Web.UI.Page //更新特殊人员
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否正确登陆

            if (Session["Eo_UserLog"] == null)
            {
                // Without a login the page alerts, points the parent window at the login page and
                // ends the request before the permission check.
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                //权限验证
                ZendaVio.SRMP_BLL.PublicClass testMuster = new ZendaVio.SRMP_BLL.PublicClass();
                // Page permission must be granted first. The two buttons are then shown or hidden
                // by their own permission keys.
                if (testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_SpecialUpdate") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    //权限验证
                    BtnConfirm.Visible = testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_SpecialUpdate_BtnConfirm");
                    BtnCancel.Visible = testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_SpecialUpdate_BtnCancel");
                    try
                    {
                        if (IsPostBack == false)
                        {
                            ZendaVio.SRMP_BLL.BLL.Pe_PopPrize xbll = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                            // The ID becomes a quoted SQL literal with quotes doubled. A missing
                            // ID searches for PrizeId=''.
                            DataSet ds = xbll.GetResult("PrizeId='" + (Convert.ToString(Request["ID"]) ?? "").Replace("'", "''") + "'", "");
                            // With no matching row the editor is closed on the client, and return
                            // skips filling the boxes.
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                Response.Write("<script>alert('请先选择相关数据！')</script>");
                                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                                return;
                            }
                            // Only the first row is used. The teacher id is shown in a label, and
                            // the name and amount go into editable boxes.
                            LblTeacherId.Text = ds.Tables[0].Rows[0]["TeacherId"].ToString();
                            TxtName.Text = ds.Tables[0].Rows[0]["Eo_UserName"].ToString();
                            TxtMoney.Text = ds.Tables[0].Rows[0]["Money"].ToString();
                            this.Page.Title = TxtName.Text + " — 调整";
                            ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend xbll_1 = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                            // The parent record is found through the PrizeExtendId stored on this
                            // row. If none exists, Rows[0] throws and the catch logs and
                            // redirects.
                            DataSet ds_1 = xbll_1.GetList("PrizeExtendId = '" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "' ");
                            // A parent whose AuditingState is 是 is locked for adjustment. The user
                            // is alerted and the client CancelEdit script closes the editor,
                            // although the boxes have already been filled.
                            if (ds_1.Tables[0].Rows[0]["AuditingState"].ToString() == "是")
                            {
                                Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                            }
                        }
                    }
                    catch (Exception ae)
                    {
                        string localPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter fs = new StreamWriter(localPath, true, Encoding.Unicode);
                        fs.WriteLine(ae.Message.ToString() + ae.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        fs.WriteLine("---------------------------------------------------------------------------------------------------");
                        fs.Close();//关闭资源 
                        Response.Redirect("../PageError.aspx?ErrorId=" + ae.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)//确定按钮
        {
            try
            {
                // A blank or whitespace-only name or amount stops the save with an alert, before
                // anything is read or written.
                if (TxtName.Text.Trim() == "")
                {
                    Response.Write("<script>alert('请输入姓名，更新失败！')</script>");
                    return;
                }
                if (TxtMoney.Text.Trim() == "")
                {
                    Response.Write("<script>alert('请输入金额，更新失败！')</script>");
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize popBLL = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                ZendaVio.SRMP_BLL.Model.Pe_PopPrize popModel = new ZendaVio.SRMP_BLL.Model.Pe_PopPrize();
                // The row is read again by ID, and only Money comes from the form. The other
                // fields are written back as stored, so the name box is checked for emptiness but
                // its text is not saved.
                DataSet ds = popBLL.GetResult("PrizeId='" + (Convert.ToString(Request["ID"]) ?? "").Replace("'", "''") + "'", "");
                popModel.BoonDepartmentId = ds.Tables[0].Rows[0]["BoonDepartmentId"].ToString();
                // Parsed with the server's current culture. Text such as 12a throws and ends in
                // the catch with nothing saved.
                popModel.Money = decimal.Parse(TxtMoney.Text.ToString());
                popModel.PrizeExtendId = ds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                popModel.PrizeId = Convert.ToString(Request["ID"]);
                popModel.Remarks = ds.Tables[0].Rows[0]["Remarks"].ToString();
                popModel.TeacherId = ds.Tables[0].Rows[0]["TeacherId"].ToString();
                popModel.SpecialPeople = ds.Tables[0].Rows[0]["SpecialPeople"].ToString();
                // Must run before the sum below, or the parent total would still include the old
                // amount.
                popBLL.Update(popModel);
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend xbll = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend xmodel = new ZendaVio.SRMP_BLL.Model.Pe_AllPrizeExtend();
                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize popBLL_1 = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                DataSet ds_1 = xbll.GetList("PrizeExtendId='" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");
                DataSet sum = popBLL_1.GetList("PrizeExtendId='" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString() + "'");
                xmodel.PrizeExtendId = ds_1.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                xmodel.PrizeTypeId = ds_1.Tables[0].Rows[0]["PrizeTypeId"].ToString();
                xmodel.AccountTime = ds_1.Tables[0].Rows[0]["AccountTime"].ToString();
                // The filter True matches every row, so with child amounts 100 and 250.5 the
                // parent AllMoney becomes 350.5.
                xmodel.AllMoney = decimal.Parse(sum.Tables[0].Compute("Sum(Money)", "True").ToString());
                // Apart from AllMoney, the parent fields set here are copied from the stored row,
                // so Update keeps their values.
                xmodel.AuditingState = ds_1.Tables[0].Rows[0]["AuditingState"].ToString();
                xmodel.CardTypeId = ds_1.Tables[0].Rows[0]["CardTypeId"].ToString();
                xmodel.DepartmentCheck = ds_1.Tables[0].Rows[0]["DepartmentCheck"].ToString();
                xmodel.ExtendMonth = ds_1.Tables[0].Rows[0]["ExtendMonth"].ToString();
                xmodel.Remarks = ds_1.Tables[0].Rows[0]["Remarks"].ToString();
                xmodel.Weave = ds_1.Tables[0].Rows[0]["Weave"].ToString();
                xbll.Update(xmodel);
                // After both updates, the client CloseAndRebind function runs once the response
                // reaches the browser.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);// 执行前台代码 
            }
            catch (Exception ae)
            {
                string localPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter fs = new StreamWriter(localPath, true, Encoding.Unicode);
                fs.WriteLine(ae.Message.ToString() + ae.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                fs.WriteLine("---------------------------------------------------------------------------------------------------");
                fs.Close();//关闭资源 
                Response.Redirect("../PageError.aspx?ErrorId=" + ae.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)//取消按钮
        {
            // Closes the editor on the client without saving anything.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);// 执行前台代码    
        }
    }
}
