// Stand-ins for Telerik's tab strip, multi-page and dock controls: the tab strip switches the shown page view
// on a postback and keeps its SelectedIndex; the docks are plain containers.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// RadTabStrip keeps SelectedIndex in view state, 0 when unset. It renders the chosen tab as
    /// bold text and the others as postback links, and on a postback it sets the RadMultiPage found
    /// by MultiPageID in its naming container.
    /// </summary>
    public class RadTab
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadTabStrip : WebControl, IPostBackEventHandler
    {
        private readonly List<RadTab> tabs = new List<RadTab>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadTab> Tabs { get { return tabs; } }

        public string MultiPageID { get; set; }

        public int SelectedIndex
        {
            get { return (int)(ViewState["SelectedIndex"] ?? 0); }
            set { ViewState["SelectedIndex"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Client.Register(this);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            SelectedIndex = int.Parse(eventArgument);
            RadMultiPage pages = NamingContainer.FindControl(MultiPageID ?? "") as RadMultiPage;
            if (pages != null) pages.SelectedIndex = SelectedIndex;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\" class=\"RadTabStrip\">");
            for (int i = 0; i < tabs.Count; i++)
                writer.Write(i == SelectedIndex ? "<b class=\"rtsSelected\">" + HttpUtility.HtmlEncode(tabs[i].Text) + "</b> "
                    : "<a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(Client.PostBack(this, i.ToString())) + "\">" + HttpUtility.HtmlEncode(tabs[i].Text) + "</a> ");
            writer.Write("</div>");
        }
    }

    public class RadMultiPage : MultiView
    {
        public RadMultiPage()
        {
            ActiveViewIndex = 0;
        }

        public int SelectedIndex
        {
            get { return ActiveViewIndex; }
            set { ActiveViewIndex = value; }
        }
    }

    public class RadPageView : View
    {
    }

    public class RadDockLayout : Panel
    {
    }

    public class RadDockZone : Panel
    {
    }

    public class RadDock : Panel
    {
    }
}
