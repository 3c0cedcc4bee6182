<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="testtree.aspx.cs" Inherits="WebView.login.testtree" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All">
      <Nodes><asp:TreeNode Text="系统管理" Value="0"><asp:TreeNode Text="单位管理" Value="1" /><asp:TreeNode Text="人员管理" Value="2" /></asp:TreeNode></Nodes>
    </asp:TreeView>
    上级菜单：<asp:TextBox ID="ParentMenu" runat="server" /> <asp:CheckBox ID="chk1" runat="server" Text="选中" />
  </form>
</body>
</html>
