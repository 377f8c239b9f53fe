<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.PPM.ZendaVio_SRMP_PPM_1" %>
<!DOCTYPE html>
<html>
<head><title>我的报修</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openSelectSDetailWin1() {
  var items = $find("grdrepairdetail").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择报修单！"); return; }
  radopen("ZendaVio_SRMP_PPM_1_4.aspx?Id=" + items[0].getDataKeyValue("tb_repairdetailId"), "Detail");
}
function openSelectReceiversWin() { radopen("ZendaVio_SRMP_PPM_1_1.aspx", "Create"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  报修时间：<telerik:RadDatePicker ID="dtpStartTime" runat="server" /> 至 <telerik:RadDatePicker ID="dtpEndTime" runat="server" />
  回复与否：<telerik:RadComboBox ID="cboreversestate" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></telerik:RadComboBox>
  解决与否：<telerik:RadComboBox ID="cboresolvestate" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></telerik:RadComboBox>
  <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
  <telerik:RadGrid ID="grdrepairdetail" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdrepairdetail_GroupsChanging" OnPageIndexChanged="grdrepairdetail_PageIndexChanged" OnSortCommand="grdrepairdetail_SortCommand" OnDeleteCommand="grdrepairdetail_DeleteCommand" />
  <asp:Button ID="btnDetail" runat="server" Text="详细" />
  <asp:Button ID="btnCreate" runat="server" Text="报修" />
</form>
</body>
</html>
