/*
 * Loads one class record, chosen by the IDD request value, into an edit form and saves the edited
 * name, remark and state back through the class business layer. Page_Load fills the form only on
 * the first request, so typed edits survive the confirm postback. BtnConfirm_Click then rereads
 * the stored row and compares the form against it. A rename is allowed only when the class belongs
 * to the active year and no class already uses the new name. Every handler writes failures to a
 * shared UserError.txt log and redirects to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;


namespace SRMP.Enrol
{
    public partial class Eno_Base_13 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Skipping postbacks matters here: rebinding would overwrite the user's edits with
                // the stored values before BtnConfirm_Click reads the text boxes.
                if (!IsPostBack)
                {
                    BoundData();
                }
            }
            catch (Exception ex)
            {
                // The log sits one folder above this page and the writer appends in UTF-16. Each
                // entry holds the message, the full exception text, the Eo_UserLog session value
                // and the time, followed by a separator line.
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        private void BoundData()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class Es_Class = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                // Doubling single quotes keeps the id inside the SQL literal, and a missing IDD
                // becomes an empty string.
                DataSet ES_Class = Es_Class.GetList("St_ClassId='" + (Convert.ToString(Request["IDD"]) ?? "").Replace("'", "''") + "'");
                // Row 0 is read without a count check, so an id with no row throws here and ends
                // in the log-and-redirect path.
                TxtClassName.Text = ES_Class.Tables[0].Rows[0]["St_ClassName"].ToString();
                TxtNotes.Text = ES_Class.Tables[0].Rows[0]["St_ClassRemark"].ToString();
                // The stored state must match one of the radio item values, or the assignment
                // throws and the page goes to the error page.
                RadBtnState.SelectedValue = ES_Class.Tables[0].Rows[0]["St_ClassState"].ToString();

            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Emits a call to the client-side CancelEdit function when the response loads; the
                // "mykey" key allows one such script per render.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class Es_Class = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year Es_Year = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // The active-year lookup gates every save: with no active year the form is
                // cancelled and nothing is updated. Further down, only row 0 of this result is
                // used as the active year.
                DataSet MDS= Es_Year.GetList("St_YearStates='激活'");
                if (MDS.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                DataSet ES_Class = Es_Class.GetList("St_ClassId='" + (Convert.ToString(Request["IDD"]) ?? "").Replace("'", "''") + "'");
                // An empty filter loads every class, across all years, for the duplicate-name
                // check below.
                DataSet ES_Class2 = Es_Class.GetList("");


                if (TxtClassName.Text == "")
                {
                    Response.Write("<script>alert('班级名称不能为空!')</script>");
                    return;
                }
                // The year and duplicate checks run only when the name changed, so remark and
                // state can still be edited for a class of another year. Example: stored name A1,
                // class year Y1, active year Y2. Typing A1 again saves; typing B2 is rejected.
                if (TxtClassName.Text != ES_Class.Tables[0].Rows[0]["St_ClassName"].ToString())
                {
                    if (ES_Class.Tables[0].Rows[0]["St_ClassYear"].ToString() != MDS.Tables[0].Rows[0]["St_YearId"].ToString())
                    {
                        Response.Write("<script>alert('该年度为非激活年度，班级名称不可更改该，请联系管理员！')</script>");
                        return;
                    }
                    // The comparison is exact; the class's own row cannot match because its stored
                    // name already differs from the text box.
                    for (int i = 0; i < ES_Class2.Tables[0].Rows.Count; i++)
                    {
                        if (ES_Class2.Tables[0].Rows[i]["St_ClassName"].ToString() == TxtClassName.Text)
                        {
                            Response.Write("<script>alert('该班级名称已经存在，请检查！')</script>");
                            return;
                        }
                    }

                }

                // The id and year come from the stored row, not the form, so a save never moves
                // the class to another year. St_ClassTemp is cleared on every save.
                ZendaVio.SRMP.EnrolStudents.Model.Es_Class Es_Class_M = new ZendaVio.SRMP.EnrolStudents.Model.Es_Class();
                Es_Class_M.St_ClassId = ES_Class.Tables[0].Rows[0]["St_ClassId"].ToString();
                Es_Class_M.St_ClassName = TxtClassName.Text;
                Es_Class_M.St_ClassRemark = TxtNotes.Text;
                Es_Class_M.St_ClassState = RadBtnState.SelectedValue;
                Es_Class_M.St_ClassTemp = null;
                Es_Class_M.St_ClassYear = ES_Class.Tables[0].Rows[0]["St_ClassYear"].ToString();
                Es_Class.Update(Es_Class_M);

                // CloseAndRebind is emitted only after Update returned without throwing.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);


            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
