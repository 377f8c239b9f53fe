<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Run_termAdd" %>
<!DOCTYPE html>
<html>
<head><title>添加学期</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>学期名称：<asp:TextBox ID="txtTerm" runat="server" /></p>
  <p>开始时间：<telerik:RadDatePicker ID="rdpTimeS" runat="server" />　结束时间：<telerik:RadDatePicker ID="rdpTimeD" runat="server" /></p>
  <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
  <asp:Button ID="btnCanCel" runat="server" Text="取消" OnClick="btnCanCel_Click" />
</form>
</body>
</html>
