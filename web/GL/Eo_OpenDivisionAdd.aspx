<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Eo_OpenDivisionAdd" %>
<!DOCTYPE html>
<html>
<head><title>添加公开课</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p><asp:Label ID="lblOpenDivision" runat="server" Text="课程名：" /><asp:TextBox ID="txtOpenDivision" runat="server" /></p>
  <p><asp:Label ID="lblTeacher" runat="server" Text="开课教师：" /><asp:DropDownList ID="dropTeacher" runat="server" /></p>
  <p><asp:Label ID="lblPlace" runat="server" Text="地点：" /><asp:TextBox ID="txtPlace" runat="server" /></p>
  <p><asp:Label ID="lblTrem" runat="server" Text="学期：" /><asp:DropDownList ID="dropTerm" runat="server" /></p>
  <p><asp:Label ID="lblType" runat="server" Text="类别：" /><asp:DropDownList ID="dropType" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem>公开课</asp:ListItem><asp:ListItem>示范课</asp:ListItem><asp:ListItem>观摩课</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="Label1" runat="server" Text="开课时间：" /><telerik:RadDatePicker ID="dtpClassTime" runat="server" /></p>
  <p><asp:Label ID="lblClassNum" runat="server" Text="课序：" /><asp:DropDownList ID="dropClassNum" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem>1-2节</asp:ListItem><asp:ListItem>3-4节</asp:ListItem><asp:ListItem>5-6节</asp:ListItem><asp:ListItem>7-8节</asp:ListItem><asp:ListItem>9-10节</asp:ListItem></asp:DropDownList></p>
  <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
