<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Eo_OpenDivision" %>
<!DOCTYPE html>
<html>
<head><title>公开课管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowDetailWin3() { radopen("Eo_OpenDivisionAdd.aspx", "Add"); }
function openShowDetailWin2() { var id = selectedKey("grdDataShow", "Eo_OpenDivisionId"); if (id) radopen("Eo_EvaluateLook.aspx?Eo_OpenDivisionId=" + id, "Look"); }
function openShowDetailWin1() { var id = selectedKey("grdDataShow", "Eo_OpenDivisionId"); if (id) radopen("Eo_OpenDivisionUpdate.aspx?Eo_OpenDivisionId=" + id, "Update"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Label ID="lblQueryClass" runat="server" Text="课程名：" /><asp:TextBox ID="txtQueryClass" runat="server" />
  <asp:Label ID="lblQueryTeacher" runat="server" Text="开课教师：" /><asp:TextBox ID="txtQueryTeacher" runat="server" />
  <asp:Label ID="lblStartTime" runat="server" Text="开课时间：" /><telerik:RadDatePicker ID="dtpStartTime" runat="server" />
  <asp:Label ID="lblEndTime" runat="server" Text="至" /><telerik:RadDatePicker ID="dtpEndTime" runat="server" />
  <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="grdDataShow_PageIndexChanged" OnGroupsChanging="grdDataShow_GroupsChanging" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged"
    OnSortCommand="grdDataShow_SortCommand" OnDeleteCommand="grdDataShow_DeleteCommand" />
  <asp:Button ID="btnAdd" runat="server" Text="添加" />
  <asp:Button ID="btnLook" runat="server" Text="查看" />
  <asp:Button ID="btnUpdate" runat="server" Text="修改" />
</form>
</body>
</html>
