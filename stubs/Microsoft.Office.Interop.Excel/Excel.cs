// Stand-in for Excel's automation interface: Excel is a host program and can't run here. A workbook keeps its
// cells in memory (Cells[row, column] = value; a leading ' marks text, as in Excel) and SaveCopyAs writes them
// to the given path as a SpreadsheetML 2003 workbook, which Excel opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Workbooks.Add makes a WorkbookClass, and ActiveWorkbook is the one added last, so
    /// ApplicationClass.Cells works only after Add; rows and cells are kept sorted, so output
    /// follows row, then column order.
    /// </summary>
    public interface _Workbook
    {
        bool Saved { get; set; }
        Range Cells { get; }
        void SaveCopyAs(object Filename);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Application
    {
        Workbooks Workbooks { get; }
        Range Cells { get; }
        Workbook ActiveWorkbook { get; }
        void Quit();
    }

    public class Range
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        /// <summary>
        /// Reading gives the stored value or null, unlike Excel, where Cells[row, column] gives a
        /// Range.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                SortedDictionary<int, object> row;
                object value;
                return rows.TryGetValue(Convert.ToInt32(RowIndex), out row) && row.TryGetValue(Convert.ToInt32(ColumnIndex), out value) ? value : null;
            }
            set
            {
                int r = Convert.ToInt32(RowIndex);
                if (!rows.ContainsKey(r)) rows[r] = new SortedDictionary<int, object>();
                rows[r][Convert.ToInt32(ColumnIndex)] = value;
            }
        }

        internal string ToSpreadsheetML()
        {
            StringBuilder xml = new StringBuilder();
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in rows)
            {
                xml.Append("<Row ss:Index=\"" + row.Key + "\">");
                foreach (KeyValuePair<int, object> cell in row.Value)
                {
                    string text = Convert.ToString(cell.Value);
                    bool number = !(cell.Value is string) && cell.Value != null && double.TryParse(text, out double unused);
                    if (cell.Value is string && text.StartsWith("'")) text = text.Substring(1);
                    xml.Append("<Cell ss:Index=\"" + cell.Key + "\"><Data ss:Type=\"" + (number ? "Number" : "String") + "\">" + SecurityElement.Escape(text) + "</Data></Cell>");
                }
                xml.Append("</Row>\n");
            }
            return xml.ToString();
        }
    }

    public class WorkbookClass : Workbook
    {
        private readonly Range cells = new Range();

        public bool Saved { get; set; }

        public Range Cells { get { return cells; } }

        public void SaveCopyAs(object Filename)
        {
            File.WriteAllText(Convert.ToString(Filename), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n"
                + "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n"
                + "<Worksheet ss:Name=\"Sheet1\"><Table>\n" + cells.ToSpreadsheetML() + "</Table></Worksheet>\n</Workbook>\n", new UTF8Encoding(false));
        }

        /// <summary>
        /// Does nothing, unlike Excel, which closes the workbook.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> open = new List<Workbook>();

        public Workbook Add(object Template)
        {
            open.Add(new WorkbookClass());
            return open.Last();
        }

        internal Workbook Last
        {
            get { return open.LastOrDefault(); }
        }
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>The cells of the active workbook's sheet.</summary>
        public Range Cells { get { return ActiveWorkbook.Cells; } }

        public Workbook ActiveWorkbook { get { return workbooks.Last; } }

        /// <summary>
        /// Does nothing, unlike Excel, which exits the application.
        /// </summary>
        public void Quit()
        {
        }
    }
}
