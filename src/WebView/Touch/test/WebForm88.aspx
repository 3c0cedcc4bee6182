<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm88.aspx.cs" Inherits="WebView.touch.test.WebForm88" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>触摸屏测试页</p>
  </form>
</body>
</html>
