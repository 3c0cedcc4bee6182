<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserIndexBottom.aspx.cs" Inherits="WebView.Content.Frame.UserIndexBottom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>WebView 管理平台</p>
  </form>
</body>
</html>
