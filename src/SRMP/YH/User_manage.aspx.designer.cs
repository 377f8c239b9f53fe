namespace SRMP.YH
{
    public partial class User_manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblNameW;
        protected global::System.Web.UI.WebControls.Label lblTName;
        protected global::System.Web.UI.WebControls.Label lblTNameW;
        protected global::System.Web.UI.WebControls.Label lblPassWord;
        protected global::System.Web.UI.WebControls.TextBox txtPassWord;
        protected global::System.Web.UI.WebControls.Label lblAgian;
        protected global::System.Web.UI.WebControls.TextBox txtAgian;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
