<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Extend_Special" %>
<!DOCTYPE html>
<html>
<head><title>特殊人员</title>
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
function openSelectAReceiversWin() { var id = selectedKey("RgSpecialPeople", "PrizeId"); if (id) radopen("Run_Extend_SpecialUpdate.aspx?ID=" + id, "Update"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>教工号：<asp:TextBox ID="TxtTeacherId" runat="server" /> 姓名：<asp:TextBox ID="TxtName" runat="server" />
     <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
  <telerik:RadGrid ID="RgSpecialPeople" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="RgSpecialPeople_SortCommand" OnPageIndexChanged="RgSpecialPeople_PageIndexChanged" OnGroupsChanging="RgSpecialPeople_GroupsChanging" OnDeleteCommand="RgSpecialPeople_DeleteCommand" />
  <asp:Button ID="btnUpdate" runat="server" Text="修改" />
  <asp:Button ID="BtnCancel" runat="server" Text="关闭" OnClick="BtnCancel_Click" />
</form>
</body>
</html>
