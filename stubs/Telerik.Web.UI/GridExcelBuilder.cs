// Stand-in for Telerik's ExcelML export builder: the styles and rows that the grid's ExcelML export
// hands to the page's ExcelMLExportStylesCreated / ExcelMLExportRowCreated handlers.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Web.UI
{
    public enum GridExcelExportFormat { Html, ExcelML }
}

namespace Telerik.Web.UI.GridExcelBuilder
{
    public enum InteriorPatternType { None, Solid }

    public enum GridExportExcelMLRowType { HeaderRow, DataRow, FooterRow }

    public class FontStyleElement
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public Color Color { get; set; }
    }

    public class InteriorStyleElement
    {
        public Color Color { get; set; }
        public InteriorPatternType Pattern { get; set; }
    }

    public class StyleElement
    {
        public StyleElement(string id)
        {
            Id = id;
            FontStyle = new FontStyleElement();
            InteriorStyle = new InteriorStyleElement();
        }

        public string Id { get; set; }
        public FontStyleElement FontStyle { get; private set; }
        public InteriorStyleElement InteriorStyle { get; private set; }
    }

    public class CellDataElement
    {
        public object DataItem { get; set; }
    }

    public class CellElement
    {
        public CellElement(object value)
        {
            Data = new CellDataElement { DataItem = value };
        }

        public CellDataElement Data { get; private set; }
        public string StyleValue { get; set; }
    }

    public class RowElement
    {
        public RowElement()
        {
            Cells = new List<CellElement>();
        }

        public List<CellElement> Cells { get; private set; }
    }

    public class GridExportExcelMLStyleCreatedArgs : EventArgs
    {
        internal GridExportExcelMLStyleCreatedArgs(List<StyleElement> styles) { Styles = styles; }
        public List<StyleElement> Styles { get; private set; }
    }

    public class GridExportExcelMLRowCreatedArgs : EventArgs
    {
        internal GridExportExcelMLRowCreatedArgs(GridExportExcelMLRowType rowType, RowElement row)
        {
            RowType = rowType;
            Row = row;
        }

        public GridExportExcelMLRowType RowType { get; private set; }
        public RowElement Row { get; private set; }
    }
}
