// Stand-in for Telerik's RadGrid: renders its data source as an HTML table with its columns, paging, sorting,
// footer aggregates, row selection, command buttons and data keys; raises its events on postback; exports
// its rows as ExcelML. The rows shown are kept in view state, so that selection, data keys and export work
// on a postback that does not rebind.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI.GridExcelBuilder;

namespace Telerik.Web.UI
{
    public class GridTableView
    {
        private readonly RadGrid owner;
        private readonly GridColumnCollection columns = new GridColumnCollection();
        private string[] dataKeyNames = new string[0];

        internal GridTableView(RadGrid owner)
        {
            this.owner = owner;
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns { get { return columns; } }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataKeyNames
        {
            get { return dataKeyNames; }
            set { dataKeyNames = value ?? new string[0]; }
        }

        /// <summary>The data keys of the items on the current page, by ItemIndex.</summary>
        public List<Hashtable> DataKeyValues
        {
            get
            {
                List<Hashtable> keys = new List<Hashtable>();
                foreach (string[] row in owner.PageRows())
                {
                    Hashtable key = new Hashtable();
                    foreach (string name in dataKeyNames) key[name] = owner.Value(row, name);
                    keys.Add(key);
                }
                return keys;
            }
        }

        public void ExportToExcel()
        {
            owner.ExportToExcel();
        }
    }

    public class GridExcelSettings
    {
        public GridExcelExportFormat Format { get; set; }
    }

    public class GridExportSettings
    {
        private readonly GridExcelSettings excel = new GridExcelSettings();

