<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.PPM.ZendaVio_SRMP_PPM_1_2" %>
<!DOCTYPE html>
<html>
<head><title>报修类别</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>报修类别：<asp:TextBox ID="txtAddClass" runat="server" /> <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /></p>
  <p><asp:ListBox ID="lstrepairclass" runat="server" Rows="10" /> <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" /></p>
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
