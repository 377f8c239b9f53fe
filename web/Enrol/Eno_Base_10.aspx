<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_10" %>
<!DOCTYPE html>
<html>
<head><title>添加年度</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>年度名称：<asp:TextBox ID="TxtYearName" runat="server" /></p>
  <p>开始时间：<telerik:RadDatePicker ID="RadDateStart" runat="server" /> <asp:Label ID="lblTimeD" runat="server" Text="结束时间：" /><telerik:RadDatePicker ID="RadDateEnd" runat="server" /></p>
  <p>备注：<asp:TextBox ID="TxtNotes" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="btnTab1Confirm1_Click" />
</form>
</body>
</html>
