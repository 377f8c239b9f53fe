namespace SRMP.Enrol
{
    public partial class Eno_Base_11
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;

        protected global::System.Web.UI.WebControls.TextBox TxtYearName;

        protected global::System.Web.UI.WebControls.DropDownList DropInput;

        protected global::Telerik.Web.UI.RadDatePicker RadDateStart;

        protected global::System.Web.UI.WebControls.RadioButtonList RadManage;

        protected global::System.Web.UI.WebControls.Label lblTimeD;

        protected global::Telerik.Web.UI.RadDatePicker RadDateEnd;

        protected global::System.Web.UI.WebControls.RadioButtonList RadUser;

        protected global::System.Web.UI.WebControls.DropDownList DropState;

        protected global::System.Web.UI.WebControls.TextBox TxtNotes;

        protected global::System.Web.UI.WebControls.Button BtnConfirm;

        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
