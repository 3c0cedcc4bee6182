<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm6.aspx.cs" Inherits="WebView.WebForm6" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="from1" runat="server">
    <asp:Button ID="Button1" runat="server" Text="打开 WebForm5" OnClick="Button1_Click" />
  </form>
</body>
</html>
