namespace SRMP.Enrol
{
    public partial class Eno_Base_15
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.TextBox TxtStuName;

        protected global::System.Web.UI.WebControls.TextBox TxtStuNum;

        protected global::System.Web.UI.WebControls.ListBox LstStaySelect;

        protected global::System.Web.UI.WebControls.DropDownList DropTYear;

        protected global::System.Web.UI.WebControls.DropDownList DropTClass;

        protected global::System.Web.UI.WebControls.Button BtnSelect;

        protected global::System.Web.UI.WebControls.DropDownList DropTGYear;

        protected global::System.Web.UI.WebControls.DropDownList DropTGClass;

        protected global::System.Web.UI.WebControls.Button BtnTransfer;

        protected global::System.Web.UI.WebControls.Button BtnCancel;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
