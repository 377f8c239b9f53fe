<%@ Page Language="C#" AutoEventWireup="true" Inherits="EvaluateOnline.Upload.UploadClass" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title>
<script type="text/javascript">function ShowMsg() { alert('上传成功！'); }</script>
</head>
<body><form id="form1" runat="server"></form></body>
</html>
