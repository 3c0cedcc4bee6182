<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TouchScreenIndex.aspx.cs" Inherits="WebView.touch.TouchScreenIndex" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:LinkButtonA ID="LinkButtonA1" runat="server" Text="单位注册" />
    <pa:LinkButtonA ID="LinkButtonA2" runat="server" Text="管理员登录" />
    <pa:LinkButtonA ID="LinkButtonA3" runat="server" Text="用户登录" />
    <pa:LinkButtonA ID="LinkButtonA4" runat="server" Text="ERP 登录" />
    <pa:LinkButtonA ID="LinkButtonA5" runat="server" Text="框架登录" />
    <pa:LinkButtonA ID="LinkButtonA6" runat="server" Text="条形码" />
    <pa:LinkButtonA ID="LinkButtonA7" runat="server" Text="对话框" />
    <pa:LinkButtonA ID="LinkButtonA8" runat="server" Text="测试页" />
  </form>
</body>
</html>
