<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Index" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title></head>
<frameset rows="60,*">
  <frame name="topFrame" src="Top.aspx" />
  <frameset cols="200,*">
    <frame name="leftFrame" src="Default.aspx" />
    <frame name="mainFrame" src="content.aspx" />
  </frameset>
</frameset>
</html>
