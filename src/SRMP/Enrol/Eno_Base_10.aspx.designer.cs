namespace SRMP.Enrol
{
    public partial class Eno_Base_10
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox TxtYearName;
        protected global::Telerik.Web.UI.RadDatePicker RadDateStart;
        protected global::System.Web.UI.WebControls.Label lblTimeD;
        protected global::Telerik.Web.UI.RadDatePicker RadDateEnd;
        protected global::System.Web.UI.WebControls.TextBox TxtNotes;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
