<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.YH.Eo_EvaluateClass" %>
<!DOCTYPE html>
<html>
<head><title>评课</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p><asp:Label ID="lblclass" runat="server" Text="课程名：" /><asp:Label ID="lblClassName" runat="server" />
     <asp:Label ID="lblTeacher" runat="server" Text="开课教师：" /><asp:Label ID="lblTeacherName" runat="server" /></p>
  <p><asp:Label ID="lblRating" runat="server" Text="评分：" /><asp:RadioButtonList ID="rblLevel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>中等</asp:ListItem><asp:ListItem>较差</asp:ListItem></asp:RadioButtonList></p>
  <p><asp:Label ID="lblReviews" runat="server" Text="评语：" /><asp:TextBox ID="txtReviews" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
