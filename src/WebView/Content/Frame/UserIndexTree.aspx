<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserIndexTree.aspx.cs" Inherits="ErpWebView.Content.Frame.UserIndexTree" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <meta charset="utf-8" /><title>Menu</title>
  <script type="text/javascript">
    function c(a) { var d = document.getElementById(a.id + 'd'); if (d) d.style.display = d.style.display == 'none' ? 'block' : 'none'; }
  </script>
</head>
<body>
  <ul class="menu">
<%= LoadTree() %>
  </ul>
</body>
</html>
