<%@ Page Language="C#" MasterPageFile="~/login/Login.Master" AutoEventWireup="true" CodeBehind="UserLogin.aspx.cs" Inherits="WebView.login.UserLogin" Title="用户登录" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <table>
    <tr><td>用户代码</td><td><asp:TextBox ID="UserCode" runat="server" /> <pa:ImageButtonA ID="imgKey1" runat="server" AlternateText="键盘" ImageUrl="~/login/keyboard.gif" /></td></tr>
    <tr><td>姓名</td><td><asp:TextBox ID="UserName" runat="server" ReadOnly="true" /></td></tr>
    <tr><td>密码</td><td><asp:TextBox ID="PassWord" runat="server" TextMode="Password" /> <pa:ImageButtonA ID="imgKey2" runat="server" AlternateText="键盘" ImageUrl="~/login/keyboard.gif" /></td></tr>
    <tr><td>验证码</td><td><asp:TextBox ID="txtValidateCode" runat="server" /> <pa:ImageButtonA ID="imgKey3" runat="server" AlternateText="键盘" ImageUrl="~/login/keyboard.gif" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnEnter" runat="server" Text="登录" /> <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" /></td></tr>
  </table>
</asp:Content>
