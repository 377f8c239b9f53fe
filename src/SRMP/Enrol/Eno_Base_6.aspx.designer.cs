namespace SRMP.Enrol
{
    public partial class Eno_Base_6
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.WebControls.TextBox TxtAreaName;
        protected global::System.Web.UI.WebControls.TextBox TxtNotes;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
