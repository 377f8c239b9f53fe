<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.StructureManage3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>详细资料</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>教工号：<asp:Label ID="lblTeachersNo" runat="server" />　教工姓名：<asp:Label ID="lblTeachersName" runat="server" /></p>
  <p>行政部门：<asp:Label ID="lblDepartmentName" runat="server" />　职位：<asp:Label ID="lblTeachersJob" runat="server" /></p>
  <p>是否在编：<asp:Label ID="lblTeachersWeave" runat="server" />　在职情况：<asp:Label ID="lblTeachersState" runat="server" /></p>
  <p>加入时间：<asp:Label ID="lblAddTime" runat="server" />　离开时间：<asp:Label ID="lblLeaveTime" runat="server" />　是否历史：<asp:Label ID="lblHistory" runat="server" /></p>
  <p>备注：<asp:Label ID="lblRemarks" runat="server" /></p>
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
