<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Navigator" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadPanelBar ID="RadPanelBar1" runat="server">
    <Items>
      <telerik:RadPanelItem Text="个人首页" NavigateUrl="content.aspx" Target="mainFrame" />
    </Items>
  </telerik:RadPanelBar>
</form>
</body>
</html>
