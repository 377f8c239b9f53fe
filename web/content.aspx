<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Content" %>
<!DOCTYPE html>
<html>
<head><title>个人首页</title></head>
<body>
<form id="form1" runat="server">
  <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/blank.gif" AlternateText="教学评价查询" OnClick="ImageButton1_Click" />
  <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="images/blank.gif" AlternateText="综合查询" OnClick="ImageButton2_Click" />
  <asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="images/blank.gif" AlternateText="教学评价" OnClick="ImageButton3_Click" />
  <asp:ImageButton ID="ImageButton4" runat="server" ImageUrl="images/blank.gif" AlternateText="教案上传" OnClick="ImageButton4_Click" />
  <asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="images/blank.gif" AlternateText="奖金发放查询" OnClick="ImageButton5_Click" />
  <asp:ImageButton ID="ImageButton6" runat="server" ImageUrl="images/blank.gif" AlternateText="学期管理" OnClick="ImageButton6_Click" />
  <asp:ImageButton ID="ImageButton7" runat="server" ImageUrl="images/blank.gif" AlternateText="部门审核" OnClick="ImageButton7_Click" />
  <asp:ImageButton ID="ImageButton8" runat="server" ImageUrl="images/blank.gif" AlternateText="人事管理" OnClick="ImageButton8_Click" />
  <asp:ImageButton ID="ImageButton9" runat="server" ImageUrl="images/blank.gif" AlternateText="奖金卡发放" OnClick="ImageButton9_Click" />
  <asp:ImageButton ID="ImageButton10" runat="server" ImageUrl="images/blank.gif" AlternateText="系统管理" OnClick="ImageButton10_Click" />
</form>
</body>
</html>
