<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.Run_UserManage_Detail" %>
<!DOCTYPE html>
<html>
<head><title>用户角色设置</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>教工号：<asp:Label ID="lblUserNo" runat="server" />　教工姓名：<asp:Label ID="lblName" runat="server" /></p>
  <p><asp:Label ID="lblStructureNameTit" runat="server" Text="所在组织：" /><asp:Label ID="lblStructureName" runat="server" /></p>
  <p><asp:Label ID="lblRoleTit" runat="server" Text="角色：" /><asp:Label ID="lblRoleName" runat="server" /></p>
  <p>新密码：<asp:TextBox ID="txtPassWord" runat="server" TextMode="Password" />（不修改请留空）</p>
  <table><tr>
    <td>已有角色<br /><asp:ListBox ID="lstUserRole" runat="server" Rows="10" /></td>
    <td><asp:Button ID="btnAdd" runat="server" Text="← 添加" OnClick="btnAdd_Click" /><br />
        <asp:Button ID="btnDelete" runat="server" Text="删除 →" OnClick="btnDelete_Click" /></td>
    <td>可选角色<br /><asp:ListBox ID="lstSelectionRole" runat="server" Rows="10" /></td>
  </tr></table>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
