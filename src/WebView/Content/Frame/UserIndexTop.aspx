<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserIndexTop.aspx.cs" Inherits="ErpWebView.Content.Frame.UserIndexTop" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Top</title></head>
<body>
  <div class="logo"><%= GetSubsystemImage() %></div>
  <div class="tools"><%= GetShortcutTool() %> <a href="Logout.aspx" target="_top">退出</a></div>
</body>
</html>
