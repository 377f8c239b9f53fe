<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_8" %>
<!DOCTYPE html>
<html>
<head><title>结束组织</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>结束时间：<telerik:RadDatePicker ID="dtpEndTime" runat="server" /></p>
  <p>结束原因：<asp:TextBox ID="txtEndCause" runat="server" TextMode="MultiLine" /></p>
  <p>备注：<asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
