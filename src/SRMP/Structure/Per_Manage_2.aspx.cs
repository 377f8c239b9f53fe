/*
 * Edits one user record, chosen by the Eo_UserId in the request, in a dialog page that signals its
 * opener through client scripts. Page_Load checks login and the SRMP_Per_Manage_2 permission on
 * every request. It then confirms the user exists and, on the first request only, fills the form.
 * btnConfirm_Click saves the form back to the user record, except that a user not set to 在职 who
 * still has current structure links is refused. A successful save runs CloseAndRebind(), cancel
 * runs CancelEdit(), and exceptions are logged to UserError.txt before a redirect to the error
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
using System.Data;
namespace SRMP.Structure
{
    public partial class Per_Manage_2 : System.Web.UI.Page
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string. For example, a'b becomes a''b, so the filter reads Eo_UserId =
        /// 'a''b'.
        /// </summary>
        private static string SqlText(object value)
        {
            return System.Convert.ToString(value).Replace("'", "''");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Response.End stops the request, so the permission check is reached only when
                    // a login is in session.
                    Response.End();
                }
                else
                {
                PublicClass _PublicClass = new PublicClass();
                if (_PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_2") == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    btnConfirm.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_2_btnConfirm");
                    btnCancel.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_2_btnCancel");
                }
                }
            }
            try
            {
            Os_User _Os_User = new Os_User();
            ZendaVio.SRMP_BLL.Model.Os_User Os = new ZendaVio.SRMP_BLL.Model.Os_User();
            // The model and the GetTList row set are both looked up by the same Eo_UserId. The row
            // set also supplies StructureName for the department label.
            Os = _Os_User.GetModel(System.Convert.ToString(Request["Eo_UserId"]));

            DataSet _DataSetNew = _Os_User.GetTList("Eo_UserId = '" + SqlText(Request["Eo_UserId"]) + "'");
            // When no row matches, the page shows an alert and runs CancelEdit(). This check runs
            // on postbacks too, not only on the first load.
            if (_DataSetNew.Tables[0].Rows.Count == 0)
            {
                Response.Write("<script>alert('请先选择相关数据！')</script>");
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                return;
            }
            // Fields are filled only on the first request, so a postback keeps what the user
            // typed.
            if (!this.Page.IsPostBack)
            {
                this.lblTeachersNo.Text = Os.Eo_UserLog.ToString();
                this.txtName.Text = Os.Eo_UserName.ToString();
                this.drpState.SelectedValue = Os.Eo_UserState.ToString();
                this.drpZState.SelectedValue = Os.Eo_UserWeave.ToString();
                this.lblDepartmentName.Text = _DataSetNew.Tables[0].Rows[0]["StructureName"].ToString();
                this.txtRemarks.Text = Os.Eo_UserRemarks.ToString();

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
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP_BLL.Model.Os_User _Os_User = new ZendaVio.SRMP_BLL.Model.Os_User();
                Os_User _Os_Use = new Os_User();
                Os_StructureTeacher _structureTeacher = new Os_StructureTeacher();
                // The user's Eo_UserLog is read first because structure links are keyed by
                // TeachersNo. Rows[0] needs the user row to exist; otherwise the exception is
                // logged and the error page is shown.
                DataSet _DataSetUser=_Os_Use.GetList("Eo_UserId='" + SqlText(Request["Eo_UserId"]) + "'");
                string id = _DataSetUser.Tables[0].Rows[0]["Eo_UserLog"].ToString();
                // Rows with History='否' are the user's current structure links, and they block any
                // state other than 在职.
                DataSet _DataSetstructureTeacher = _structureTeacher.GetList(" TeachersNo = '" + SqlText(id) + "' and History='否'");
            
                _Os_User = _Os_Use.GetModel(System.Convert.ToString(Request["Eo_UserId"]));
                // A user set to 在职 is saved without the link check. For any other state, the save
                // happens only when no current link exists.
                if(this.drpState.SelectedValue.ToString()=="在职")
                {
                    _Os_User.Eo_UserId = System.Convert.ToString(Request["Eo_UserId"]);
                    _Os_User.Eo_UserLog = this.lblTeachersNo.Text.Trim();
                    _Os_User.Eo_UserName = this.txtName.Text.Trim();
                    // Eo_UserPopedom and Eo_UserPwd are assigned to themselves, so the values
                    // loaded by GetModel are written back unchanged.
                    _Os_User.Eo_UserPopedom = _Os_User.Eo_UserPopedom;
                    _Os_User.Eo_UserState = this.drpState.SelectedValue;
                    _Os_User.Eo_UserWeave = this.drpZState.SelectedValue;
                    _Os_User.Eo_UserRemarks = this.txtRemarks.Text.Trim();
                    _Os_User.Eo_UserPwd = _Os_User.Eo_UserPwd;
                    _Os_Use.Update(_Os_User);
                }
                else if (_DataSetstructureTeacher.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>window.alert('用户存在组织关系,无法退休！');</script>");
                    // Returning here skips both the update and the CloseAndRebind() call, so the
                    // dialog stays open with its edits.
                    return;
                }
                else
                {
                    _Os_User.Eo_UserId = System.Convert.ToString(Request["Eo_UserId"]);
                    _Os_User.Eo_UserLog = this.lblTeachersNo.Text.Trim();
                    _Os_User.Eo_UserName = this.txtName.Text.Trim();
                    _Os_User.Eo_UserPopedom = _Os_User.Eo_UserPopedom;
                    _Os_User.Eo_UserState = this.drpState.SelectedValue;
                    _Os_User.Eo_UserWeave = this.drpZState.SelectedValue;
                    _Os_User.Eo_UserRemarks = this.txtRemarks.Text.Trim();
                    _Os_User.Eo_UserPwd = _Os_User.Eo_UserPwd;
                    _Os_Use.Update(_Os_User);
                }
                // This runs only after one of the two update branches completes without an
                // exception.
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
