<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm5.aspx.cs" Inherits="WebView.WebForm5" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="条形码" OnClick="ButtonA1_Click" />
    <asp:Button ID="Button2" runat="server" Text="打开对话框" OnClick="Button1_Click" />
    <pa:LabelA ID="LabelA1" runat="server" />
  </form>
</body>
</html>
