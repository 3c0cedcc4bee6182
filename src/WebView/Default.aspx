<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebView.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    单位编码：<asp:TextBox ID="TextBox1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="编码" OnClick="Button1_Click" />
    <asp:Label ID="Label1" runat="server" />
  </form>
</body>
</html>
