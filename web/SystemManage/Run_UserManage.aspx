<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.Run_UserManage" %>
<!DOCTYPE html>
<html>
<head><title>角色管理</title>
<script type="text/javascript">
function openSelectAddWin() { radopen("Run_UserManage_Add.aspx", "Add"); }
function openSelectReceiversWin() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择角色！"); return; }
  radopen("Run_PopedomManage_Detail.aspx?ID=" + items[0].getDataKeyValue("PdmId"), "Detail");
}
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Button ID="btnAdd" runat="server" Text="添加" />
  <asp:Button ID="btnDetail" runat="server" Text="详细" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdDataShow_SortCommand" OnPageIndexChanged="grdDataShow_PageIndexChanged"
    OnGroupsChanging="grdDataShow_GroupsChanging" OnDeleteCommand="grdDataShow_DeleteCommand" />
</form>
</body>
</html>