        public string FileName { get; set; }
        public bool ExportOnlyData { get; set; }
        public bool IgnorePaging { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridExcelSettings Excel { get { return excel; } }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private readonly GridTableView master;
        private readonly GridExportSettings exportSettings = new GridExportSettings();
        private List<string> fields = new List<string>();
        private List<string[]> rows = new List<string[]>();
        private List<int> selected = new List<int>();
        private bool bound, needing;

        public RadGrid()
        {
            master = new GridTableView(this);
            PageSize = 10;
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView { get { return master; } }

        public GridColumnCollection Columns { get { return master.Columns; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridExportSettings ExportSettings { get { return exportSettings; } }

        public object DataSource { get; set; }
        public string DataSourceID { get; set; }
        public bool AllowPaging { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowMultiRowSelection { get; set; }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 0); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public List<int> SelectedIndexes { get { return selected; } }

        /// <summary>
        /// Each read makes fresh items that hold just an index on the current page, unlike
        /// Telerik's SelectedItems, which are the rendered rows themselves.
        /// </summary>
        public List<GridDataItem> SelectedItems
        {
            get { return selected.ConvertAll(i => new GridDataItem(master, i)); }
        }

        public event GridNeedDataSourceEventHandler NeedDataSource;
        public event GridPageChangedEventHandler PageIndexChanged;
        public event GridPageSizeChangedEventHandler PageSizeChanged;
        public event GridSortCommandEventHandler SortCommand;
        public event GridGroupsChangingEventHandler GroupsChanging;
        public event GridCommandEventHandler ItemCommand;
        public event GridCommandEventHandler DeleteCommand;
        public event GridUpdatedEventHandler ItemUpdated;
        public event EventHandler SelectedIndexChanged;
        public event GridExcelMLStyleCreatedEventHandler ExcelMLExportStylesCreated;
        public event GridExcelMLRowCreatedEventHandler ExcelMLExportRowCreated;

        /// <summary>Binds again: asks NeedDataSource for data where it is handled, else takes DataSource.</summary>
        public void Rebind()
        {
            if (NeedDataSource != null && !needing)
            {
                needing = true;
                try { NeedDataSource(this, new GridNeedDataSourceEventArgs()); }
                finally { needing = false; }
            }
            DataBind();
        }

        /// <summary>
        /// Only a DataSet (its first table), a DataTable or a DataView gives rows; any other
        /// DataSource binds none, whereas Telerik's grid binds any IEnumerable. Each value is kept
        /// as a string in the current culture, so 1234.5 is held as "1234,5" under a culture with a
        /// decimal comma.
        /// </summary>
        public override void DataBind()
        {
            DataView view = DataSource is DataSet ? ((DataSet)DataSource).Tables[0].DefaultView
                : DataSource is DataTable ? ((DataTable)DataSource).DefaultView : DataSource as DataView;
            fields = new List<string>();
            rows = new List<string[]>();
            if (view != null)
            {
                foreach (DataColumn column in view.Table.Columns) fields.Add(column.ColumnName);
                string[] sort = ((string)ViewState["Sort"] ?? "").Split(' ');
                if (sort.Length == 2 && view.Table.Columns.Contains(sort[0]))
                    view = new DataView(view.Table, view.RowFilter, "[" + sort[0] + "] " + sort[1], view.RowStateFilter);
                foreach (DataRowView row in view)
                    rows.Add(Array.ConvertAll(row.Row.ItemArray, v => Convert.ToString(v, CultureInfo.CurrentCulture)));
            }
            bound = true;
            selected.RemoveAll(i => i >= PageRows().Count);
        }

        private int FieldIndex(string name)
        {
            int i = fields.FindIndex(f => f == name);
            return i >= 0 ? i : fields.FindIndex(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        }

        internal string Value(string[] row, string field)
        {
            int i = field == null ? -1 : FieldIndex(field);
            return i >= 0 ? row[i] : "";
        }

        private int PageCount
        {
            get { return AllowPaging ? Math.Max(1, (rows.Count + PageSize - 1) / PageSize) : 1; }
        }

        internal List<string[]> PageRows()
        {
            if (!AllowPaging) return rows;
            int page = Math.Min(CurrentPageIndex, PageCount - 1);
            return rows.GetRange(page * PageSize, Math.Min(PageSize, rows.Count - page * PageSize));
        }

        protected override object SaveViewState()
        {
            ArrayList columns = new ArrayList();
            foreach (GridColumn column in Columns) columns.Add(column.Save());
            return new object[] { base.SaveViewState(), columns, master.DataKeyNames, fields.ToArray(), new ArrayList(rows), selected.ToArray() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            Columns.Clear();
            foreach (ArrayList column in (ArrayList)state[1]) Columns.Add(GridColumn.Load(column));
            master.DataKeyNames = (string[])state[2];
            fields = new List<string>((string[])state[3]);
            rows = new List<string[]>();
            foreach (string[] row in (ArrayList)state[4]) rows.Add(row);
            selected = new List<int>((int[])state[5]);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            List<int> posted = new List<int>();
            foreach (string index in (postCollection[postDataKey] ?? "").Split(','))
                if (index != "") posted.Add(int.Parse(index));
            bool changed = string.Join(",", posted) != string.Join(",", selected);
            selected = posted;
            return changed;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] parts = eventArgument.Split('$');
            switch (parts[0])
            {
                case "Page":
                    CurrentPageIndex = int.Parse(parts[1]);
                    selected.Clear();
                    if (PageIndexChanged != null) PageIndexChanged(this, new GridPageChangedEventArgs(CurrentPageIndex));
                    break;
                case "PageSize":
                    PageSize = int.Parse(parts[1]);
                    CurrentPageIndex = 0;
                    if (PageSizeChanged != null) PageSizeChanged(this, new GridPageSizeChangedEventArgs(PageSize));
                    break;
                case "Sort":
                    string sort = (string)ViewState["Sort"];
                    ViewState["Sort"] = parts[1] + (sort == parts[1] + " ASC" ? " DESC" : " ASC");
                    if (SortCommand != null) SortCommand(this, new GridSortCommandEventArgs(parts[1]));
                    break;
                case "Command":
                    GridCommandEventArgs e = new GridCommandEventArgs(new GridDataItem(master, int.Parse(parts[2])), parts[1]);
                    if (ItemCommand != null) ItemCommand(this, e);
                    if (parts[1] == "Delete" && !e.Canceled && DeleteCommand != null) DeleteCommand(this, e);
                    break;
            }
            if (!bound && NeedDataSource != null) Rebind();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // A data source control is read only on the first request; on a postback the grid
            // shows the rows kept in view state, while Telerik's grid selects again from
            // DataSourceID when it needs data.
            if (!bound && !string.IsNullOrEmpty(DataSourceID) && !Page.IsPostBack) BindDataSourceControl();
            Client.Register(this);
        }

        /// <summary>Binds the rows of the data source control named by DataSourceID, a column for each of their properties;
        /// with no declared columns, the grid shows one for each, headed by its name.</summary>
        private void BindDataSourceControl()
        {
            DataTable table = new DataTable();
            ((IDataSource)NamingContainer.FindControl(DataSourceID)).GetView("").Select(DataSourceSelectArguments.Empty, data =>
            {
                foreach (object item in data)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    foreach (PropertyDescriptor p in properties) if (!table.Columns.Contains(p.Name)) table.Columns.Add(p.Name);
                    DataRow row = table.NewRow();
                    foreach (PropertyDescriptor p in properties) row[p.Name] = p.GetValue(item);
                    table.Rows.Add(row);
                }
            });
            // Columns are generated only here, and only when none are declared; a grid bound
            // through DataSource or NeedDataSource gets no generated columns, unlike Telerik's
            // grid, where AutoGenerateColumns is on by default.
            if (Columns.Count == 0)
                foreach (DataColumn column in table.Columns) Columns.Add(new GridBoundColumn { UniqueName = column.ColumnName, DataField = column.ColumnName, HeaderText = column.ColumnName });
            DataSource = table;
            DataBind();
        }

        private static string Attr(string value)
        {
            return HttpUtility.HtmlAttributeEncode(value ?? "");
        }

        private static string Js(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value ?? "");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            List<GridColumn> columns = new List<GridColumn>();
            foreach (GridColumn column in Columns) if (column.Visible) columns.Add(column);
            StringBuilder html = new StringBuilder();
            html.Append("<div id=\"" + ClientID + "\" class=\"RadGrid\"><input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID
                + "_selected\" value=\"" + string.Join(",", selected) + "\" /><table class=\"rgMasterTable\" border=\"1\" cellspacing=\"0\"><thead><tr>");
            foreach (GridColumn column in columns)
            {
                GridBoundColumn bound = column as GridBoundColumn;
                string header = HttpUtility.HtmlEncode(column.HeaderText);
                if (AllowSorting && bound != null)
                    header = "<a href=\"javascript:" + Attr(Client.PostBack(this, "Sort$" + bound.DataField)) + "\">" + header + "</a>";
                html.Append("<th" + (column.HeaderStyle.Width.IsEmpty ? "" : " style=\"width:" + column.HeaderStyle.Width + "\"") + ">" + header + "</th>");
            }
            html.Append("</tr></thead><tbody>");
            List<string[]> page = PageRows();
            for (int i = 0; i < page.Count; i++)
            {
                html.Append("<tr class=\"" + (i % 2 == 0 ? "rgRow" : "rgAltRow") + (selected.Contains(i) ? " rgSelectedRow" : "") + "\" data-index=\"" + i + "\"");
                foreach (string key in master.DataKeyNames) html.Append(" data-key-" + key + "=\"" + Attr(Value(page[i], key)) + "\"");
                html.Append(" onclick=\"SRMPGridSelect(this, " + (AllowMultiRowSelection ? "true" : "false") + ")\">");
                foreach (GridColumn column in columns)
                {
                    GridButtonColumn button = column as GridButtonColumn;
                    if (button == null)
                    {
                        html.Append("<td>" + HttpUtility.HtmlEncode(Value(page[i], ((GridBoundColumn)column).DataField)) + "</td>");
                        continue;
                    }
                    string click = (string.IsNullOrEmpty(button.ConfirmText) ? "" : "if (!confirm('" + Js(button.ConfirmText) + "')) return false; ")
                        + Client.PostBack(this, "Command$" + button.CommandName + "$" + i) + "; return false;";
                    string text = button.Text ?? button.CommandName;
                    html.Append("<td>" + (button.ButtonType == GridButtonColumnType.PushButton
                        ? "<input type=\"button\" value=\"" + Attr(text) + "\" onclick=\"" + Attr(click) + "\" />"
                        : "<a href=\"#\" title=\"" + Attr(button.ConfirmTitle) + "\" onclick=\"" + Attr(click) + "\">"
                          + (string.IsNullOrEmpty(button.ImageUrl) ? HttpUtility.HtmlEncode(text) : "<img src=\"" + Attr(ResolveUrl(button.ImageUrl)) + "\" alt=\"" + Attr(text) + "\" />") + "</a>") + "</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</tbody>");
            if (columns.Exists(c => c.FooterText != null || (c is GridBoundColumn && ((GridBoundColumn)c).Aggregate != GridAggregateFunction.None)))
            {
                html.Append("<tfoot><tr>");
                foreach (GridColumn column in columns) html.Append("<td>" + HttpUtility.HtmlEncode(Footer(column)) + "</td>");
                html.Append("</tr></tfoot>");
            }
            html.Append("</table>");
            if (AllowPaging)
            {
                html.Append("<div class=\"rgPager\">");
                for (int p = 0; p < PageCount; p++)
                    html.Append(p == Math.Min(CurrentPageIndex, PageCount - 1) ? " <b>" + (p + 1) + "</b>"
                        : " <a href=\"javascript:" + Attr(Client.PostBack(this, "Page$" + p)) + "\">" + (p + 1) + "</a>");
                html.Append(" <select onchange=\"" + Attr(Client.PostBack(this, "PageSize$X").Replace("'PageSize$X'", "'PageSize$' + this.value")) + "\">");
                foreach (int size in new[] { 10, 20, 50, 100 })
                    html.Append("<option" + (size == PageSize ? " selected=\"selected\"" : "") + ">" + size + "</option>");
                html.Append("</select></div>");
            }
            html.Append("</div><script type=\"text/javascript\">SRMPGrid('" + ClientID + "');</script>");
            writer.Write(html.ToString());
        }

        private string Footer(GridColumn column)
        {
            GridBoundColumn bound = column as GridBoundColumn;
            string text = column.FooterText ?? "";
            // Only Sum is computed, over every bound row rather than the page; other aggregates
            // such as Count, Avg, Min and Max, which Telerik computes, show just FooterText here.
            if (bound == null || bound.Aggregate != GridAggregateFunction.Sum) return text;
            decimal sum = 0, value;
            foreach (string[] row in rows)
                if (decimal.TryParse(Value(row, bound.DataField), out value)) sum += value;
            return text + sum.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>Sends the grid's rows (all of them with IgnorePaging) as an ExcelML workbook, FileName.xls.</summary>
        internal void ExportToExcel()
        {
            // Always writes ExcelML: ExportSettings.Excel.Format and ExportOnlyData are never
            // read, whereas Telerik's grid follows Format. Only visible GridBoundColumns are
            // written, so button columns are dropped.
            List<StyleElement> styles = new List<StyleElement> { new StyleElement("headerStyle"), new StyleElement("itemStyle"), new StyleElement("alternatingItemStyle") };
            if (ExcelMLExportStylesCreated != null) ExcelMLExportStylesCreated(this, new GridExportExcelMLStyleCreatedArgs(styles));
            List<GridBoundColumn> columns = new List<GridBoundColumn>();
            foreach (GridColumn column in Columns)
                if (column.Visible && column is GridBoundColumn) columns.Add((GridBoundColumn)column);

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n"
                + "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n<Styles>");
            foreach (StyleElement style in styles)
            {
                xml.Append("<Style ss:ID=\"" + Attr(style.Id) + "\"><Font" + (style.FontStyle.Bold ? " ss:Bold=\"1\"" : "") + (style.FontStyle.Italic ? " ss:Italic=\"1\"" : "")
                    + (style.FontStyle.Color.IsEmpty ? "" : " ss:Color=\"" + ColorTranslator.ToHtml(Color.FromArgb(style.FontStyle.Color.ToArgb())) + "\"") + "/>");
                if (!style.InteriorStyle.Color.IsEmpty)
                    xml.Append("<Interior ss:Color=\"" + ColorTranslator.ToHtml(Color.FromArgb(style.InteriorStyle.Color.ToArgb())) + "\" ss:Pattern=\"" + style.InteriorStyle.Pattern + "\"/>");
                xml.Append("</Style>");
            }
            xml.Append("</Styles>\n<Worksheet ss:Name=\"Sheet1\"><Table>\n");
            RowElement header = new RowElement();
            foreach (GridBoundColumn column in columns) header.Cells.Add(new CellElement(column.HeaderText ?? "") { StyleValue = "headerStyle" });
            AppendRow(xml, GridExportExcelMLRowType.HeaderRow, header);
            List<string[]> data = exportSettings.IgnorePaging ? rows : PageRows();
            for (int i = 0; i < data.Count; i++)
            {
                RowElement row = new RowElement();
                foreach (GridBoundColumn column in columns)
                    row.Cells.Add(new CellElement(Value(data[i], column.DataField)) { StyleValue = i % 2 == 0 ? "itemStyle" : "alternatingItemStyle" });
                AppendRow(xml, GridExportExcelMLRowType.DataRow, row);
            }
            xml.Append("</Table></Worksheet>\n</Workbook>\n");

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.ContentEncoding = Encoding.UTF8;
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode((exportSettings.FileName ?? "RadGridExport") + ".xls", Encoding.UTF8));
            response.Write(xml.ToString());
            response.End();
        }

        private void AppendRow(StringBuilder xml, GridExportExcelMLRowType type, RowElement row)
        {
            if (ExcelMLExportRowCreated != null) ExcelMLExportRowCreated(this, new GridExportExcelMLRowCreatedArgs(type, row));
            xml.Append("<Row>");
            foreach (CellElement cell in row.Cells)
            {
                string value = Convert.ToString(cell.Data.DataItem, CultureInfo.CurrentCulture);
                decimal number;
                bool isNumber = type != GridExportExcelMLRowType.HeaderRow && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
                xml.Append("<Cell" + (string.IsNullOrEmpty(cell.StyleValue) ? "" : " ss:StyleID=\"" + Attr(cell.StyleValue) + "\"") + "><Data ss:Type=\""
                    + (isNumber ? "Number" : "String") + "\">" + HttpUtility.HtmlEncode(value) + "</Data></Cell>");
            }
            xml.Append("</Row>\n");
        }
    }
}
