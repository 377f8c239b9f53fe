/*
 * On every load, registers a startup script that calls the client-side ShowMsg() function, so the
 * browser runs it after the page renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace EvaluateOnline.message
{
    public class msgUser : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
            , "ShowMsg();", true);

        }
    }
}
