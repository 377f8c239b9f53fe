using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace SRMP.YH
{
    public partial class Eo_EvaluateClass
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblclass;
        protected global::System.Web.UI.WebControls.Label lblClassName;
        protected global::System.Web.UI.WebControls.Label lblTeacher;
        protected global::System.Web.UI.WebControls.Label lblTeacherName;
        protected global::System.Web.UI.WebControls.Label lblRating;
        protected global::System.Web.UI.WebControls.RadioButtonList rblLevel;
        protected global::System.Web.UI.WebControls.Label lblReviews;
        protected global::System.Web.UI.WebControls.TextBox txtReviews;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
