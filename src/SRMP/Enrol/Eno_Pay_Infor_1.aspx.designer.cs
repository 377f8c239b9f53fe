namespace SRMP.Enrol
{
    public partial class Eno_Pay_Infor_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblPay;
        protected global::System.Web.UI.WebControls.Label lblderate;
        protected global::System.Web.UI.WebControls.Label lblEff;
        protected global::Telerik.Web.UI.RadGrid grdPay;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.Button btnAddPay;
        protected global::System.Web.UI.WebControls.Button btnInfor;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
