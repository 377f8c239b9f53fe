<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Run_Term" %>
<!DOCTYPE html>
<html>
<head><title>学期管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowAddWin() { radopen("Run_termAdd.aspx", "Add"); }
function openShowDetailWin() { var id = selectedKey("grdTerm", "Eo_TermId"); if (id) radopen("Run_term_info.aspx?ID=" + id, "Detail"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Label ID="lblTitle" runat="server" Text="学期管理" />
  <telerik:RadGrid ID="grdTerm" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdTerm_SortCommand" OnPageIndexChanged="grdTerm_PageIndexChanged" OnGroupsChanging="grdTerm_GroupsChanging" />
  <asp:Button ID="btnAdd" runat="server" Text="添加" />
  <asp:Button ID="btnSet" runat="server" Text="设置" />
</form>
</body>
</html>
