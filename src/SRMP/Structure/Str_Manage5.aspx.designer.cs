namespace SRMP.Structure
{
    public partial class Str_Manage5
    {
        protected global::System.Web.UI.WebControls.Label lblStructureName;
        protected global::System.Web.UI.WebControls.Label lblOgStructureName;
        protected global::System.Web.UI.WebControls.Label lblEstablishedTime;
        protected global::System.Web.UI.WebControls.Label lblEndTime;
        protected global::System.Web.UI.WebControls.Label lblRemarks;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
