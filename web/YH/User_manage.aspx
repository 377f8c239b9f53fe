<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.YH.User_manage" %>
<!DOCTYPE html>
<html>
<head><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lblTitle" runat="server" Text="修改密码" /></h3>
  <p><asp:Label ID="lblName" runat="server" Text="教工号：" /><asp:Label ID="lblNameW" runat="server" /></p>
  <p><asp:Label ID="lblTName" runat="server" Text="教工姓名：" /><asp:Label ID="lblTNameW" runat="server" /></p>
  <p><asp:Label ID="lblPassWord" runat="server" Text="新密码：" /><asp:TextBox ID="txtPassWord" runat="server" TextMode="Password" /></p>
  <p><asp:Label ID="lblAgian" runat="server" Text="再次输入：" /><asp:TextBox ID="txtAgian" runat="server" TextMode="Password" /></p>
  <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
