<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Original_View" %>
<!DOCTYPE html>
<html>
<head><title>原始资料</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>名称：<asp:TextBox ID="TxtName" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txtRemarks" runat="server" /></p>
  <asp:Button ID="BtnOk" runat="server" Text="保存" OnClick="BtnOk_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="BtnCancel_Click" />
</form>
</body>
</html>
