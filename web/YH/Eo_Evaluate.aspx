<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.YH.Eo_Evaluate" %>
<!DOCTYPE html>
<html>
<head><title>教学评价</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowDetailWin() { var id = selectedKey("gridShowData", "Eo_OpenDivisionId"); if (id) radopen("Eo_EvaluateClass.aspx?Eo_OpenDivisionId=" + id, "Evaluate"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Label ID="lblClassName" runat="server" Text="课程名：" /><asp:TextBox ID="txtClassName" runat="server" />
  <asp:Label ID="lblTeacherName" runat="server" Text="开课教师：" /><asp:TextBox ID="txtTeacherName" runat="server" />
  <asp:Label ID="lblStartTime" runat="server" Text="开课时间：" /><telerik:RadDatePicker ID="dtpStartTime" runat="server" />
  <asp:Label ID="lblEndTime" runat="server" Text="至" /><telerik:RadDatePicker ID="dtpEndTime" runat="server" />
  <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" />
  <telerik:RadGrid ID="gridShowData" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="gridShowData_PageIndexChanged" OnSortCommand="gridShowData_SortCommand" OnGroupsChanging="gridShowData_GroupsChanging" />
  <asp:Button ID="btnUpdate" runat="server" Text="评定" />
</form>
</body>
</html>
