<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Extend_Detail" %>
<!DOCTYPE html>
<html>
<head><title>部门明细</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openSelectAReceiversWin() { var id = selectedKey("RgDetail", "DepartmentExtendId"); if (id) radopen("Run_Extend_Detail_Detail.aspx?ID=" + id, "Detail"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadGrid ID="RgDetail" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="RgDetail_SortCommand" OnPageIndexChanged="RgDetail_PageIndexChanged" OnGroupsChanging="RgDetail_GroupsChanging">
    <MasterTableView DataKeyNames="DepartmentExtendId" />
  </telerik:RadGrid>
  <asp:Button ID="btnDetail" runat="server" Text="人员明细" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnSure_Click" />
</form>
</body>
</html>
