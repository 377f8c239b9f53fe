<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.Run_PopedomManage_Detail" %>
<!DOCTYPE html>
<html>
<head><title>角色功能设置</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>角色编号：<asp:Label ID="Label1" runat="server" />　角色名称：<asp:TextBox ID="txtRealName" runat="server" /></p>
  <table><tr>
    <td>已选功能<br /><asp:ListBox ID="lstAlreadySelect" runat="server" SelectionMode="Multiple" Rows="20" /></td>
    <td><asp:Button ID="btnDelete" runat="server" Text="← 添加" OnClick="btnDelete_Click" /><br />
        <asp:Button ID="btnAdd" runat="server" Text="移除 →" OnClick="btnAdd_Click" /></td>
    <td>待选功能<br /><asp:ListBox ID="lstStaySelect" runat="server" SelectionMode="Multiple" Rows="20" /></td>
  </tr></table>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
