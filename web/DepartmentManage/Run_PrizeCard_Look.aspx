<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_PrizeCard_Look" %>
<!DOCTYPE html>
<html>
<head><title>卡信息</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>教工号：<asp:Label ID="lblTeacherNo" runat="server" /> 姓名：<asp:Label ID="lblTeacherName" runat="server" /></p>
  <p>部门：<asp:Label ID="lblDepartment" runat="server" /> 编制：<asp:Label ID="lblWeave" runat="server" /> 卡类别：<asp:Label ID="lblCardType" runat="server" /></p>
  <p>卡号：<asp:TextBox ID="txtCardNum" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txtRemark" runat="server" /></p>
  <asp:Button ID="btnSure" runat="server" Text="保存" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
