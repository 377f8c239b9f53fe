namespace SRMP.Enrol
{
    public partial class Eno_Pay_Infor_3
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager2;
        protected global::System.Web.UI.WebControls.TextBox txtPayName;
        protected global::Telerik.Web.UI.RadDatePicker dtpPayTime;
        protected global::System.Web.UI.WebControls.TextBox txtPay;
        protected global::System.Web.UI.WebControls.TextBox txtPayInvo;
        protected global::System.Web.UI.WebControls.Button btnTab1Confirm0;
        protected global::System.Web.UI.WebControls.Button btnTab1Confirm1;
    }
}
