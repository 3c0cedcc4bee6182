<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewLogin.aspx.cs" Inherits="WebView.Content.Frame.NewLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>登录</title></head>
<body>
  <form id="form1" runat="server">
    <table>
      <tr><td>单位</td><td><asp:DropDownList ID="ddlHosCode" runat="server" /></td></tr>
      <tr><td>子系统</td><td><asp:DropDownList ID="ddlSystem" runat="server" /></td></tr>
      <tr><td>用户代码</td><td><asp:TextBox ID="txtUserCode" runat="server" AutoPostBack="true" OnTextChanged="txtUserCode_TextChanged" /></td></tr>
      <tr><td>密码</td><td><asp:TextBox ID="txtPasswd" runat="server" TextMode="Password" /></td></tr>
      <tr><td>部门</td><td><asp:DropDownList ID="ddlDept" runat="server" /></td></tr>
      <tr><td>角色</td><td><asp:DropDownList ID="ddlRole" runat="server" /></td></tr>
      <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="取消" OnClientClick="window.close(); return false;" /></td></tr>
    </table>
  </form>
</body>
</html>
