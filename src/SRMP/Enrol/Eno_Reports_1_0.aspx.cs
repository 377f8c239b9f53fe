/*
 * Shows one student's enrolment details, read-only. On the first request datashow fetches, through
 * GetstuList, the student whose id is the ID request value. It copies columns of the first
 * returned row into labels: identity, fees, exam scores, specialty names, school details and two
 * parent contacts. The cancel button only emits the client CancelEdit call. Failures are appended
 * to the error log with the session user and the time, and the user is then redirected to the
 * error page.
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
using ZendaVio.SRMP_BLL;
using System.Text;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_1_0 : System.Web.UI.Page
    {
        /// <summary>
        /// Business object whose GetstuList supplies every displayed column.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student student = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality spe = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass speclass = new ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Filled only on the first request; a postback does not query the student again.
                if (!IsPostBack)
                {
                    datashow();
                }
            }
            catch (Exception er)
            {
                // Log entry: message, full exception text, session user and time, then a separator
                // line; the file is opened in append mode as Unicode.
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter stew = new StreamWriter(str, true, Encoding.Unicode);
                stew.WriteLine(er.Message.ToString() + er.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stew.WriteLine("---------------------------------------------------------------------------------------------------");
                stew.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + er.Message.ToString() + ",请与管理员联系！");
                return;
            }
        }

        //取消编辑
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Emits the client CancelEdit call; nothing on the server changes.
            ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// Doubles single quotes so the id fits inside a quoted literal, e.g. a'b becomes a''b;
        /// null passes through unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void datashow()
        {
            try
            {
                // The filter names the id column as stu1.St_StudentId, so it depends on
                // GetstuList's query exposing the student table under the alias stu1.
                DataSet sdt = student.GetstuList("stu1.St_StudentId='" + SqlQuote(Convert.ToString(Request["ID"])) + "'");
                // If no student matches, the labels keep whatever the markup gives them and no
                // error is shown.
                if (sdt.Tables[0].Rows.Count != 0)
                {
                    // Only the first row is used; a database null (DBNull) converts to an empty
                    // string, so missing data shows as a blank label.
                    lblName.Text = sdt.Tables[0].Rows[0]["St_Name"].ToString();
                    lblSex.Text = sdt.Tables[0].Rows[0]["St_Sex"].ToString();
                    lblFees.Text = sdt.Tables[0].Rows[0]["St_Charge_All"].ToString();
                    lblExam.Text = sdt.Tables[0].Rows[0]["St_Exam"].ToString();
                    lblID.Text = sdt.Tables[0].Rows[0]["St_IdentityCard"].ToString();
                    lblAccommodation.Text = sdt.Tables[0].Rows[0]["St_Live"].ToString();
                    lblTotal.Text = sdt.Tables[0].Rows[0]["St_GradeAll"].ToString();
                    lblLanguages.Text = sdt.Tables[0].Rows[0]["St_GradeChinese"].ToString();
                    lblMath.Text = sdt.Tables[0].Rows[0]["St_GradeMath"].ToString();
                    lblEnglish.Text = sdt.Tables[0].Rows[0]["St_GradeEnglish"].ToString();
                    lblPhysics.Text = sdt.Tables[0].Rows[0]["St_GradePhysics"].ToString();
                    // Column names are spelled exactly as in the result set (St_GradeChymist,
                    // St_GradeHistroy); a name absent from it makes the row indexer throw
                    // ArgumentException, which lands in the catch block.
                    lblChemistry.Text = sdt.Tables[0].Rows[0]["St_GradeChymist"].ToString();
                    lblPolitical.Text = sdt.Tables[0].Rows[0]["St_GradePolity"].ToString();
                    lblHistroy.Text = sdt.Tables[0].Rows[0]["St_GradeHistroy"].ToString();
                    lblAdd.Text = sdt.Tables[0].Rows[0]["St_GradeOther"].ToString();
                    lblSpeciality.Text= sdt.Tables[0].Rows[0]["St_SpecialityClassName"].ToString();  
                    // speclass and spe are separate result columns shown beside the class and
                    // specialty names; like every other column read here, they must exist in the
                    // query result.
                    lblSpeciality0.Text = sdt.Tables[0].Rows[0]["speclass"].ToString();
                    lblProfessional.Text = sdt.Tables[0].Rows[0]["St_SpecialityName"].ToString();
                    lblProfessional0.Text = sdt.Tables[0].Rows[0]["spe"].ToString(); 
                    lblarea.Text = sdt.Tables[0].Rows[0]["St_AreaName"].ToString();
                    lblSchoolLog.Text = sdt.Tables[0].Rows[0]["St_SchoolLog"].ToString();
                    lblInterests.Text = sdt.Tables[0].Rows[0]["St_Long"].ToString();
                    lblFace.Text = sdt.Tables[0].Rows[0]["St_GoverFace"].ToString();
                    lblSchoolNotes.Text = sdt.Tables[0].Rows[0]["St_School_Remarks"].ToString();
                    // The St_Parent* columns fill the first contact set and the St_Parents*
                    // columns fill the second.
                    lblTitle1.Text = sdt.Tables[0].Rows[0]["St_ParentAppellation"].ToString();
                    lblPhone1.Text = sdt.Tables[0].Rows[0]["St_ParentPhone"].ToString();
                    lblName1.Text = sdt.Tables[0].Rows[0]["St_ParentName"].ToString();
                    lblWork1.Text = sdt.Tables[0].Rows[0]["St_ParentWork"].ToString();
                    lblTitle2.Text = sdt.Tables[0].Rows[0]["St_ParentsAppellation"].ToString();
                    lblPhone2.Text = sdt.Tables[0].Rows[0]["St_ParentsPhone"].ToString();
                    lblName2.Text = sdt.Tables[0].Rows[0]["St_ParentsName"].ToString();
                    lblWork2.Text = sdt.Tables[0].Rows[0]["St_ParentsWork"].ToString();
                    lblPost.Text = sdt.Tables[0].Rows[0]["St_Code"].ToString();
                    lblTelephone.Text = sdt.Tables[0].Rows[0]["St_Phone"].ToString();
                }
            }
            catch (Exception er )
            {

                // The redirect carries the exception message to the error page as ErrorId.
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter stew = new StreamWriter(str, true, Encoding.Unicode);
                stew.WriteLine(er.Message.ToString() + er.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stew.WriteLine("---------------------------------------------------------------------------------------------------");
                stew.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + er.Message.ToString() + ",请与管理员联系！");
                return;


            }
        }
    }
}
