<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Top" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title></head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="lblUserinformation" runat="server" />
  <asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="images/blank.gif" AlternateText="首页" OnClick="ImageButton3_Click" />
  <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="images/blank.gif" AlternateText="退出" OnClick="ImageButton2_Click" />
</form>
</body>
</html>
