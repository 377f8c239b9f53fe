<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.PPM.ZendaVio_SRMP_PPM_3" %>
<!DOCTYPE html>
<html>
<head><title>报修回复</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>报修部门：<asp:Label ID="lbldepartment" runat="server" />　维修类别：<asp:Label ID="lblrepairclass" runat="server" /></p>
  <p>地点：<asp:Label ID="lbladdress" runat="server" />　班级：<asp:Label ID="lblgrade" runat="server" /></p>
  <p>维修内容：<asp:Label ID="lblrepaircontent" runat="server" /></p>
  <p>损坏原因：<asp:Label ID="lblrepairreason" runat="server" />　赔偿：<asp:Label ID="lblcompensation" runat="server" /></p>
  <p>报修人：<asp:Label ID="lblpersonNo" runat="server" />　联系方式：<asp:Label ID="lblcontact" runat="server" /></p>
  <p>备注：<asp:Label ID="lblremark" runat="server" />　解决与否：<asp:Label ID="lblresolvestate" runat="server" /></p>
  <p>回复：<asp:TextBox ID="txtreverse" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnQuery" runat="server" Text="回复" OnClick="btnQuery_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
