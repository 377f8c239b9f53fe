// Stand-in for Telerik's client-side framework: the few client functions SRMP's markup calls
// ($find(id), a grid's selected items and their data keys, the ajax manager's ajaxRequest, a tree's context menu, radopen).
using System.Web.UI;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Shares script among the controls of this stub: Register emits the helper functions, a style
    /// for rgSelectedRow rows and the $find wrapper, and PostBack returns a control's __doPostBack
    /// call.
    /// </summary>
    internal static class Client
    {
        private const string Find = @"
var SRMPFind = window.$find;
window.$find = function (id) { var e = document.getElementById(id); return e && e.control ? e.control : SRMPFind ? SRMPFind(id) : null; };
";

        /// <summary>
        /// radopen here opens a browser popup with window.open, unlike Telerik, which opens a
        /// RadWindow inside the page.
        /// </summary>
        private const string Script = @"
function SRMPGridSelect(row, multi) {
  var grid = row.parentNode.parentNode.parentNode, rows = grid.getElementsByTagName('tr'), chosen = [];
  var on = !multi || row.className.indexOf('rgSelectedRow') < 0;
  for (var i = 0; i < rows.length; i++) {
    if (rows[i] == row || !multi) rows[i].className = rows[i].className.replace(' rgSelectedRow', '') + (rows[i] == row && on ? ' rgSelectedRow' : '');
    if (rows[i].className.indexOf('rgSelectedRow') >= 0) chosen.push(rows[i].getAttribute('data-index'));
  }
  document.getElementById(grid.id + '_selected').value = chosen.join(',');
}
function SRMPGrid(id) {
  var grid = document.getElementById(id);
  grid.control = { get_masterTableView: function () { return { get_selectedItems: function () {
    var rows = grid.getElementsByTagName('tr'), items = [];
    for (var i = 0; i < rows.length; i++) if (rows[i].className.indexOf('rgSelectedRow') >= 0)
      items.push({ row: rows[i], getDataKeyValue: function (key) { return this.row.getAttribute('data-key-' + key); } });
    return items; } }; } };
}
function SRMPTreeMenu(id, path, value, item, handler) {
  handler(null, { get_node: function () { return { get_value: function () { return value; },
      select: function () { document.getElementById(id + '_selected').value = path; } }; },
    get_menuItem: function () { return { get_value: function () { return item; } }; } });
}
function radopen(url, name) {
  return window.open(url, name || '_blank', 'width=760,height=560,resizable=yes,scrollbars=yes');
}
";

        /// <summary>Registers the client functions once per page, and __doPostBack; $find is set after ASP.NET AJAX's own.</summary>
        internal static void Register(Control control)
        {
            Page page = control.Page;
            page.ClientScript.GetPostBackEventReference(control, "");
            page.ClientScript.RegisterClientScriptBlock(typeof(Client), "telerik", Script, true);
            page.ClientScript.RegisterStartupScript(typeof(Client), "find", Find, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Client), "style", "<style type=\"text/css\">.rgSelectedRow { background: #c6dcf5; }</style>", false);
        }

        internal static string PostBack(Control control, string argument)
        {
            return control.Page.ClientScript.GetPostBackEventReference(control, argument);
        }
    }
}
