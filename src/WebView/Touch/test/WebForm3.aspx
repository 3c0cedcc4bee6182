<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm3.aspx.cs" Inherits="WebView.WebForm3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <asp:Button ID="ReloadData" runat="server" Text="打开 WebForm5" OnClick="Button1_Click" />
    <input type="button" value="关闭并刷新" onclick="parent.update(); parent.CloseFloatDiv();" />
  </form>
</body>
</html>
