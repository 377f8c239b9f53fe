/*
 * Edits the one term named by the ID query value, after checking login and the page permission.
 * The first load fills the form from that term's row. Confirm saves the form, but refuses to set
 * the state to "1" while another term already has state "1", and keeps the stored state instead.
 * Each button ends by registering a client script for the hosting window to run: CloseAndRebind
 * after a save, CancelEdit otherwise.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;

namespace SRMP.GL
{
    public class Run_term_info : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Label lblYear;
        protected TextBox txtTerm;
        protected DropDownList dropState;
        protected Telerik.Web.UI.RadDatePicker rdpTimeS;
        protected Telerik.Web.UI.RadDatePicker rdpTimeD;
        protected Button btnConfirm;
        protected Button btnOut;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in user, the page alerts, sends the parent window to the login page,
            // and Response.End stops the request before anything below runs.
            if (Session["Eo_UserLog"] == null)// session 回话
            {
                Response.Write("<script>alert('请先登录！')</script>");//页面弹出对话框提示内容
                Response.Write("<script>window.parent.location='../login.aspx'</script>");//页面跳转
                Response.End();

            }
            else
            {
                PublicClass PuC = new PublicClass(); //权限类
                bool ss;
                // PublicMuster receives the user's permission string from Session and a permission
                // key. A false result sends the user to the error page.
                ss = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term_info");
                if (ss == false)
                {
                    Response.Redirect("../PageError.aspx");// 页面跳转;
                }
                else
                {
                    // Each button has its own permission key and is hidden when the user lacks it.
                    // This runs on every request, including postbacks.
                    btnConfirm.Visible = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term_info_btnConfirm");
                    btnOut.Visible = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_term_info_btnOut");
                    try
                    {
                        if (!IsPostBack) //! 取反 如果不是第一次加载页面
                        {
                            ZendaVio.SRMP_BLL.BLL.Eo_Term term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                            ZendaVio.SRMP_BLL.Model.Eo_Term term1 = new ZendaVio.SRMP_BLL.Model.Eo_Term();
                            // Convert.ToString turns a missing ID into an empty string, and quotes
                            // are doubled before the value is placed in the filter.
                            DataSet ds = term.GetList("Eo_TermId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");  // 返回数据

                            // Rows[0] assumes the ID matched a row. With no match it throws, and
                            // the catch below logs the error and redirects.
                            txtTerm.Text = ds.Tables[0].Rows[0]["Eo_TermName"].ToString();
                            dropState.SelectedValue = ds.Tables[0].Rows[0]["Eo_TermState"].ToString();
                            rdpTimeS.SelectedDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["Eo_TermStart"].ToString());
                            rdpTimeD.SelectedDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["Eo_TermEnd"].ToString());
                        }
                    }
                    catch (Exception errer)// 捕获错误
                    {
                        // Logs the message, the exception, the user and the time to a Unicode file
                        // one folder up, then redirects with the message in the query string.
                        string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                        using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                        sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");//跳转到错误页面
                    }
                }
            }
        }

        //保存学期信息
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            
            try
            {
                DataColumn pts = new DataColumn("StateName");

                ZendaVio.SRMP_BLL.BLL.Eo_Term term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                // The stored row is loaded so that its original state can be put back if the new
                // state is refused.
                DataSet ds = term.GetList("Eo_TermId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");  // 返回数据
                ds.Tables[0].Columns.Add(pts);
                
                ZendaVio.SRMP_BLL.Model.Eo_Term term2 = new ZendaVio.SRMP_BLL.Model.Eo_Term();
                term2.Eo_TermId = Convert.ToString(Request["ID"]);
                term2.Eo_TermName = txtTerm.Text.Trim();
                term2.Eo_TermState = dropState.SelectedValue;
                term2.Eo_TermStart = rdpTimeS.SelectedDate;
                term2.Eo_TermEnd = rdpTimeD.SelectedDate;

                // Finds other terms already in state 1, leaving out the term being edited, so
                // re-saving the open term as open is still allowed.
                DataSet ds1 = term.GetList("Eo_TermState=1 and Eo_TermId<>?", Convert.ToString(Request["ID"]));
                if (dropState.SelectedValue == "1")
                {
                    // Example: if another term is open and the user picks state 1 here, the alert
                    // shows and the state falls back to the stored value. Update is then skipped
                    // and CancelEdit runs.
                    if (ds1.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>alert('只能有一个学期是开的，请关闭其他学期，再进行设置！')</script>");
                        term2.Eo_TermState = ds.Tables[0].Rows[0]["Eo_TermState"].ToString();
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    }
                    else
                    {
                        term2.Eo_TermState = dropState.SelectedValue;
                        // The script is registered before Update runs. If Update throws, the catch
                        // redirects and the script is never sent.
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                        term.Update(term2);
                    }
                }
                else
                {
                    // Any state other than 1 is saved without the one-open-term check.
                    term2.Eo_TermState = dropState.SelectedValue;
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                    term.Update(term2);
                }
                  
            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");//跳转到错误页面
            }
        }

        // 关闭窗口
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Only registers CancelEdit; nothing is saved.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
