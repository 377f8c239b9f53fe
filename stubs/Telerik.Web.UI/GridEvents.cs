// Stand-in for Telerik's grid event arguments and delegates.
using System;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Holds only the owning view and an index, unlike Telerik's GridDataItem, whose indexer and
    /// GetDataKeyValue read cells and keys; here a row's keys come from
    /// OwnerTableView.DataKeyValues[ItemIndex].
    /// </summary>
    public class GridDataItem
    {
        internal GridDataItem(GridTableView owner, int itemIndex)
        {
            OwnerTableView = owner;
            ItemIndex = itemIndex;
        }

        public GridTableView OwnerTableView { get; private set; }
        public int ItemIndex { get; private set; }
    }

    public class GridCommandEventArgs : EventArgs
    {
        internal GridCommandEventArgs(GridDataItem item, string commandName)
        {
            Item = item;
            CommandName = commandName;
        }

        public GridDataItem Item { get; private set; }
        public string CommandName { get; private set; }
        public bool Canceled { get; set; }
    }

    public class GridSortCommandEventArgs : EventArgs
    {
        internal GridSortCommandEventArgs(string sortExpression) { SortExpression = sortExpression; }
        public string SortExpression { get; private set; }
    }

    public class GridPageChangedEventArgs : EventArgs
    {
        internal GridPageChangedEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; private set; }
    }

    public class GridPageSizeChangedEventArgs : EventArgs
    {
        internal GridPageSizeChangedEventArgs(int newPageSize) { NewPageSize = newPageSize; }
        public int NewPageSize { get; private set; }
    }

    public class GridGroupsChangingEventArgs : EventArgs { }

    /// <summary>
    /// Carries nothing, whereas Telerik's arguments tell the RebindReason.
    /// </summary>
    public class GridNeedDataSourceEventArgs : EventArgs { }

    public class GridUpdatedEventArgs : EventArgs { }

    public delegate void GridCommandEventHandler(object source, GridCommandEventArgs e);
    public delegate void GridSortCommandEventHandler(object source, GridSortCommandEventArgs e);
    public delegate void GridPageChangedEventHandler(object source, GridPageChangedEventArgs e);
    public delegate void GridPageSizeChangedEventHandler(object source, GridPageSizeChangedEventArgs e);
    public delegate void GridGroupsChangingEventHandler(object source, GridGroupsChangingEventArgs e);
    public delegate void GridNeedDataSourceEventHandler(object source, GridNeedDataSourceEventArgs e);
    public delegate void GridUpdatedEventHandler(object source, GridUpdatedEventArgs e);
    public delegate void GridExcelMLStyleCreatedEventHandler(object source, GridExcelBuilder.GridExportExcelMLStyleCreatedArgs e);
    public delegate void GridExcelMLRowCreatedEventHandler(object source, GridExcelBuilder.GridExportExcelMLRowCreatedArgs e);
}
