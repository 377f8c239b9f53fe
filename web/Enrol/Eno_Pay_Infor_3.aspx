<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Pay_Infor_3" %>
<!DOCTYPE html>
<html>
<head><title>修改缴费</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager2" runat="server" />
  <p>缴费名称：<asp:TextBox ID="txtPayName" runat="server" /> 缴费时间：<telerik:RadDatePicker ID="dtpPayTime" runat="server" /></p>
  <p>缴费金额：<asp:TextBox ID="txtPay" runat="server" /> 发票号：<asp:TextBox ID="txtPayInvo" runat="server" /></p>
  <asp:Button ID="btnTab1Confirm0" runat="server" Text="确定" OnClick="btnTab1Confirm0_Click" />
  <asp:Button ID="btnTab1Confirm1" runat="server" Text="取消" OnClick="btnTab1Confirm1_Click" />
</form>
</body>
</html>
