/*
 * Edits one year record, chosen by the ID query-string value, and saves it back through the
 * Es_Year business class. On the first request databind reads that row and fills the form.
 * BtnConfirm_Click then re-reads the same row and the full list, rejects a duplicate name or a
 * second "激活" year, and calls Update with a model that keeps the stored id and sort. Every handler
 * catches exceptions, appends them with the session user to UserError.txt, and redirects to
 * PageError.aspx. Client script CancelEdit or CloseAndRebind is registered for the hosting page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ZendaVio.SRMP.EnrolStudents.BLL;
using ZendaVio.SRMP.EnrolStudents.Model;
using System.IO;
namespace SRMP.Enrol
{
    public partial class Eno_Base_11 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The form is filled only on the first request, so values the user changed are not
                // overwritten by stored ones before the confirm handler reads them.
                if (!IsPostBack) databind(); 
            }
            catch (Exception ex)
            {
                // The log file sits one folder above the page and is opened for appending in
                // UTF-16, followed by a separator line for each entry.
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                // The exception message plus a fixed suffix is passed as ErrorId to the shared
                // error page.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        private void databind()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year Ye = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // Single quotes are doubled so the ID stays inside the quoted literal; for example
                // a'b becomes St_YearId='a''b'. A missing ID gives St_YearId='', and then Rows[0]
                // throws when no row matches, which the catch below handles.
                DataSet ye = Ye.GetList("St_YearId='" + Convert.ToString(Request["ID"] ?? "").Replace("'", "''") + "'");
                this.TxtYearName.Text = ye.Tables[0].Rows[0]["St_YearName"].ToString();
                this.RadDateStart.SelectedDate = Convert.ToDateTime(ye.Tables[0].Rows[0]["St_YearTimeStart"]);
                this.RadDateEnd.SelectedDate = Convert.ToDateTime(ye.Tables[0].Rows[0]["St_YearTimeEnd"]);
                // Assigning SelectedValue needs the stored text to match a list item; an unknown
                // value throws and goes to the error page.
                this.DropState.SelectedValue = ye.Tables[0].Rows[0]["St_YearStates"].ToString();
                this.TxtNotes.Text = ye.Tables[0].Rows[0]["St_YearRemark"].ToString();
                this.DropInput.SelectedValue = ye.Tables[0].Rows[0]["St_YearUserStates"].ToString();
                this.RadManage.SelectedValue = ye.Tables[0].Rows[0]["St_Change"].ToString();
            }
            catch (Exception ex)
            {
                // Failures while reading or showing the row are logged here, so Page_Load's own
                // catch only sees other errors.
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs CancelEdit() on the client after the response loads. The key "mykey" is
                // also used by BtnConfirm_Click.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Name, start and end are required. The script is written straight into the
                // response, and returning leaves the record untouched.
                if (TxtYearName.Text == "" || RadDateStart.SelectedDate.HasValue == false || RadDateEnd.SelectedDate.HasValue == false)
                {
                    Response.Write("<script>alert('年度名称、开始时间、结束时间不能为空!')</script>");
                    return;
                }
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year Ye = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Year ye = new ZendaVio.SRMP.EnrolStudents.Model.Es_Year();
                DataSet dsYear = Ye.GetList("St_YearId='" + Convert.ToString(Request["ID"] ?? "").Replace("'", "''") + "'");
                DataSet dsYears = Ye.GetAllList();
                // Names are only checked when they change, so saving under the current name does
                // not match its own row. For example, renaming to "2024" while another row is
                // named "2024" shows the alert and stops.
                if (TxtYearName.Text != dsYear.Tables[0].Rows[0]["St_YearName"].ToString())
                {
                    for (int i = 0; i < dsYears.Tables[0].Rows.Count; i++)
                    {
                        if (dsYears.Tables[0].Rows[i]["St_YearName"].ToString() == TxtYearName.Text)
                        {
                            Response.Write("<script>alert('该年度名称已经存在，请检查！')</script>");
                            return;
                        }
                    }
                }
                // Only a change to "激活" is checked. Because the stored state differs, this row is
                // not active, so any active row found is another year and blocks the save.
                if (DropState.SelectedValue != dsYear.Tables[0].Rows[0]["St_YearStates"].ToString())
                {
                    if (DropState.SelectedValue == "激活")
                    {
                        for (int i = 0; i < dsYears.Tables[0].Rows.Count; i++)
                        {
                            if (dsYears.Tables[0].Rows[i]["St_YearStates"].ToString() == "激活")
                            {
                                Response.Write("<script>alert('只能有一个年度为激活状态！请先关闭激活的年度，再设置另一年度为激活状态！')</script>");
                                return;
                            }
                        }
                    }
                }
                // St_Choose and St_YearTemp are cleared. Id and sort come from the stored row so
                // Update targets the same record; the other fields come from the form.
                ye.St_Choose = null;
                ye.St_YearId = dsYear.Tables[0].Rows[0]["St_YearId"].ToString();
                ye.St_YearSort = dsYear.Tables[0].Rows[0]["St_YearSort"].ToString();
                ye.St_YearTemp = null;
                ye.St_YearName = TxtYearName.Text.ToString();
                ye.St_YearTimeStart = RadDateStart.SelectedDate.Value;
                ye.St_YearTimeEnd = RadDateEnd.SelectedDate.Value;
                ye.St_YearStates = DropState.SelectedValue;
                ye.St_YearRemark = TxtNotes.Text.ToString();
                ye.St_YearUserStates = DropInput.SelectedValue;
                ye.St_Change = RadManage.SelectedValue;
                Ye.Update(ye);
                // Runs only after Update returns without throwing, letting the client close the
                // editor and refresh its list.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
