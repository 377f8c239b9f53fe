/*
 * Every load, postbacks included, only registers a startup script that calls the client-side
 * ShowMsg function.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EvaluateOnline.Upload
{
    public class UploadTeachingPlan : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "ShowMsg();", true);
        }
    }
}
