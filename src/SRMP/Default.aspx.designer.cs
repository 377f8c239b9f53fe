namespace SRMP
{
    public partial class Navigator
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadPanelBar RadPanelBar1;
    }
}
