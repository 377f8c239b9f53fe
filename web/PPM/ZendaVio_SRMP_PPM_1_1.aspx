<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.PPM.ZendaVio_SRMP_PPM_1_1" %>
<!DOCTYPE html>
<html>
<head><title>报修</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>维修类别：<telerik:RadComboBox ID="cborepairclass" runat="server" /></p>
  <p>地点：<asp:TextBox ID="txtaddress" runat="server" />　班级：<asp:TextBox ID="txtgrade" runat="server" /></p>
  <p>维修内容：<asp:TextBox ID="txtrepaircontent" runat="server" TextMode="MultiLine" /></p>
  <p>损坏原因：<asp:TextBox ID="txtrepairreason" runat="server" />　赔偿：<asp:TextBox ID="txtcompensation" runat="server" /></p>
  <p>联系方式：<asp:TextBox ID="txtrepaircontact" runat="server" /></p>
  <p><asp:Label ID="Label10" runat="server" Text="备注：" /><asp:TextBox ID="txtrepairremark" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnQuery" runat="server" Text="提交" OnClick="btnQuery_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
