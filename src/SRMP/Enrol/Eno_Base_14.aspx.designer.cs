namespace SRMP.Enrol
{
    public partial class Eno_Base_14
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TxtClassName;
        protected global::System.Web.UI.WebControls.DropDownList DropClYear;
        protected global::System.Web.UI.WebControls.DropDownList DropClState;
        protected global::System.Web.UI.WebControls.TextBox TxtNotes;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
