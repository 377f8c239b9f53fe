<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_15" %>
<!DOCTYPE html>
<html>
<head><title>学生调班</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <p>年度：<asp:DropDownList ID="DropTYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTYear_SelectedIndexChanged" />
     班级：<asp:DropDownList ID="DropTClass" runat="server" />
     姓名：<asp:TextBox ID="TxtStuName" runat="server" /> 准考证号：<asp:TextBox ID="TxtStuNum" runat="server" />
     <asp:Button ID="BtnSelect" runat="server" Text="查询" OnClick="BtnSelect_Click" /></p>
  <p><asp:ListBox ID="LstStaySelect" runat="server" Rows="12" /></p>
  <p>调入年度：<asp:DropDownList ID="DropTGYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTGYear_SelectedIndexChanged" />
     调入班级：<asp:DropDownList ID="DropTGClass" runat="server" /></p>
  <asp:Button ID="BtnTransfer" runat="server" Text="调班" OnClick="BtnTransfer_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="关闭" OnClick="btnCanCel_Click" />
</form>
</body>
</html>
