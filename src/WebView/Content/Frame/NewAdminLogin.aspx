<%@ Page Language="C#" MasterPageFile="~/login/NewLogin.master" AutoEventWireup="true" CodeBehind="NewAdminLogin.aspx.cs" Inherits="WebView.login.NewAdminLogin" Title="ERP 登录" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <table>
    <tr><td>单位</td><td><pa:DropDownListA ID="ddlHos" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="ddlHos_SelectedIndexChanged" /></td></tr>
    <tr><td>子系统</td><td><asp:DropDownList ID="ddlSystem" runat="server" /></td></tr>
    <tr><td>用户代码</td><td><asp:TextBox ID="UserCode" runat="server" AutoPostBack="true" OnTextChanged="UserCode_TextChanged" /></td></tr>
    <tr><td>姓名</td><td><asp:TextBox ID="UserName" runat="server" ReadOnly="true" /></td></tr>
    <tr><td>密码</td><td><asp:TextBox ID="PassWord" runat="server" TextMode="Password" /></td></tr>
    <tr><td>部门</td><td><pa:DropDownListA ID="ddlDept" runat="server" /></td></tr>
    <tr><td>角色</td><td><pa:DropDownListA ID="ddlRole" runat="server" /></td></tr>
    <tr><td></td><td><pa:CheckBoxA ID="CheckBoxA1" runat="server" Text="记住密码" /> <pa:CheckBoxA ID="CheckBoxA2" runat="server" Text="指纹登录" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnEnter" runat="server" Text="登录" OnClick="btnEnter_Click" /> <asp:Button ID="btnClose" runat="server" Text="关闭" OnClick="btnClose_Click" /></td></tr>
  </table>
</asp:Content>
