<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.YH.User_UpPlanData" %>
<!DOCTYPE html>
<html>
<head><title>上传教案与课件</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>公开课：<asp:Label ID="lblName" runat="server" /><asp:Label ID="lblId" runat="server" Visible="false" /></p>
  <p>教案：<asp:FileUpload ID="fileTeaPlan" runat="server" /></p>
  <p>课件：<asp:FileUpload ID="fileClass" runat="server" /></p>
  <asp:Button ID="btnConfirm" runat="server" Text="上传" OnClick="btnConfirm_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
