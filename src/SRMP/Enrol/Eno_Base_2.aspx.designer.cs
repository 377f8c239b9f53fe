namespace SRMP.Enrol
{
    public partial class Eno_Base_2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TxtSpsName;
        protected global::System.Web.UI.WebControls.TextBox TxtNotes;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
