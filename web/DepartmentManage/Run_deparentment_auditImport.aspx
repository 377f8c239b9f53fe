<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_deparentment_auditImport" %>
<!DOCTYPE html>
<html>
<head><title>导入人员</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <p>卡类别：<asp:Label ID="LblCardType" runat="server" /> 奖金类别：<asp:Label ID="LblPrizeType" runat="server" />
     编制：<asp:Label ID="LblWeave" runat="server" /> 月份：<asp:Label ID="LblMonth" runat="server" /></p>
  <p>Excel 文件（教工号、金额）：<asp:FileUpload ID="File_SpecialPeople" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="导入" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="BtnCancel_Click" />
</form>
</body>
</html>
