namespace SRMP.PPM
{
    public partial class ZendaVio_SRMP_PPM_1_4
    {
        protected global::System.Web.UI.WebControls.Label lbldepartment;
        protected global::System.Web.UI.WebControls.Label lblrepairclass;
        protected global::System.Web.UI.WebControls.Label lbladdress;
        protected global::System.Web.UI.WebControls.Label lblgrade;
        protected global::System.Web.UI.WebControls.Label lblrepaircontent;
        protected global::System.Web.UI.WebControls.Label lblrepairreason;
        protected global::System.Web.UI.WebControls.Label lblcompensation;
        protected global::System.Web.UI.WebControls.Label lblpersonNo;
        protected global::System.Web.UI.WebControls.Label lblcontact;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.TextBox txtreverse;
        protected global::System.Web.UI.WebControls.CheckBox chkresolvestate;
        protected global::System.Web.UI.WebControls.Button btnQuery;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
