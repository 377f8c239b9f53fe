namespace SRMP.Enrol
{
    public partial class Eno_Base_9
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.WebControls.TextBox TxtSName;
        protected global::System.Web.UI.WebControls.DropDownList DropArea;
        protected global::System.Web.UI.WebControls.TextBox TxtNotes;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
