<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>SRMP 登录</title></head>
<body>
<form id="form1" runat="server">
  <p>教工号：<asp:TextBox ID="txtUsernameLogin" runat="server" /></p>
  <p>密　码：<asp:TextBox ID="txtPasswordLogin" runat="server" TextMode="Password" /></p>
  <asp:ImageButton ID="Btn_Login" runat="server" ImageUrl="images/blank.gif" AlternateText="登录" OnClick="Btn_Login_Click" />
</form>
</body>
</html>
