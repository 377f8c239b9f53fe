/*
 * Exercises sign-in, the framed shell pages (Index, Top, content) and the error and message pages,
 * judging each by rendered HTML, final URL or HTTP status. Tests that must start without a session
 * create a new Browser(); the rest begin from Browser.SignedIn().
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace SRMP.Tests
{
    public class SignInTests
    {
        private static Page SignIn(Browser b, string log, string password)
        {
            // The login page is fetched fresh for every attempt, so no attempt posts form state
            // left over from the one before.
            return b.Click(b.Get("login.aspx"), "Btn_Login", new Dictionary<string, string> { { "txtUsernameLogin", log }, { "txtPasswordLogin", password } });
        }

        [Fact]
        public void SignInIsRefusedOnAnEmptyFieldOrAWrongPassword()
        {
            Browser b = new Browser();
            // Each empty field has its own message, and the name is checked before the password.
            Assert.Contains("请输入用户名!", SignIn(b, "", "123456").Html);
            Assert.Contains("请输入用户密码!", SignIn(b, "admin", "").Html);
            Page wrong = SignIn(b, "admin", "654321");
            Assert.Contains("用户名或密码不正确!", wrong.Html);
            // A wrong password leaves the browser on login.aspx.
            Assert.EndsWith("login.aspx", wrong.Url);
        }

        [Fact]
        public void TheAdministratorLandsOnIndexAndTopShowsWhoIsSignedIn()
        {
            Browser b = new Browser();
            Page index = SignIn(b, "admin", "123456");
            Assert.EndsWith("/Index.aspx", index.Url);
            Assert.Contains("name=\"mainFrame\" src=\"content.aspx\"", index.Html);
            string top = b.Get("Top.aspx").Html;
            // The role list ends with ';', and 无 stands in when the user has no department or
            // teaching office.
            Assert.Contains("教工号：admin　教工姓名：管理员　角色：系统管理员;　部门：无　教研室：无", top);
        }

        [Fact]
        public void LogoutClearsTheSession()
        {
            Browser b = Browser.SignedIn();
            Page top = b.Get("Top.aspx");
            // The logout button answers with a script that sends the whole frameset back to login.
            Assert.Contains("window.parent.location='login.aspx'", b.Click(top, "ImageButton2").Html);
            Page after = b.Get("Top.aspx");
            // Top.aspx, once the session is gone, shows the sign-in prompt instead of the user
            // line.
            Assert.Contains("请先登录！", after.Html);
            Assert.DoesNotContain("教工姓名", after.Html);
        }

        [Fact]
        public void HomeAndMenuLeadIntoTheMainFrame()
        {
            Browser b = Browser.SignedIn();
            Assert.Contains("parent.mainFrame.location.href='content.aspx'", b.Click(b.Get("Top.aspx"), "ImageButton3").Html);
            Assert.Contains("<a href=\"content.aspx\" target=\"mainFrame\">", b.Get("Default.aspx").Html);
            Assert.EndsWith("/SystemManage/Run_UserManage.aspx", b.Click(b.Get("content.aspx"), "ImageButton10").Url);
        }

        [Fact]
        public void PageErrorShowsItsErrorId()
        {
            Browser b = new Browser();
            Assert.Contains("数据库连接失败,请与管理员联系！", b.Get("PageError.aspx?ErrorId=数据库连接失败,请与管理员联系！").Html);
            Assert.Contains("您没有此模块的使用权限", b.Get("PageError.aspx").Html);
            Assert.Contains("出错了", b.Get("message/PageMsgError.aspx?ErrorMsg=出错了").Html);
            // A '<' in the message comes back as &lt;, so the text is HTML-encoded rather than
            // written as markup.
            Assert.Contains("数量必须&lt;100,请与管理员联系！", b.Get("PageError.aspx?ErrorId=" + Uri.EscapeDataString("数量必须<100,请与管理员联系！")).Html);
            Assert.Contains("金额&lt;0", b.Get("message/PageMsgError.aspx?ErrorMsg=" + Uri.EscapeDataString("金额<0")).Html);
        }

        [Fact]
        public void AnErrorWithoutASessionIsLoggedAndShownAndTheLogIsNotServed()
        {
            Browser b = new Browser();
            foreach (string page in new[] { "Eno_Base_61", "Eno_Base_3", "Eno_Base_8", "Eno_Base_11", "Eno_Base_13", "Eno_Reports_4" })
                Assert.Contains("/PageError.aspx?ErrorId=", b.Get("Enrol/" + page + ".aspx?ID=0").Url);
            // The error log file itself must be refused with 403.
            Assert.Equal(403, b.Get("UserError.txt").Status);
        }

        [Fact]
        public void MessagePagesShowTheirMessage()
        {
            Browser b = new Browser();
            foreach (string page in new[] { "msgPop", "msgUser", "msgOpenDivision" })
            {
                string html = b.Get("message/" + page + ".aspx").Html;
                Assert.Contains("function ShowMsg()", html);
                // The call must come after the first </script>, so ShowMsg is defined before it
                // runs; with no </script>, IndexOf returns -1 and Substring throws.
                Assert.Contains("ShowMsg();", html.Substring(html.IndexOf("</script>")));
            }
        }
    }
}
