// Stand-in for Telerik's RadTreeView: nested nodes kept across postbacks, server-side expand (NodeExpand),
// NodeClick with SelectedNode, and context-menu items that raise ContextMenuItemClick for their node, or call the
// client function OnClientContextMenuItemClicking (args.get_node(): get_value, select; args.get_menuItem(): get_value);
// a node selected in the browser posts back with the form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum TreeNodeExpandMode { ClientSide, ServerSide, ServerSideCallBack }

    public class RadTreeNodeCollection : List<RadTreeNode>
    {
        private readonly RadTreeNode parent;

        internal RadTreeNodeCollection(RadTreeNode parent)
        {
            this.parent = parent;
        }

        public new void Add(RadTreeNode node)
        {
            node.ParentNode = parent;
            base.Add(node);
        }
    }

    public class RadTreeNode
    {
        public RadTreeNode()
        {
            Nodes = new RadTreeNodeCollection(this);
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public string ImageUrl { get; set; }
        public TreeNodeExpandMode ExpandMode { get; set; }
        public bool Expanded { get; set; }
        public string ContextMenuID { get; set; }
        public RadTreeNodeCollection Nodes { get; private set; }
        public RadTreeNode ParentNode { get; internal set; }

        internal ArrayList Save()
        {
            ArrayList children = new ArrayList();
            foreach (RadTreeNode node in Nodes) children.Add(node.Save());
            return new ArrayList { Text, Value, ImageUrl, (int)ExpandMode, Expanded, ContextMenuID, children };
        }

        internal static RadTreeNode Load(ArrayList state)
        {
            RadTreeNode node = new RadTreeNode
            {
                Text = (string)state[0], Value = (string)state[1], ImageUrl = (string)state[2],
                ExpandMode = (TreeNodeExpandMode)(int)state[3], Expanded = (bool)state[4], ContextMenuID = (string)state[5]
            };
            foreach (ArrayList child in (ArrayList)state[6]) node.Nodes.Add(Load(child));
            return node;
        }
    }

    public class RadMenuItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadTreeViewContextMenu : Control
    {
        private readonly List<RadMenuItem> items = new List<RadMenuItem>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadMenuItem> Items { get { return items; } }

        /// <summary>
        /// Writes nothing; its items appear instead as bracketed links after each node that names
        /// this menu in ContextMenuID, whereas Telerik shows a context menu on right-click.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    public class RadTreeNodeEventArgs : EventArgs
    {
        internal RadTreeNodeEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; private set; }
    }

    public class RadTreeViewContextMenuEventArgs : EventArgs
    {
        internal RadTreeViewContextMenuEventArgs(RadTreeNode node, RadMenuItem menuItem)
        {
            Node = node;
            MenuItem = menuItem;
        }

        public RadTreeNode Node { get; private set; }
        public RadMenuItem MenuItem { get; private set; }
    }

    public delegate void RadTreeViewEventHandler(object sender, RadTreeNodeEventArgs e);
    public delegate void RadTreeViewContextMenuEventHandler(object sender, RadTreeViewContextMenuEventArgs e);

    public class RadTreeView : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private readonly RadTreeNode root = new RadTreeNode();

        public RadTreeNodeCollection Nodes { get { return root.Nodes; } }

        /// <summary>
        /// Only one node is tracked, by its index path such as "0_2" (the third child of the first
        /// root node); Telerik's tree can also hold several in SelectedNodes.
        /// </summary>
        public RadTreeNode SelectedNode
        {
            get { return Find((string)ViewState["Selected"]); }
        }

        public string OnClientContextMenuItemClicking { get; set; }

        public event RadTreeViewEventHandler NodeClick;
        public event RadTreeViewEventHandler NodeExpand;
        public event RadTreeViewContextMenuEventHandler ContextMenuItemClick;

        private RadTreeNode Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            RadTreeNode node = root;
            foreach (string index in path.Split('_'))
            {
                int i = int.Parse(index);
                if (i >= node.Nodes.Count) return null;
                node = node.Nodes[i];
            }
            return node;
        }

        protected override object SaveViewState()
        {
            return new object[] { base.SaveViewState(), root.Save() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            Nodes.Clear();
            foreach (RadTreeNode node in RadTreeNode.Load((ArrayList)state[1]).Nodes) Nodes.Add(node);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            ViewState["Selected"] = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] parts = eventArgument.Split('$');
            RadTreeNode node = Find(parts[1]);
            if (node == null) return;
            switch (parts[0])
            {
                case "Click":
                    ViewState["Selected"] = parts[1];
                    if (NodeClick != null) NodeClick(this, new RadTreeNodeEventArgs(node));
                    break;
                case "Expand":
                    node.Expanded = true;
                    if (node.ExpandMode != TreeNodeExpandMode.ClientSide && node.Nodes.Count == 0 && NodeExpand != null)
                        NodeExpand(this, new RadTreeNodeEventArgs(node));
                    break;
                case "Collapse":
                    node.Expanded = false;
                    break;
                case "Menu":
                    ViewState["Selected"] = parts[1];
                    RadTreeViewContextMenu menu = NamingContainer.FindControl(node.ContextMenuID ?? "") as RadTreeViewContextMenu;
                    if (menu != null && ContextMenuItemClick != null)
                        ContextMenuItemClick(this, new RadTreeViewContextMenuEventArgs(node, menu.Items[int.Parse(parts[2])]));
                    break;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Client.Register(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder("<div id=\"" + ClientID + "\" class=\"RadTreeView\"><input type=\"hidden\" name=\"" + UniqueID + "\" id=\""
                + ClientID + "_selected\" value=\"" + ViewState["Selected"] + "\" />");
            RenderNodes(html, Nodes, "");
            writer.Write(html.Append("</div>").ToString());
        }

        private string Link(string argument, string text)
        {
            return "<a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(Client.PostBack(this, argument)) + "\">" + text + "</a>";
        }

        private void RenderNodes(StringBuilder html, List<RadTreeNode> nodes, string prefix)
        {
            html.Append("<ul>");
            for (int i = 0; i < nodes.Count; i++)
            {
                RadTreeNode node = nodes[i];
                string path = prefix + i;
                bool expandable = node.Nodes.Count > 0 || node.ExpandMode != TreeNodeExpandMode.ClientSide;
                // Every expand or collapse is a postback here, ClientSide nodes included, whereas
                // Telerik expands ClientSide nodes in the browser.
                html.Append("<li>" + (!expandable ? "" : node.Expanded ? Link("Collapse$" + path, "-") : Link("Expand$" + path, "+")) + " ");
                if (!string.IsNullOrEmpty(node.ImageUrl)) html.Append("<img src=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl(node.ImageUrl)) + "\" alt=\"\" />");
                string text = HttpUtility.HtmlEncode(node.Text);
                html.Append(Link("Click$" + path, path == (string)ViewState["Selected"] ? "<b>" + text + "</b>" : text));
                RadTreeViewContextMenu menu = NamingContainer.FindControl(node.ContextMenuID ?? "") as RadTreeViewContextMenu;
                if (menu != null)
                    for (int m = 0; m < menu.Items.Count; m++)
                        html.Append(" [" + (string.IsNullOrEmpty(OnClientContextMenuItemClicking) ? Link("Menu$" + path + "$" + m, HttpUtility.HtmlEncode(menu.Items[m].Text))
                            : "<a href=\"javascript:" + HttpUtility.HtmlAttributeEncode("SRMPTreeMenu('" + ClientID + "', '" + path + "', '" + HttpUtility.JavaScriptStringEncode(node.Value)
                                + "', '" + HttpUtility.JavaScriptStringEncode(menu.Items[m].Value) + "', " + OnClientContextMenuItemClicking + ")") + "\">" + HttpUtility.HtmlEncode(menu.Items[m].Text) + "</a>") + "]");
                if (node.Expanded && node.Nodes.Count > 0) RenderNodes(html, node.Nodes, path + "_");
                html.Append("</li>");
            }
            html.Append("</ul>");
        }
    }
}
