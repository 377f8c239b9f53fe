<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_6" %>
<!DOCTYPE html>
<html>
<head><title>选择班级</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function openShowDetailWin2() {
  var options = document.getElementById("LstClass1").options, ids = [];
  for (var i = 0; i < options.length; i++) ids.push(options[i].value);
  radopen("Eno_Reports_8.aspx?banjihao=" + encodeURIComponent(ids.join(",")), "ClassReport");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager2" runat="server" />
  <p>年度：<asp:DropDownList ID="DropYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear_SelectedIndexChanged" /></p>
  <p>待选班级：<asp:ListBox ID="LstClass" runat="server" SelectionMode="Multiple" Rows="8" />
     <asp:Button ID="BtnAdd" runat="server" Text="添加 &gt;&gt;" OnClick="BtnAdd_Click" />
     <asp:Button ID="BtnDelect" runat="server" Text="&lt;&lt; 移除" OnClick="BtnDelect_Click" />
     已选班级：<asp:ListBox ID="LstClass1" runat="server" SelectionMode="Multiple" Rows="8" /></p>
  <asp:Button ID="btnConfirm" runat="server" Text="确定" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="Button5_Click" />
</form>
</body>
</html>
