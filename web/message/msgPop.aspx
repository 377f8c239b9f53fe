<%@ Page Language="C#" AutoEventWireup="true" Inherits="EvaluateOnline.message.msgPop" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title>
<script type="text/javascript">function ShowMsg() { alert('该教师已评课，不能删除！'); }</script>
</head>
<body><form id="form1" runat="server"></form></body>
</html>
