<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.message.PageMsgError" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
