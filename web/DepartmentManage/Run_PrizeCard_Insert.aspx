<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_PrizeCard_Insert" %>
<!DOCTYPE html>
<html>
<head><title>卡导入</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <p>卡类别：<asp:DropDownList ID="dropCardType" runat="server" /></p>
  <p>Excel 文件（教工号、卡号）：<asp:FileUpload ID="File_SpecialPeople" runat="server" /></p>
  <asp:Button ID="btnSure" runat="server" Text="导入" OnClick="btnSure_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
