// Stand-ins for Telerik's script, style sheet, ajax and window managers. RadScriptManager is ASP.NET's own
// ScriptManager; RadAjaxManager raises AjaxRequest on a postback that the client's ajaxRequest(arg) sends;
// RadWindowManager gives the client radopen(url, name), which opens the page in a window of its own.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadScriptManager : ScriptManager
    {
    }

    public class RadStyleSheetManager : Control
    {
    }

    public class RadAjaxLoadingPanel : Panel
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    public class AjaxRequestEventArgs : EventArgs
    {
        public AjaxRequestEventArgs(string argument)
        {
            Argument = argument;
        }

        public string Argument { get; private set; }
    }

    public delegate void AjaxRequestEventHandler(object sender, AjaxRequestEventArgs e);

    [ParseChildren(true), PersistChildren(false)]
    public class RadAjaxManager : Control, IPostBackEventHandler
    {
        public event AjaxRequestEventHandler AjaxRequest;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Client.Register(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<span id=\"" + ClientID + "\"></span><script type=\"text/javascript\">document.getElementById('" + ClientID
                + "').control = { ajaxRequest: function (arg) { " + Client.PostBack(this, "ARG").Replace("'ARG'", "arg") + "; } };</script>");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (AjaxRequest != null) AjaxRequest(this, new AjaxRequestEventArgs(eventArgument));
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadWindowManager : Control
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Client.Register(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
