<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserIndexCenter.aspx.cs" Inherits="WebView.Content.Frame.UserIndexCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <p>欢迎使用 WebView 管理平台，请从左侧菜单选择功能。</p>
  </form>
</body>
</html>
