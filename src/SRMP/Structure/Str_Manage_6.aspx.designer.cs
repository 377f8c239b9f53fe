namespace SRMP.Structure
{
    public partial class Str_Manage_6
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTypeName;
        protected global::System.Web.UI.WebControls.RadioButtonList rbtnAdministrator;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
