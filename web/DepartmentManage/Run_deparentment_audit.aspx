<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_deparentment_audit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>部门奖金考核</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openSelectAReceiversWin() { var id = selectedKey("RgDeparentment", "DepartmentExtendId"); if (id) radopen("../GL/Run_deparentment_auditViewDetails.aspx?ID=" + id, "Detail"); }
function openSelectCDetailWin() { var id = selectedKey("RgDeparentment", "DepartmentExtendId"); if (id) radopen("Run_deparentment_auditImport.aspx?ID=" + id, "Import"); }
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
     奖金类别：<asp:DropDownList ID="DropPrizeType" runat="server" />
     编制：<asp:DropDownList ID="DropWeave" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
     <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
  <telerik:RadGrid ID="RgDeparentment" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="RgDeparentment_PageIndexChanged" OnSortCommand="RgDeparentment_SortCommand" OnGroupsChanging="RgDeparentment_GroupsChanging">
    <MasterTableView DataKeyNames="DepartmentExtendId" />
  </telerik:RadGrid>
  <asp:HyperLink ID="lnkTabFiles" runat="server" NavigateUrl="~/Template/Run_deparentment_audit.xls" Text="导入模板：教工号、金额" />
  <asp:Button ID="btnDetail" runat="server" Text="人员明细" />
  <asp:Button ID="btnImport" runat="server" Text="导入人员" />
  <asp:Button ID="BtnAudit" runat="server" Text="审核" OnClick="BtnAudit_Click" />
  <asp:Button ID="BtnCancelAudit" runat="server" Text="取消审核" OnClick="BtnCancelAudit_Click" />
  <asp:Button ID="btnClear" runat="server" Text="清空人员" OnClick="btnClear_Click" />
  <asp:Button ID="BtnExport" runat="server" Text="导出" OnClick="BtnExport_Click" />
</form>
</body>
</html>
