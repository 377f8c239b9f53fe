/*
 * Lets a user add a specialty under a specialty class of the currently active enrolment year. On
 * the first request BoundDropSpsYear fills DropSpecialtys with that year's classes behind a blank
 * first entry. BtnConfirm_Click looks the active year up again, rejects a name already used in the
 * chosen class and year, stores a new specialty and emits the client CloseAndRebind call.
 * Exceptions caught in the try blocks are appended to an error log together with the session user
 * and the time, and the user is then redirected to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ZendaVio.SRMP.EnrolStudents.BLL;
using ZendaVio.SRMP.EnrolStudents.Model;
using System.IO;
using System.Text;

namespace SRMP.Enrol
{
    public partial class Eno_Base_4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Filled only on the first request, so a postback keeps the list and the user's
                // selection instead of rebuilding it.
                if (!IsPostBack)
                {
                    //绑定年度和专业大类
                    BoundDropSpsYear();
                }
            }
            catch (Exception er)
            {
                // Appends to the error log one folder above this page, written as Unicode; each
                // entry holds the message, the full exception text, the session user and the time,
                // followed by a dashed separator line.
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter sw = new StreamWriter(str, true, Encoding.Unicode);
                sw.WriteLine(er.Message.ToString() + er.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                // The exception message travels to the error page as ErrorId, with a note asking
                // the user to contact an administrator.
                Response.Redirect("../PageError.aspx?ErrorId=" + er.Message.ToString() + ",请与管理员联系！");
                return;
            }
        }
        protected void dropTeaching_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Emits a call to the client-side CancelEdit function when the response renders;
                // nothing is saved.
                ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception er)
            {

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
        #region 绑定年度和专业大类
        /// <summary>
        /// 绑定年度和专业大类
        /// </summary>
        private void BoundDropSpsYear()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year bllyear = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                DataSet dsYear = bllyear.GetDescList("");
                // Only years whose state equals the active marker are read, and the first row is
                // taken as the active year, so with several active years the order the query
                // returns decides which one is used.
                DataSet ds = bllyear.GetList("St_YearStates='激活'");
                // Without an active year the user is alerted, the dialog is cancelled on the
                // client and the drop-down stays empty.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('目前招生系统没有激活的年度,请与管理员联系！')</script>");
                    ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }

                ListItem ls = new ListItem();

                ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass bllSpS = new ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass();
                DataSet dsSps = bllSpS.GetList("St_SpecialityClassYear='" + ds.Tables[0].Rows[0]["St_YearId"] + "'");
                ListItem item = new ListItem();
                // With no classes for the active year the user is alerted, the dialog is cancelled
                // and the list stays unfilled.
                if (dsSps.Tables[0].Rows.Count == 0)
                {

                    Response.Write("<script>alert('专业大类还没有添加!')</script>");
                    ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                // Clearing first stops repeated binding from duplicating entries; the blank item
                // added next becomes the default selection, which BtnConfirm_Click treats as no
                // class chosen.
                DropSpecialtys.Items.Clear();

                DropSpecialtys.Items.Add(item);
                for (int i = 0; i < dsSps.Tables[0].Rows.Count; i++)
                {
                    ListItem lb = new ListItem();

                    lb.Value = dsSps.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    lb.Text = dsSps.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    DropSpecialtys.Items.Add(lb);
                }

            }
            catch (Exception ex)
            {
                string str = Server.MapPath(@"..\UserError.txt");
                using StreamWriter sw = new StreamWriter(str, true, Encoding.Unicode);
                //格式
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                return;
            }
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null is returned unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The blank first drop-down item has empty text, so this check catches a missing
                // class as well as a missing name.
                if (TxtSpName.Text == "" || DropSpecialtys.SelectedItem.ToString() == "")
                {
                    Response.Write("<script>alert('专业名称、所属大类不能为空！')</script>");
                    return;
                }
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year bllyear = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();

                ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality bllSp = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality();
                DataSet dsYear = bllyear.GetDescList("");
                // The active year is queried again rather than kept from the first load; if none
                // exists now, Rows[0] throws and the catch block logs and redirects.
                DataSet ds = bllyear.GetList("St_YearStates='激活'");
                // Lists the specialties already in the active year and the selected class; only
                // these are checked for a clashing name.
                DataSet dsBySp = bllSp.GetList("St_SpecialityYear='" + ds.Tables[0].Rows[0]["St_YearId"].ToString() + "'and St_SpecialityClass = '" + SqlQuote(DropSpecialtys.SelectedValue) + "'");
                for (int i = 0; i < dsBySp.Tables[0].Rows.Count; i++)
                {
                    // Exact, case-sensitive comparison of untrimmed text, so 'Math' and 'Math '
                    // count as different names.
                    if (dsBySp.Tables[0].Rows[i]["St_SpecialityName"].ToString() == TxtSpName.Text)
                    {
                        Response.Write("<script>alert('该专业名称已经存在，请检查！')</script>");
                        return;
                    }
                }
                ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality();
                model.St_SpecialityId = bllSp.CreateId();
                model.St_SpecialityName = TxtSpName.Text;
                model.St_SpecialityRemarks = TxtNotes.Text;
                model.St_SpecialityTemp = null;
                model.St_SpecialityYear = ds.Tables[0].Rows[0]["St_YearId"].ToString();
                model.St_SpecialityClass = DropSpecialtys.SelectedValue;
                bllSp.Add(model);
                // The client CloseAndRebind call is emitted only after Add returns; an exception
                // from Add skips it and goes to the catch block.
                ClientScript.RegisterStartupScript(Page.GetType(), "mykey", "CloseAndRebind();", true);

            }
            catch (Exception er)
            {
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
