/*
 * Lets the logged-in user rate a course, identified by Eo_OpenDivisionId in the request, and leave
 * a review. Page_Load checks login and the SRMP_Eo_EvaluateClass permission on every request. On
 * the first request it shows the course and teacher names and, if the user has already rated the
 * course, fills in the earlier rating and review. btnSure_Click validates the form and writes the
 * rating into the user's existing Eo_SetStaff row for that course; it updates and never inserts.
 * Exceptions are logged to UserError.txt and followed by a redirect to the error page.
 */
using System;
using System.Data;
using ZendaVio.SRMP_BLL.BLL;
namespace SRMP.YH
{
    public partial class Eo_EvaluateClass : System.Web.UI.Page
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return System.Convert.ToString(value).Replace("'", "''");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass _PublicClass = new PublicClass();
                if (_PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateClass") == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    btnSure.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateClass_btnSure");
                    btnCancel.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_EvaluateClass_btnCancel");
                }
            }
            try
            {
                if (!this.Page.IsPostBack)
                {
                    string strSQL = "Eo_OpenDivisionId ='" + SqlText(Request["Eo_OpenDivisionId"]) + "'";
                    Eo_OpenDivision _Eo_OpenDivision = new Eo_OpenDivision();
                    Eo_SetStaff _Eo_SetStaff = new Eo_SetStaff();
                    DataSet _DataSet = _Eo_OpenDivision.GetList(strSQL);
                    string user = Session["Eo_UserId"].ToString();
                    // The Eo_SetStaff row for this course and the session user holds any earlier
                    // rating and review.
                    DataSet _DataSetList = _Eo_SetStaff.GetList("Eo_OpenDivisionId='" + SqlText(Request["Eo_OpenDivisionId"]) + "' and Eo_UserId='" + SqlText(user) + "'");
                    // A missing course stops here with an alert, leaving both name labels empty.
                    if (_DataSet.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>window.alert('该行数据不存在！');</script>");
                        return;
                    }
                    this.lblClassName.Text = _DataSet.Tables[0].Rows[0]["Eo_OpenDivisionName"].ToString();//课程名称
                    Os_User os = new Os_User();
                    // Eo_OpenDivisionTer holds the teacher's user id, which is looked up in
                    // Os_User to get the display name.
                    DataSet _DataSet1 = os.GetList("Eo_UserId='" + SqlText(_DataSet.Tables[0].Rows[0]["Eo_OpenDivisionTer"].ToString().Trim()) + "'");
                    this.lblTeacherName.Text = _DataSet1.Tables[0].Rows[0]["Eo_UserName"].ToString();//老师名称
                    // A non-empty Eo_Rating means the user rated the course before. The form is
                    // prefilled, so a new submit overwrites the old values. Rows[0] requires the
                    // Eo_SetStaff row to exist; otherwise the exception is logged and the error
                    // page is shown.
                    if (_DataSetList.Tables[0].Rows[0]["Eo_Rating"].ToString() != "")
                    {
                        Response.Write("<script>window.alert('您已对该课程进行过评课！');</script>");
                        this.rblLevel.SelectedValue = _DataSetList.Tables[0].Rows[0]["Eo_Rating"].ToString();
                        this.txtReviews.Text = _DataSetList.Tables[0].Rows[0]["Eo_Reviews"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Cancel does no server work; it only queues the CancelEdit() client script.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP_BLL.Model.Eo_SetStaff model = new ZendaVio.SRMP_BLL.Model.Eo_SetStaff();
                Eo_SetStaff _Eo_SetStaff = new Eo_SetStaff();
                string user = Session["Eo_UserId"].ToString();
                DataSet _DataSetList = _Eo_SetStaff.GetList("Eo_OpenDivisionId='" + SqlText(Request["Eo_OpenDivisionId"]) + "' and Eo_UserId='" + SqlText(user) + "'");
                // Both the rating and the review are required. Each failed check shows an alert
                // and returns without saving.
                if (this.rblLevel.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('评论分数不能必须填写,添加失败！');</script>");
                    return;
                }
                if (this.txtReviews.Text == "")
                {
                    Response.Write("<script>window.alert('评语不能为空,添加失败！');</script>");
                    return;
                }
                // The row id comes from the existing Eo_SetStaff row, so Update overwrites that
                // row. Rows[0] requires the row to exist; otherwise the exception is logged and
                // the error page is shown.
                model.Eo_SetStaffId = _DataSetList.Tables[0].Rows[0]["Eo_SetStaffId"].ToString();
                model.Eo_UserId = user;
                model.Eo_Rating = this.rblLevel.SelectedValue.Trim();
                model.Eo_OpenDivisionId = System.Convert.ToString(Request["Eo_OpenDivisionId"]);
                model.Eo_Reviews= this.txtReviews.Text.Trim();
                _Eo_SetStaff.Update(model);
                // This is registered only after the update succeeds, so a failed save never closes
                // the dialog.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true); 
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
