namespace SRMP.GL
{
    public partial class Run_termAdd
    {
        protected global::System.Web.UI.WebControls.TextBox txtTerm;
        protected global::Telerik.Web.UI.RadDatePicker rdpTimeS;
        protected global::Telerik.Web.UI.RadDatePicker rdpTimeD;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnCanCel;
    }
}
