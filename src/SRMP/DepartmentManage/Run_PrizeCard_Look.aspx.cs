/*
 * Shows one prize-card record chosen by the Id request value and lets the user change only its
 * card number and remarks. Page_Load first requires a logged-in session and the page permission.
 * It then sets each button's visibility from that button's own permission and fills the controls
 * through datashow on the first request only. btnSure_Click reads the stored row again and copies
 * its teacher, type and state values into the model unchanged. It takes the card number and
 * remarks from the text boxes, updates the record and asks the client page to close and rebind.
 * Exceptions are appended to UserError.txt and end in a redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;

namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_Look : System.Web.UI.Page
    {
        /// <summary>
        /// card is the business-layer object that both reads the record and writes it back.
        /// modelcard is filled in btnSure_Click and handed to Update.
        /// </summary>
        ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard card = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard();
        ZendaVio.SRMP_BLL.Model.Pe_PrizeCard modelcard = new ZendaVio.SRMP_BLL.Model.Pe_PrizeCard();
        ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher teacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
        ZendaVio.SRMP_BLL.Model.Os_StructureTeacher modelcher = new ZendaVio.SRMP_BLL.Model.Os_StructureTeacher();
        ZendaVio.SRMP_BLL.BLL.Os_User user = new ZendaVio.SRMP_BLL.BLL.Os_User();
        ZendaVio.SRMP_BLL.Model.Os_User modeluser = new ZendaVio.SRMP_BLL.Model.Os_User();
        protected void Page_Load(object sender, EventArgs e)
        {
            //如果没有登录，提示并跳转到登录页面
            if (Session["Eo_UserLog"] == null)
            {
                // Without a login, the response is a script that alerts and sends the parent
                // window to the login page. Response.End then stops the page so nothing below
                // runs.
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();

            }
            else
            {
                PublicClass publicclass = new PublicClass();

                //如果没有此权限，跳转到PageError.aspx错误页面
                if (!publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Look"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Visibility is set on every request, postbacks included, each button by its
                    // own permission key, so a user may view the record without being able to save
                    // it.
                    this.btnSure.Visible = publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Look_btnSure");
                    this.btnCancel.Visible = publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Look_btnCancel");
                  
                    // datashow must run only on the first request. On the postback from btnSure it
                    // would overwrite the edited card number and remarks with the stored values
                    // before the click handler reads them.
                    if (!IsPostBack)
                    {

                        datashow();
                    }
                }
            }
        }
        protected void datashow()
        {
            // Single quotes in Id are doubled so the value stays inside the quoted literal of the
            // filter text, and a missing Id becomes an empty string.
            DataSet ds = card.GetfiveResult("Id='" + (Request["Id"] ?? "").Replace("'", "''") + "'");
            try
            {
                // With no matching row, the controls keep their markup values and no error is
                // raised; when several rows match, only the first is shown.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    lblTeacherNo.Text = ds.Tables[0].Rows[0]["TeachersNo"].ToString();
                    lblTeacherName.Text = ds.Tables[0].Rows[0]["Eo_UserName"].ToString();
                    lblDepartment.Text = ds.Tables[0].Rows[0]["StructureName"].ToString();
                    lblWeave.Text = ds.Tables[0].Rows[0]["Eo_UserWeave"].ToString();
                    lblCardType.Text = ds.Tables[0].Rows[0]["TypeName"].ToString();
                    txtCardNum.Text = ds.Tables[0].Rows[0]["CardNo"].ToString();
                    txtRemark.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
                }

            }
            catch (Exception ex)
            {
                // The log file sits one folder above this page and is opened for appending in
                // Unicode. Each entry holds the message, the full exception text, the user's login
                // and the time, then a separator line.
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // The row is read again so that TeachersNo, TypeNo and State reach Update with
                // their stored values rather than empty ones. If no row matches, Rows[0] throws
                // and the catch logs it and redirects.
                DataSet ds = card.GetList("Id='" + (Request["Id"] ?? "").Replace("'", "''") + "'");
                modelcard.Id = Convert.ToString(Request["Id"]);
                modelcard.TeachersNo = ds.Tables[0].Rows[0]["TeachersNo"].ToString();
                modelcard.TypeNo = ds.Tables[0].Rows[0]["TypeNo"].ToString();
                modelcard.State = ds.Tables[0].Rows[0]["State"].ToString();
                // Only these two values come from user input.
                modelcard.CardNo = txtCardNum.Text;
                modelcard.Remarks = txtRemark.Text;
                card.Update(modelcard);
                // CloseAndRebind is registered only after Update returns, so a failed update never
                // closes the dialog.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
