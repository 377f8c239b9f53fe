// Stand-in for Telerik's RadPanelBar: a menu of items, each linking into a target frame.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelBar : WebControl
    {
        private readonly List<RadPanelItem> items = new List<RadPanelItem>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadPanelItem> Items { get { return items; } }

        /// <summary>
        /// Writes every level as open nested lists of links; unlike Telerik's panel bar, items
        /// never collapse and no ItemClick reaches the server.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\" class=\"RadPanelBar\">");
            RadPanelItem.RenderList(writer, items);
            writer.Write("</div>");
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelItem : Control
    {
        private readonly List<RadPanelItem> items = new List<RadPanelItem>();

        public string Text { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadPanelItem> Items { get { return items; } }

        internal static void RenderList(HtmlTextWriter writer, List<RadPanelItem> list)
        {
            writer.Write("<ul>");
            foreach (RadPanelItem item in list)
            {
                writer.Write("<li>");
                if (string.IsNullOrEmpty(item.NavigateUrl))
                    writer.Write("<span>" + HttpUtility.HtmlEncode(item.Text) + "</span>");
                else
                    writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(item.NavigateUrl) + "\" target=\""
                        + HttpUtility.HtmlAttributeEncode(item.Target) + "\">" + HttpUtility.HtmlEncode(item.Text) + "</a>");
                if (item.items.Count > 0) RenderList(writer, item.items);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }
}
