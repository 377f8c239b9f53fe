<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Raw" %>
<!DOCTYPE html>
<html>
<head><title>招生计划</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
