<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>组织结构管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowDetailWin2() { var id = selectedKey("grdTab1DataShow", "StructureTeacherId"); if (id) radopen("StructureManage3.aspx?ID=" + id, "Detail"); }
function openShowDetailWin3() { var id = selectedKey("grdTab1DataShow", "StructureTeacherId"); if (id) radopen("StructureManage4.aspx?ID=" + id, "Transfer"); }
function openShowDetailWin4() { var no = selectedKey("grdTab2DataShow", "StructureNo"); if (no) radopen("Str_Manage5.aspx?StructureNo=" + no, "Detail"); }
function openShowDetailWin5() { var no = selectedKey("grdTab2DataShow", "StructureNo"); if (no) radopen("Str_Manage_11.aspx?StructureNo=" + no, "People"); }
function onContextMenuItemClicking(sender, args) {
  var node = args.get_node(), no = node.get_value();
  switch (args.get_menuItem().get_value()) {
    case "AddType": radopen("Str_Manage_6.aspx", "Add"); break;
    case "AddStructure": radopen("Str_Manage_7.aspx?OrganizationalStructureNo=" + no, "Add"); break;
    case "Job": radopen("Str_Manage_10.aspx?OrganizationalStructureNo=" + no, "Job"); break;
    case "AddPeople": radopen("Str_Manage_9.aspx?StructureNo=" + no, "Add"); break;
    case "End": radopen("Str_Manage_8.aspx?StructureNo=" + no, "End"); break;
    case "People": radopen("Str_Manage_11.aspx?StructureNo=" + no, "People"); break;
    case "Delete": if (confirm("确定要删除吗？")) { node.select(); $find("RadAjaxManager1").ajaxRequest("delete"); } break;
  }
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadTreeViewContextMenu ID="MainContextMenu1" runat="server">
    <Items><telerik:RadMenuItem Text="添加类别" Value="AddType" /></Items>
  </telerik:RadTreeViewContextMenu>
  <telerik:RadTreeViewContextMenu ID="MainContextMenu2" runat="server">
    <Items><telerik:RadMenuItem Text="成立组织" Value="AddStructure" /><telerik:RadMenuItem Text="职位" Value="Job" /><telerik:RadMenuItem Text="删除" Value="Delete" /></Items>
  </telerik:RadTreeViewContextMenu>
  <telerik:RadTreeViewContextMenu ID="MainContextMenu3" runat="server">
    <Items><telerik:RadMenuItem Text="添加人员" Value="AddPeople" /><telerik:RadMenuItem Text="结束组织" Value="End" /><telerik:RadMenuItem Text="成员" Value="People" /><telerik:RadMenuItem Text="删除" Value="Delete" /></Items>
  </telerik:RadTreeViewContextMenu>
  <table><tr><td valign="top">
    <telerik:RadTreeView ID="RadTreeView1" runat="server" OnNodeClick="RadTreeView1_NodeClick" OnNodeExpand="RadTreeView1_NodeExpand"
      OnContextMenuItemClick="RadTreeView1_ContextMenuItemClick" OnClientContextMenuItemClicking="onContextMenuItemClicking" />
  </td><td valign="top">
    <telerik:RadTabStrip ID="RadTabStrip1" runat="server" MultiPageID="RadMultiPage1">
      <Tabs><telerik:RadTab Text="组织人员" /><telerik:RadTab Text="组织" /></Tabs>
    </telerik:RadTabStrip>
    <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
      <telerik:RadPageView ID="RadPageView1" runat="server">
        教工号：<asp:TextBox ID="txtTeacherNo" runat="server" />
        教工姓名：<asp:TextBox ID="txtTeacherName" runat="server" />
        在职情况：<asp:DropDownList ID="dropTeacherState" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在职</asp:ListItem><asp:ListItem>退休</asp:ListItem><asp:ListItem>离职</asp:ListItem></asp:DropDownList>
        是否在编：<asp:DropDownList ID="dropTeacherWeave" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
        <asp:Button ID="btnTab1Confirm" runat="server" Text="查看" OnClick="btnTab1Confirm_Click" />
        <telerik:RadGrid ID="grdTab1DataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
          OnSortCommand="grdTab1DataShow_SortCommand" OnPageIndexChanged="grdTab1DataShow_PageIndexChanged" OnGroupsChanging="grdTab1DataShow_GroupsChanging" />
        <asp:Button ID="btnTab1Detail" runat="server" Text="详细资料" />
        <asp:Button ID="btnTab1Transfer" runat="server" Text="流动" />
      </telerik:RadPageView>
      <telerik:RadPageView ID="RadPageView2" runat="server">
        组织类别：<asp:DropDownList ID="dropStructure" runat="server" />
        是否历史：<asp:DropDownList ID="dropHistory" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList>
        <asp:Button ID="btnTab2Confirm" runat="server" Text="查看" OnClick="btnTab2Confirm_Click" />
        <telerik:RadGrid ID="grdTab2DataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
          OnSortCommand="grdTab2DataShow_SortCommand" OnPageIndexChanged="grdTab2DataShow_PageIndexChanged" OnGroupsChanging="grdTab2DataShow_GroupsChanging" />
        <asp:Button ID="btnDepartmentPop" runat="server" Text="组织人员" />
        <asp:Button ID="btnTab2Detail" runat="server" Text="详细资料" />
      </telerik:RadPageView>
    </telerik:RadMultiPage>
  </td></tr></table>
</form>
</body>
</html>
