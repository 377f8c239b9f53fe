using System.Web.UI.HtmlControls;

namespace EvaluateOnline.message
{
    public partial class msgPop
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
