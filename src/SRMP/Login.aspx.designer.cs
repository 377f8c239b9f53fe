namespace SRMP
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ImageButton Btn_Login;

        protected global::System.Web.UI.WebControls.TextBox txtUsernameLogin;

        protected global::System.Web.UI.WebControls.TextBox txtPasswordLogin;
    }
}
