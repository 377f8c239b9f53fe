<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_14" %>
<!DOCTYPE html>
<html>
<head><title>班级</title></head>
<body>
<form id="form1" runat="server">
  <p>班级：<asp:TextBox ID="TxtClassName" runat="server" /></p>
  <p>年度：<asp:DropDownList ID="DropClYear" runat="server" /> 状态：<asp:DropDownList ID="DropClState" runat="server"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></p>
  <p>备注：<asp:TextBox ID="TxtNotes" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" />
</form>
</body>
</html>
