/*
 * Authenticates a user against the user table and fills the Session keys that other pages read,
 * such as Eo_UserLog and Eo_UserPopedom. The password is hashed by md5 and matched in one query
 * together with the login name and the state 在职. A match loads the teaching and department row and
 * redirects to Index.aspx. Failed logins only alert, and exceptions alert and are appended to
 * UserError.txt.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP_BLL.BLL;

namespace SRMP
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Encoding.Default is the server's ANSI code page, so a non-ASCII password hashes
        /// according to that code page. BitConverter writes the bytes as uppercase pairs joined by
        /// dashes, e.g. 0A-FF; removing the dashes leaves 32 uppercase hex characters, e.g. 0AFF.
        /// </summary>
        private string md5(String passWord)
        {
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] t1 = System.Text.Encoding.Default.GetBytes(passWord);
            byte[] t2 = md5.ComputeHash(t1);
            string str = BitConverter.ToString(t2);
            str = str.Replace("-", "");
            passWord = str;
            return passWord;
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Btn_Login_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                // An empty name or password alerts and returns before any query runs.
                if (txtUsernameLogin.Text == "")
                {
                    Response.Write("<script>window.alert('请输入用户名!');</script>");
                    return;
                }
                if (txtPasswordLogin.Text == "")
                {
                    Response.Write("<script>window.alert('请输入用户密码!');</script>");
                    return;
                }
            
                // 信管版本：用户表、 教师组织机构表
         
                Os_User _user = new Os_User();

                // 2014-10-29 修改密码 md5(txtPasswordLogin.Text)
                System.Data.DataSet dsUser = _user.GetList("Eo_UserLog='" + txtUsernameLogin.Text.Replace("'", "''") +"'"+
                                                           "and Eo_UserPwd='" + md5(txtPasswordLogin.Text) + "'"+
                                                           "and Eo_UserState='在职'");

                // Zero rows means a wrong name, a wrong password or a user not in state 在职, and
                // all three give the same message.
                if (dsUser.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>window.alert('用户名或密码不正确!');</script>");
                    return;
                }
                else 
                { 
                    // The teacher row is looked up by TeachersNo equal to the login name. If there
                    // is no such row, reading it below throws after the user keys are already in
                    // Session, and no redirect happens.
                    System.Data.DataSet dsTeach = _user.GetUserResult("TeachersNo='" + dsUser.Tables[0].Rows[0]["Eo_UserLog"].ToString().Replace("'", "''") + "'");
                
                    Session["Eo_UserId"]       = dsUser.Tables[0].Rows[0]["Eo_UserId"].ToString();// 用户ID
                    Session["Eo_UserLog"]      = dsUser.Tables[0].Rows[0]["Eo_UserLog"].ToString();// 用户名
                    Session["Eo_UserName"]     = dsUser.Tables[0].Rows[0]["Eo_UserName"].ToString();// 用户姓名
                    Session["Eo_UserPopedom"]  = dsUser.Tables[0].Rows[0]["Eo_UserPopedom"].ToString(); // 权限名
                    Session["Eo_UserWeave"]    = dsUser.Tables[0].Rows[0]["Eo_UserWeave"].ToString(); // 组
                    Session["Eo_UserRemarks"]  = dsUser.Tables[0].Rows[0]["Eo_UserRemarks"].ToString();// 用户备注
                    Session["Eo_UserState"]    = dsUser.Tables[0].Rows[0]["Eo_UserState"].ToString();// 用户状态
                
                    Session["TeachingName"]    = dsTeach.Tables[0].Rows[0]["TeachingName"].ToString();
                    Session["TeachingId"]      = dsTeach.Tables[0].Rows[0]["TeachingId"].ToString();
                    Session["DepartmentName"]  = dsTeach.Tables[0].Rows[0]["DepartmentName"].ToString();
                    Session["DepartmentId"]    = dsTeach.Tables[0].Rows[0]["DepartmentId"].ToString();
                    
                    txtUsernameLogin.Text = "";
                    txtPasswordLogin.Text = "";
                    Response.Redirect("Index.aspx");
                }
            }
            catch (Exception ex)
            {
                Response.Write("<script>window.alert('系统无法登录，请联系管理员！');</script>");

                // The path resolves against this page's folder, giving the same UserError.txt that
                // the DepartmentManage and Enrol pages reach with ..\; here the user gets only the
                // alert, with no redirect.
                String fileName = Server.MapPath(@".\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
            }
        }
    }
}
