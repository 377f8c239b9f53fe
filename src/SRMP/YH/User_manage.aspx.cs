/*
 * Lets the logged-in user change their own password. Each request checks the login session and the
 * permission keys for the page and for the Save and Cancel buttons. The first load looks up the
 * user by Session["Eo_UserId"] and shows their login and name. Save checks the two entries, hashes
 * the password with MD5 and writes a whole user record whose other fields come from session
 * values. Cancel only clears the two boxes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL.BLL;
using System.IO;
namespace SRMP.YH
{
    public partial class User_manage : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login in session, the parent frame goes to the login page and Response.End
            // stops processing.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicClass = new PublicClass();
                if (!(publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_User_manage")))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Each button's visibility follows its own permission key, checked on every
                    // request.
                    btnSave.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_User_manage_btnSave");
                    btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_User_manage_btnCancel");
                    try
                    {
                        if (!(IsPostBack))
                        {
                            ZendaVio.SRMP_BLL.BLL.Os_User Os_User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                            // The user id's single quotes are doubled. If no row matches, Rows[0]
                            // throws and the catch logs it and redirects.
                            DataSet DataSet = Os_User.GetList("Eo_UserId='" + Session["Eo_UserId"].ToString().Replace("'", "''") + "'");
                            this.lblNameW.Text = DataSet.Tables[0].Rows[0]["Eo_UserLog"].ToString();
                            this.lblTNameW.Text = DataSet.Tables[0].Rows[0]["Eo_UserName"].ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged in UTF-16 to UserError.txt one folder up, with the
                        // login name and time, and the user is redirected to the error page.
                        string errorPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                        stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        stream.WriteLine("---------------------------------------------------------------------------------------------------");
                        stream.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        /**方法--//*/

        private string md5(string passWord)
        {
            // Encoding.Default is the server's ANSI code page on .NET Framework, so for non-ASCII
            // characters the bytes hashed depend on that code page. The 16-byte digest is
            // formatted by BitConverter as dash-separated uppercase pairs such as 0A-1B-…, and
            // removing the dashes leaves 32 hex digits.
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] t = System.Text.Encoding.Default.GetBytes(passWord);
            byte[] b = md5.ComputeHash(t);
            string strMD5 = BitConverter.ToString(b).Replace("-", "");
            passWord = strMD5;
            return passWord;
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Both boxes must be filled before anything else is checked.
                if ((this.txtPassWord.Text.ToString() == "") || (this.txtAgian.Text.ToString() == ""))
                {
                    Response.Write("<script>alert('请将信息输入完全!')</script>");
                }
                else
                {
                    if (this.txtPassWord.Text.ToString() == this.txtAgian.Text.ToString())
                    {
                        // Lengths under 6 are rejected, so exactly 6 characters passes. The length
                        // is measured before trimming, while the hash is taken of the trimmed
                        // text.
                        if (this.txtPassWord.Text.Length < 6)
                        {
                            Response.Write("<script>alert('密码必须大于6位！')</script>");
                            return;
                        }
                        ZendaVio.SRMP_BLL.BLL.Os_User Os_User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                        ZendaVio.SRMP_BLL.Model.Os_User User = new ZendaVio.SRMP_BLL.Model.Os_User();
                        // Every field except the password is copied from session, so each of these
                        // session keys must be set, or ToString throws and the catch takes over.
                        // Update receives the whole record, not just the new password.
                        User.Eo_UserId = Session["Eo_UserId"].ToString();
                        User.Eo_UserLog = Session["Eo_UserLog"].ToString();
                        User.Eo_UserName = Session["Eo_UserName"].ToString();
                        User.Eo_UserState = Session["Eo_UserState"].ToString();
                        User.Eo_UserPwd = md5(this.txtPassWord.Text.Trim());
                        User.Eo_UserPopedom = Session["Eo_UserPopedom"].ToString();
                        User.Eo_UserRemarks = Session["Eo_UserRemarks"].ToString();
                        User.Eo_UserWeave = Session["Eo_UserWeave"].ToString();
                        Os_User.Update(User);
                        Response.Write("<script>alert('修改密码成功！')</script>");
                        // Both boxes are cleared only after a successful update; on a mismatch or
                        // a short password they keep their text.
                        this.txtPassWord.Text = "";
                        this.txtAgian.Text = "";
                    }
                    else
                    {
                        Response.Write("<script>alert('两次输入的密码不一样，请确认！')</script>");
                    }
                }
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Only empties the two password boxes; nothing is saved or reloaded.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.txtPassWord.Text = "";
            this.txtAgian.Text = "";
        }

    }
}
