<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Eo_OpenDivisionUpdate" %>
<!DOCTYPE html>
<html>
<head><title>修改公开课</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openShowDetailWin1() { radopen("Eo_SetStaff.aspx", "SetStaff"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p><asp:Label ID="lblOpenDivision" runat="server" Text="课程名：" /><asp:TextBox ID="txtOpenDivision" runat="server" /></p>
  <p><asp:Label ID="lblTeacher" runat="server" Text="开课教师：" /><asp:DropDownList ID="dropTeacher" runat="server" /></p>
  <p><asp:Label ID="lblPlace" runat="server" Text="地点：" /><asp:TextBox ID="txtPlace" runat="server" /></p>
  <p>类别：<asp:DropDownList ID="dropType" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem>公开课</asp:ListItem><asp:ListItem>示范课</asp:ListItem><asp:ListItem>观摩课</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="Label1" runat="server" Text="开课时间：" /><telerik:RadDatePicker ID="dtpClassTime" runat="server" /></p>
  <p><asp:Label ID="Label2" runat="server" Text="课序：" /><asp:DropDownList ID="dropClassNum" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem>1-2节</asp:ListItem><asp:ListItem>3-4节</asp:ListItem><asp:ListItem>5-6节</asp:ListItem><asp:ListItem>7-8节</asp:ListItem><asp:ListItem>9-10节</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblPeople" runat="server" Text="听课教师：" /><asp:Label ID="lblTake" runat="server" /> <asp:Button ID="btnSelect" runat="server" Text="选择听课教师" /></p>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
