<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_Group" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>教研室听课统计</title>
<script type="text/javascript">
function openShowDetailWin() {
  var items = $find("grdGroup").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen("Select_LookEvaluate.aspx?Eo_UserId=" + items[0].getDataKeyValue("Eo_UserId"), "Look");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Label ID="lblTerm" runat="server" Text="学期：" /><asp:DropDownList ID="dropTerm" runat="server" />
  <asp:Label ID="Label2" runat="server" Text="部门：" /><asp:DropDownList ID="dropDepartment" runat="server" />
  <asp:Label ID="Label10" runat="server" />
  <asp:Button ID="btnInquire" runat="server" Text="查询" OnClick="btnInquire_Click" />
  <telerik:RadGrid ID="grdGroup" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="grdGroup_PageIndexChanged" OnSortCommand="grdGroup_SortCommand" OnGroupsChanging="grdGroup_GroupsChanging"
    OnExcelMLExportStylesCreated="grdGroup_ExcelMLExportStylesCreated" OnExcelMLExportRowCreated="grdGroup_ExcelMLExportRowCreated" />
  <asp:Button ID="btnLookEvaluate" runat="server" Text="查看听课评价" />
  <asp:Button ID="btnLookEvaluate0" runat="server" Text="导出" OnClick="btnLookEvaluate0_Click" />
  <asp:Button ID="btnReportGroup" runat="server" Text="报表" OnClick="btnReportGroup_Click" />
</form>
</body>
</html>
