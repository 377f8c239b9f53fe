<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.StructureManage4" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>流动详情</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>教工号：<asp:Label ID="lblTeacherNo" runat="server" />　教工姓名：<asp:Label ID="lblTeacherName" runat="server" /></p>
  <p>所在组织：<asp:Label ID="lblDepartment" runat="server" />　职位：<asp:Label ID="lblJob" runat="server" /></p>
  <p>加入组织：<asp:DropDownList ID="dropAddDepartment" runat="server" /></p>
  <table><tr>
    <td>全部职位<br /><asp:ListBox ID="lstAlljob" runat="server" Rows="8" SelectionMode="Multiple" /></td>
    <td><asp:Button ID="btnAdd" runat="server" Text="添加 →" OnClick="btnAdd_Click" /><br />
        <asp:Button ID="btnDelete" runat="server" Text="← 移除" OnClick="btnDelete_Click" /></td>
    <td>已选职位<br /><asp:ListBox ID="lstSelectedJob" runat="server" Rows="8" SelectionMode="Multiple" /></td>
  </tr></table>
  <p>流动时间：<telerik:RadDatePicker ID="dtpFlowTime" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnSure" runat="server" Text="确定流动" OnClick="btnSure_Click" />
  <asp:Button ID="btnLeaveDepartment" runat="server" Text="离开组织" OnClick="btnLeaveDepartment_Click" />
  <asp:Button ID="brnCancel" runat="server" Text="取消" OnClick="brnCancel_Click" />
</form>
</body>
</html>
