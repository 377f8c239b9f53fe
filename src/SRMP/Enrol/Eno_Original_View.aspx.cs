using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.IO;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Original_View : System.Web.UI.Page
    {
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Original Original = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Original();
        ZendaVio.SRMP.EnrolStudents.Model.Es_Original Originall = new ZendaVio.SRMP.EnrolStudents.Model.Es_Original();
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Fill the boxes only on first load; on a postback this would overwrite what the
                // user typed before BtnOk_Click reads it.
                if (this.IsPostBack == false)
                {
                    dateshow();
                    Originall = Original.GetModel(Convert.ToString(Request["St_OriginalId"]));
                    DataSet ds = Original.GetList("St_OriginalId = '" + SafeSql(Convert.ToString(Request["ID"])) + "'");
                    // No row for ID means nothing can be edited, so the dialog is told to cancel.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('请先选择相关数据！')</script>");
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region SafeSql 转义SQL字符串
        /// <summary>
        /// Null becomes an empty string; each single quote is doubled so the value cannot close the
        /// literal, e.g. "a'b" becomes "a''b".
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region 绑定数据
        public void dateshow()
        {
            try
            {
                DataSet ds = Original.GetList("St_OriginalId='" + SafeSql(Convert.ToString(Request["ID"])) + "'");
                // With no matching row the boxes keep their markup defaults; Page_Load handles the
                // empty case.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    TxtName.Text = ds.Tables[0].Rows[0]["St_OriginalName"].ToString();
                    txtRemarks.Text = ds.Tables[0].Rows[0]["St_OriginalRemark"].ToString();
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        #endregion

        #region 修改方法
        protected void BtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Both fields are checked after trimming, so input made only of spaces counts as
                // empty.
                if (TxtName.Text.Trim() == "")
                {
                    Response.Write("<script>alert('请输入文件名，更新失败！')</script>");
                    return;
                }
                if (txtRemarks.Text.Trim() == "")
                {
                    Response.Write("<script>alert('请输入备注内容，更新失败！')</script>");
                    return;
                }
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Original BllOriginal = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Original();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Original Model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Original();

                //查询出数据
                DataSet ds = Original.GetList("St_OriginalId='" + SafeSql(Convert.ToString(Request["ID"])) + "'");
                // The stored record supplies the id, file bytes and extension, so an edit changes
                // only name, remark and date.
                ZendaVio.SRMP.EnrolStudents.Model.Es_Original stored = BllOriginal.GetModel(Convert.ToString(Request["ID"]));

                Model.St_OriginalId = stored.St_OriginalId;
                Model.St_OriginalName = TxtName.Text;
                // The date is reset on every edit, so it records the last change rather than the
                // upload.
                Model.St_OriginalDate = DateTime.Now;
                Model.St_OriginalRemark = txtRemarks.Text;
                Model.St_OriginalFile = stored.St_OriginalFile;
                Model.St_OriginalTemp = stored.St_OriginalTemp;
                BllOriginal.Update(Model);
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region 取消方法
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                //出错后调入
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
    }
}
