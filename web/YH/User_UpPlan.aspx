<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.YH.User_UpPlan" %>
<!DOCTYPE html>
<html>
<head><title>教案上传</title>
<script type="text/javascript">
function refreshGrid() { window.location.href = window.location.href; }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowDetailWin() { var id = selectedKey("grdPlan", "Eo_OpenDivisionId"); if (id) radopen("User_UpPlanData.aspx?Eo_OpenDivisionId=" + id, "Upload"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadGrid ID="grdPlan" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="grdPlan_PageIndexChanged" OnSortCommand="grdPlan_SortCommand" OnGroupsChanging="grdPlan_GroupsChanging" />
  <asp:Button ID="btnUpdate" runat="server" Text="上传教案与课件" />
</form>
</body>
</html>
