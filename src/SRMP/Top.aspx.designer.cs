namespace SRMP
{
    public partial class Top
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblUserinformation;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton3;
    }
}
