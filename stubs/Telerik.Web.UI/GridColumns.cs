// Stand-in for Telerik's grid columns: bound columns (with footer aggregates) and button columns.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Columns keep their settings as properties, and Save and Load turn them into an ArrayList of
    /// six shared entries followed by the subclass's own. Load builds a GridButtonColumn for that
    /// saved type name and a GridBoundColumn for any other. GridAggregateFunction has only None and
    /// Sum, unlike Telerik, which also offers aggregates such as Count and Avg.
    /// </summary>
    public enum GridAggregateFunction { None, Sum }

    public enum GridButtonColumnType { LinkButton, PushButton, ImageButton }

    public enum GridConfirmDialogType { Classic, RadWindow }

    public abstract class GridColumn
    {
        private readonly Style headerStyle = new Style();

        public string UniqueName { get; set; }
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public bool Visible { get; set; } = true;
        public Style HeaderStyle { get { return headerStyle; } }

        /// <summary>The column as the grid keeps it across postbacks.</summary>
        internal virtual ArrayList Save()
        {
            return new ArrayList { GetType().Name, UniqueName, HeaderText, FooterText, Visible, headerStyle.Width.ToString() };
        }

        internal static GridColumn Load(ArrayList state)
        {
            GridColumn column = (string)state[0] == "GridButtonColumn" ? (GridColumn)new GridButtonColumn() : new GridBoundColumn();
            column.UniqueName = (string)state[1];
            column.HeaderText = (string)state[2];
            column.FooterText = (string)state[3];
            column.Visible = (bool)state[4];
            column.headerStyle.Width = Unit.Parse((string)state[5]);
            column.LoadRest(state);
            return column;
        }

        internal abstract void LoadRest(ArrayList state);
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }
        public string DataFormatString { get; set; }
        public GridAggregateFunction Aggregate { get; set; }

        internal override ArrayList Save()
        {
            ArrayList state = base.Save();
            state.AddRange(new object[] { DataField, DataFormatString, (int)Aggregate });
            return state;
        }

        internal override void LoadRest(ArrayList state)
        {
            DataField = (string)state[6];
            DataFormatString = (string)state[7];
            Aggregate = (GridAggregateFunction)(int)state[8];
        }
    }

    public class GridButtonColumn : GridColumn
    {
        public GridButtonColumnType ButtonType { get; set; }
        public string CommandName { get; set; }
        public string Text { get; set; }
        public string ImageUrl { get; set; }
        public string ConfirmText { get; set; }
        public string ConfirmTitle { get; set; }
        public GridConfirmDialogType ConfirmDialogType { get; set; }

        internal override ArrayList Save()
        {
            ArrayList state = base.Save();
            state.AddRange(new object[] { (int)ButtonType, CommandName, Text, ImageUrl, ConfirmText, ConfirmTitle });
            return state;
        }

        internal override void LoadRest(ArrayList state)
        {
            ButtonType = (GridButtonColumnType)(int)state[6];
            CommandName = (string)state[7];
            Text = (string)state[8];
            ImageUrl = (string)state[9];
            ConfirmText = (string)state[10];
            ConfirmTitle = (string)state[11];
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        public void AddAt(int index, GridColumn column)
        {
            Insert(index, column);
        }
    }
}
