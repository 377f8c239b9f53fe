<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.Run_UserManage_Add" %>
<!DOCTYPE html>
<html>
<head><title>添加角色</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>角色名称：<asp:TextBox ID="txtPopedom" runat="server" /></p>
  <p>备　　注：<asp:TextBox ID="txtRemarks" runat="server" /></p>
  <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
