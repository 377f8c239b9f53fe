<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_extend" %>
<!DOCTYPE html>
<html>
<head><title>奖金发放</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openSelectCDetailWin() { radopen("Run_Extend_Import.aspx", "Import"); }
function openSelectBReceiversWin() { var id = selectedKey("RgAllPrizeExtend", "PrizeExtendId"); if (id) radopen("Run_Extend_Update.aspx?ID=" + id, "Update"); }
function openSelectAReceiversWin() { var id = selectedKey("RgAllPrizeExtend", "PrizeExtendId"); if (id) radopen("Run_Extend_Detail.aspx?ID=" + id, "Detail"); }
function openSelectDDetailWin() { var id = selectedKey("RgAllPrizeExtend", "PrizeExtendId"); if (id) radopen("Run_Extend_Special.aspx?ID=" + id, "Special"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager2" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager2" runat="server" />
  <p>年：<asp:DropDownList ID="DropYear" runat="server"><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>
     月：<asp:DropDownList ID="DropMonth" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
     奖金类别：<asp:DropDownList ID="DropPrizeType" runat="server" /> 卡类别：<asp:DropDownList ID="DropCardType" runat="server" />
     编制：<asp:DropDownList ID="DropWeave" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
     <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
  <telerik:RadGrid ID="RgAllPrizeExtend" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="RgAllPrizeExtend_SortCommand" OnPageIndexChanged="RgAllPrizeExtend_PageIndexChanged" OnGroupsChanging="RgAllPrizeExtend_GroupsChanging" OnDeleteCommand="RgAllPrizeExtend_DeleteCommand" />
  <asp:HyperLink ID="lnkTabFiles" runat="server" NavigateUrl="~/Template/Run_extend.xls" Text="导入模板：教工号、金额" />
  <asp:Button ID="btnNewExtend" runat="server" Text="新建发放" />
  <asp:Button ID="btnExtendUpdate" runat="server" Text="修改" />
  <asp:Button ID="btnSpecial" runat="server" Text="特殊人员" />
  <asp:Button ID="btnDetail" runat="server" Text="部门明细" />
  <asp:Button ID="BtnAudit" runat="server" Text="审核" OnClick="BtnAudit_Click" />
  <asp:Button ID="BtnCancelAudit" runat="server" Text="取消审核" OnClick="BtnCancelAudit_Click" />
  <asp:Button ID="BtnExport" runat="server" Text="导出" OnClick="BtnExport_Click" />
</form>
</body>
</html>
