<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm7.aspx.cs" Inherits="WebView.WebForm7" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>对话框示例：<a href="javascript:ShowFloatDiv('WebForm5.aspx', 750, 500);">打开 WebForm5</a></p>
  </form>
</body>
</html>
