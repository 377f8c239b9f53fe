<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_PrizeCard" %>
<!DOCTYPE html>
<html>
<head><title>卡管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openSelectReceiversWin() { var id = selectedKey("grdDataShow", "Id"); if (id) radopen("../DepartmentManage/Run_PrizeCard_Look.aspx?Id=" + id, "Look"); }
function openSelectRDetailWin() { radopen("../DepartmentManage/Run_PrizeCard_CardType.aspx", "CardType"); }
function openSelectaADetailWin() { radopen("../DepartmentManage/Run_PrizeCard_PrizeType.aspx", "PrizeType"); }
function openSelectBDetailWin() { radopen("../DepartmentManage/Run_PrizeCard_Insert.aspx", "Insert"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>教工号：<asp:TextBox ID="txtTeacherNo" runat="server" /> 姓名：<asp:TextBox ID="txtTeacherName" runat="server" /> 卡号：<asp:TextBox ID="txtCardNum" runat="server" /></p>
  <p>卡类别：<asp:DropDownList ID="dropCardType" runat="server" /> 部门：<asp:DropDownList ID="dropDepartment" runat="server" />
     编制：<asp:DropDownList ID="dropWeave" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
     <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnItemUpdated="grdDataShow_ItemUpdated" OnGroupsChanging="grdDataShow_OnGroupsChanging"
    OnPageIndexChanged="grdDataShow_PageIndexChanged" OnSortCommand="grdDataShow_SortCommand" OnDeleteCommand="grdDataShow_DeleteCommand" />
  <asp:HyperLink ID="lnkTabFiles" runat="server" NavigateUrl="~/Template/Run_PrizeCard.xls" Text="导入模板：教工号、卡号" />
  <asp:Button ID="btnDetail" runat="server" Text="查看" />
  <asp:Button ID="btnCardType" runat="server" Text="卡类别" />
  <asp:Button ID="btnPrizeType" runat="server" Text="奖金类别" />
  <asp:Button ID="btnInsert" runat="server" Text="导入" />
  <asp:Button ID="btnEduce" runat="server" Text="导出" OnClick="btnEduce_Click" />
</form>
</body>
</html>
