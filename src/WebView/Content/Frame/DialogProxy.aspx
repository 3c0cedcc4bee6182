<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.Content.Frame.DialogProxy" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>对话框</p>
  </form>
</body>
</html>
