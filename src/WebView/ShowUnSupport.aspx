<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowUnSupport.aspx.cs" Inherits="WebView.ShowUnsupport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>您的浏览器不被支持，请使用新版浏览器访问本系统。</p>
  </form>
</body>
</html>
