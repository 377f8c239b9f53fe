<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_PrizeExtend" %>
<!DOCTYPE html>
<html>
<head><title>部门奖励发放查询</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openShowDetailWin1() { var id = selectedKey("grdDataShow", "PrizeExtendId"); if (id) radopen("Select_PrizeExtend_Detail.aspx?PrizeExtendId=" + id, "Detail"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>年：<asp:DropDownList ID="DropYear" runat="server"><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>
     月：<asp:DropDownList ID="dropMonth" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
     奖金类别：<asp:DropDownList ID="dropPrizeType" runat="server" />
     <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdDataShow_GroupsChanging" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnSortCommand="grdDataShow_SortCommand" />
  <asp:Button ID="btnDetail" runat="server" Text="明细" />
</form>
</body>
</html>
