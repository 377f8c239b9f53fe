<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.Run_PopedomManage" %>
<!DOCTYPE html>
<html>
<head><title>用户管理</title>
<script type="text/javascript">
function openSelectReceiversWin() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择教工！"); return; }
  radopen("Run_UserManage_Detail.aspx?ID=" + encodeURIComponent(items[0].getDataKeyValue("Eo_UserLog")), "Detail");
}
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>教工号：<asp:TextBox ID="txtLog" runat="server" />　教工姓名：<asp:TextBox ID="txtName" runat="server" /></p>
  <p>组织大类：<asp:DropDownList ID="dropOrgStructure" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropOrgStructure_SelectedIndexChanged" />
     组织：<asp:DropDownList ID="drpXStructure" runat="server" />
     角色：<asp:DropDownList ID="drpState" runat="server" />
     教工状态：<asp:DropDownList ID="drpZState" runat="server">
       <asp:ListItem>全部</asp:ListItem><asp:ListItem>在职</asp:ListItem><asp:ListItem>退休</asp:ListItem><asp:ListItem>离职</asp:ListItem>
     </asp:DropDownList>
     <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" /></p>
  <asp:Button ID="btnDetail" runat="server" Text="详细" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdDataShow_SortCommand" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnGroupsChanging="grdDataShow_GroupsChanging" />
</form>
</body>
</html>
