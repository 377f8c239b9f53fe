<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Run_deparentment_auditViewDetails" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>人员明细</title>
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
function openSelectAReceiversWin() { var id = selectedKey("RgDeparentmentDetail", "PrizeId"); if (id) radopen("../DepartmentManage/Run_Department_auditUpdate.aspx?ID=" + id, "Update"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager2" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>教工号：<asp:TextBox ID="TxtUserLog" runat="server" /> 姓名：<asp:TextBox ID="TxtUserName" runat="server" />
     <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
  <telerik:RadGrid ID="RgDeparentmentDetail" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="RgDeparentmentDetail_PageIndexChanged" OnSortCommand="RgDeparentmentDetail_SortCommand" OnDeleteCommand="RgDeparentmentDetail_DeleteCommand" />
  <asp:Button ID="btnUpdate" runat="server" Text="调整" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
