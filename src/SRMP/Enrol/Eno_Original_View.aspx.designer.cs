namespace SRMP.Enrol
{
    public partial class Eno_Original_View
    {
        protected global::System.Web.UI.WebControls.TextBox TxtName;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    }
}
