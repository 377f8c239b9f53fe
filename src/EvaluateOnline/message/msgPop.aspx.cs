/*
 * Shows a client-side message on every load: Page_Load registers a startup script that calls the
 * client function ShowMsg() once the page renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EvaluateOnline.message
{
    public partial class msgPop : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "ShowMsg();", true);
        }
    }
}
