/*
 * Records a new charge for the exam whose id arrives in the IDD query value. On the first request
 * the date picker is preset to the current time. btnOk then validates the form and refuses an
 * invoice number already on file or a name already used for this exam. It numbers the new charge
 * one past the exam's last charge, adds it, and asks the browser to run CloseAndRebind(). Failures
 * are appended to UserError.txt with the user's login, and the browser is redirected to the shared
 * error page carrying the exception message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.Data.SqlClient;
using Telerik.Web.UI;
using ZendaVio.SRMP.EnrolStudents.DAL;
using ZendaVio.SRMP.EnrolStudents.Model;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Data.OleDb;

namespace SRMP.Enrol
{
    public partial class Eno_Pay_Infor_2 : System.Web.UI.Page
    {
        /// <summary>
        /// Business objects created with each page instance, so every request gets its own; the
        /// handlers below reuse them for student and charge queries.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student bllStudent = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge bllCharge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
        
       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadCha();
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void LoadCha()
        {
            try
            {
                DataSet ds = bllCharge.GetList("St_ChargeExam='" + SqlText(Convert.ToString(Request["IDD"])) + "'");
                // Defaults the payment date to the server's current date and time.
                dtpPayTime.DbSelectedDate = DateTime.Now.ToString();
            }

            catch (Exception r)
            {
                // The log sits one folder above this page and is opened in append mode with
                // Unicode encoding; each entry holds the message, the full exception text, the
                // login from session and a timestamp, then a separator line.
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {//关闭
            // Queues the client-side CancelEdit() call to run when the returned page loads.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        protected void btnOk_Click(object sender, EventArgs e)
        {
            string sqlwhere = "";
            // Duplicate-name filter: same exam and same charge name.
            sqlwhere += "  St_ChargeExam = '" + SqlText(Convert.ToString(Request["IDD"])) + "'";
            sqlwhere += "  and  St_ChargeNames='" + SqlText(txtPayName.Text.ToString()) + "'";

            // All four lookups run before any field is checked; dsStu supplies the exam id stored
            // on the new charge and dsCharge supplies the last sort number.
            DataSet dsStu = bllStudent.BaStuList("St_Exam='" + SqlText(Convert.ToString(Request["IDD"])) + "'");
            DataSet dsCharge = bllCharge.GetList("St_ChargeExam='" + SqlText(Convert.ToString(Request["IDD"])) + "'");
            DataSet dsnum = bllCharge.GetList("St_ChargeNum = '" + SqlText(txtPayInvo.Text.ToString()) + "'");
            DataSet dsName = bllCharge.GetList(sqlwhere);
                try
                {
                    if (txtPayName.Text.ToString().Trim() == "")
                    {
                        Response.Write("<script>window.alert('缴费名称不能为空！')</script>");
                        return;
                    }
                    if (txtPay.Text.ToString().Trim() == "")
                    {
                        Response.Write("<script>window.alert('缴费金额不能为空！')</script>");
                        return;
                    }
                    // Only digits are accepted, so 120 passes while 12.5 or -3 are rejected; an
                    // empty value would match the pattern but was already refused above.
                    bool isNum11 = System.Text.RegularExpressions.Regex.IsMatch(txtPay.Text.Trim(), @"^[0-9]*$");
                    if (isNum11 == false)
                    {
                        Response.Write("<script>window.alert('缴费金额输入有误，请重新输入');</script>");
                        return;
                    }
                    if (txtPayInvo.Text.ToString().Trim() == "")
                    {
                        Response.Write("<script>window.alert('缴费发票不能为空！')</script>");
                        return;
                    }
                    if (!dtpPayTime.SelectedDate.HasValue || dtpPayTime.SelectedDate.Value.Date.ToString().Trim() == "")
                    {
                        Response.Write("<script>window.alert('缴费时间不能为空！');</script>");
                        return;
                    }

                    // Invoice numbers are checked against every charge regardless of exam, while
                    // names are only checked within this exam.
                    if (dsnum.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('缴费发票号已存在，请重新输入')</script>");
                        return;
                    }
                    if (dsName.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('缴费名称已存在，请重新输入')</script>");
                        return;
                    }

                    ZendaVio.SRMP.EnrolStudents.Model.Es_Charge mcharge = new ZendaVio.SRMP.EnrolStudents.Model.Es_Charge();
                    ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge dalCharge = new ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge();
                    mcharge.St_ChargeId = dalCharge.CreateId();
                    if (dsCharge.Tables[0].Rows.Count != 0)
                    {
                        // The next sort is the last returned row's St_ChargeSort plus one, e.g. a
                        // last row of 3 gives 4, so it depends on the row order GetList returns; a
                        // non-numeric value makes int.Parse throw into the catch.
                        mcharge.St_ChargeSort = (int.Parse(dsCharge.Tables[0].Rows[(dsCharge.Tables[0].Rows.Count - 1)]["St_ChargeSort"].ToString()) + 1).ToString();
                    }
                    else if (dsCharge.Tables[0].Rows.Count == 0)
                    {
                        mcharge.St_ChargeSort = "1";
                    }
                    mcharge.St_ChargeNames = txtPayName.Text.Trim();
                    // Taken from the first student row for this exam, so an exam with no students
                    // throws here and ends on the error page.
                    mcharge.St_ChargeExam = dsStu.Tables[0].Rows[0]["St_Exam"].ToString();
                    mcharge.St_Charge = txtPay.Text.Trim();
                    mcharge.St_ChargeNum = txtPayInvo.Text.Trim();
                    mcharge.St_ChargeTime = dtpPayTime.SelectedDate.Value;

                    bllCharge.Add(mcharge);

                    // Asks the browser to run CloseAndRebind() once the postback response loads.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                catch (Exception r)
                {
                    string b = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
                }
            
        }
    }
}
