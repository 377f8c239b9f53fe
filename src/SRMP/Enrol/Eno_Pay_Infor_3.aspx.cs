/*
 * Edits one charge record picked by the ID request value. The first request copies its name, date,
 * amount and invoice number into the form. The confirm handler re-reads the stored record and
 * validates the form. It then rejects an invoice number already used by another charge, or a name
 * already used under the same exam. Otherwise it overwrites the record through the business object
 * and emits the client CloseAndRebind call. Exceptions are appended to the error log before the
 * redirect to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.Data;
using System.Text.RegularExpressions;
using ZendaVio.SRMP.EnrolStudents.Model;
using ZendaVio.SRMP.EnrolStudents.DAL;
using System.IO;
using System.Text;

namespace SRMP.Enrol
{
    public partial class Eno_Pay_Infor_3 : System.Web.UI.Page
    {
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge bllCharge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
        /// <summary>
        /// Filled and saved only in the confirm handler; each request gets a fresh page instance,
        /// so nothing carries over from the load.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.Model.Es_Charge model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Charge();
        ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge dal = new ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student bllStudent = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the first request, so edits posted back are not
            // overwritten by stored values.
            if (!IsPostBack)
            {
                 datashow();
            }
        }

        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void datashow()
        {
            try
            {
                // Request["ID"] searches the query string, form, cookies and server variables;
                // Convert.ToString turns a missing value into an empty string.
                DataSet dsCharg = bllCharge.GetList("St_ChargeId='" + SqlQuote(Convert.ToString(Request["ID"])) + "'");
                // Rows[0] is read here before the row count is checked, so an unknown ID throws
                // and ends in the catch block rather than leaving the form blank.
                DataSet sdf = bllStudent.GetList("St_Exam='" + dsCharg.Tables[0].Rows[0]["St_ChargeExam"].ToString() + "'");
                if (dsCharg.Tables[0].Rows.Count != 0)
                {
                    txtPayName.Text = dsCharg.Tables[0].Rows[0]["St_ChargeNames"].ToString();
                    dtpPayTime.SelectedDate = Convert.ToDateTime(dsCharg.Tables[0].Rows[0]["St_ChargeTime"]);
                    txtPay.Text = dsCharg.Tables[0].Rows[0]["St_Charge"].ToString();
                    txtPayInvo.Text = dsCharg.Tables[0].Rows[0]["St_ChargeNum"].ToString();
                 
                }
            }
            catch (Exception er)
            {
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter sw = new StreamWriter(str, true, Encoding.Unicode);
                sw.WriteLine(er.Message.ToString() + er.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + er.Message.ToString() + ",请与管理员联系！");
                return;

            }
        }

        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            // Cancel emits the client CancelEdit call without touching the record.
            ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CancelEdit();", true);
        }
        protected void btnTab1Confirm0_Click(object sender, EventArgs e)
        {
            try
            {
                string NewPayInvo = "";
                string NewPayName = "";
                string NewStudentsMoneyExtent = "";
                string AdjustFee = "";
                string ddd = "";

                // Filter for charges under the exam given by IDD that already carry the entered
                // name; both values are quote-escaped.
                ddd +="  St_ChargeExam = '"+SqlQuote(Convert.ToString(Request["IDD"]))+"'";
                ddd += "  and  St_ChargeNames='" + SqlQuote(txtPayName.Text.ToString()) + "'";

                // dsp is the stored record being edited, ddf any charge with the entered invoice
                // number and ddg the name clashes from the filter above; all are read before the
                // form is validated.
                DataSet dsp = bllCharge.GetList("St_ChargeId='" + SqlQuote(Convert.ToString(Request["ID"])) + "'");
                DataSet ddf = bllCharge.GetList("St_ChargeNum='" + SqlQuote(txtPayInvo.Text.ToString()) + "'");
                DataSet ddg = bllCharge.GetList(ddd);

                ZendaVio.SRMP.EnrolStudents.Model.Es_Student modelstudent = new ZendaVio.SRMP.EnrolStudents.Model.Es_Student();
                // Needs a student row for the charge's exam; without one Rows[0] throws and the
                // catch block handles it.
                DataSet sdf = bllStudent.GetList("St_Exam='" + dsp.Tables[0].Rows[0]["St_ChargeExam"].ToString() + "'");
                // The stored invoice number and name are kept so the duplicate checks below can
                // skip a value the user did not change.
                NewPayInvo = dsp.Tables[0].Rows[0]["St_ChargeNum"].ToString();
                NewPayName = dsp.Tables[0].Rows[0]["St_ChargeNames"].ToString();
                NewStudentsMoneyExtent = sdf.Tables[0].Rows[0]["St_Actual"].ToString();
                AdjustFee = dsp.Tables[0].Rows[0]["St_Charge"].ToString();

                // Checks run in the order name, amount, invoice, date, then format; the first
                // failure alerts and returns without saving.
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
                if (txtPayInvo.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('缴费发票不能为空！')</script>");

                    return;
                }
                if (dtpPayTime.SelectedDate == null)
                {
                    Response.Write("<script>window.alert('缴费时间不能为空！');</script>");

                    return;
                }
                // Only digits are accepted: 150 passes, while 150.5, -20 or 1,000 fail; an empty
                // string would match, but the empty check above has already returned.
                bool _result = Regex.IsMatch(txtPay.Text.Trim(), @"^[0-9]*$");
                if (!_result)
                {
                    Response.Write("<script>window.alert('缴费金额输入有误，请重新输入');</script>");
                    return;
                }
                // An unchanged invoice number is not tested, because ddf would then contain the
                // record itself. Editing A100 to A101 while another charge holds A101 fails, while
                // keeping A100 passes.
                if (txtPayInvo.Text != NewPayInvo)
                {
                    if (ddf.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('缴费发票号已存在，请重新输入')</script>");
                        return;
                    }
                }

                // Same pattern for the name, but the clash search is limited to the exam from IDD.
                if (txtPayName.Text != NewPayName)
                {
                    if (ddg.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('缴费名称已存在，请重新输入')</script>");
                        return;
                    }
                }

                // Exam and sort are copied from the stored row, so this form cannot change them;
                // amount, name and invoice are stored trimmed.
                model.St_ChargeId = Convert.ToString(Request["ID"]);
                model.St_ChargeExam = dsp.Tables[0].Rows[0]["St_ChargeExam"].ToString();
                model.St_Charge = txtPay.Text.Trim();
                model.St_ChargeSort = dsp.Tables[0].Rows[0]["St_ChargeSort"].ToString();
                model.St_ChargeNames = txtPayName.Text.Trim();
                model.St_ChargeNum = txtPayInvo.Text.Trim();
                // SelectedDate was checked for null above, so .Value holds a date here.
                model.St_ChargeTime = dtpPayTime.SelectedDate.Value; 
                bllCharge.Update(model);
                // Reached only if Update returns without throwing.
                ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception er)
            {

                // Same error log format and redirect as the load handler.
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter sw = new StreamWriter(str, true, Encoding.Unicode);
                //格式
                sw.WriteLine(er.Message.ToString() + er.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + er.Message.ToString() + ",请与管理员联系！");
                return;
            }

        }
    }
}
