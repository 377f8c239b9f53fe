<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Pay_Infor_1" %>
<!DOCTYPE html>
<html>
<head><title>缴费情况</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openShowDetailWin1(exam) { radopen("Eno_Pay_Infor_2.aspx?IDD=" + encodeURIComponent(exam), "Add"); }
function openShowDetailWin2() {
  var items = $find("grdPay").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  var exam = document.getElementById("btnAddPay").getAttribute("onclick").split("'")[1];
  radopen("Eno_Pay_Infor_3.aspx?ID=" + items[0].getDataKeyValue("St_ChargeId") + "&IDD=" + encodeURIComponent(exam), "Edit");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>姓名：<asp:Label ID="lblName" runat="server" /> 应缴费用：<asp:Label ID="lblPay" runat="server" /> 减免费用：<asp:Label ID="lblderate" runat="server" /> 是否交清：<asp:Label ID="lblEff" runat="server" /></p>
  <telerik:RadGrid ID="grdPay" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="grdPay_PageIndexChanged" OnGroupsChanging="grdPay_GroupsChanging" OnSortCommand="grdPay_SortCommand" OnDeleteCommand="grdPay_DeleteCommand" />
  <asp:Button ID="btnAddPay" runat="server" Text="添加缴费" />
  <asp:Button ID="btnInfor" runat="server" Text="修改缴费" />
  <asp:Button ID="btnClear" runat="server" Text="刷新" OnClick="btnClear_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
