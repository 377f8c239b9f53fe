<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_9" %>
<!DOCTYPE html>
<html>
<head><title>添加人员</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>现有人员<br /><asp:ListBox ID="lstExisting" runat="server" Rows="8" /></p>
  <p>加入时间：<telerik:RadDatePicker ID="dtpAddTime" runat="server" /></p>
  <table><tr>
    <td>待选人员<br /><asp:ListBox ID="lstSelectionPop" runat="server" Rows="10" SelectionMode="Multiple" /></td>
    <td><asp:Button ID="btnAdd" runat="server" Text="添加 →" OnClick="btnAdd_Click" /><br />
        <asp:Button ID="btnDelete" runat="server" Text="← 移除" OnClick="btnDelete_Click" /></td>
    <td>已选人员<br /><asp:ListBox ID="lstSelectedPop" runat="server" Rows="10" SelectionMode="Multiple" /></td>
  </tr></table>
  <asp:Button ID="btnSure" runat="server" Text="确定" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
