<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Staff.aspx.cs" Inherits="WebView.Staff" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:TextBoxA ID="txbOCode" runat="server" style="display:none" />
    <table>
      <tr><td>单位</td><td><pa:DropDownListA ID="ddlUnit" runat="server" /></td>
          <td colspan="2"><div id="ResetPsw" style="display:none"><pa:ButtonA ID="btnReset" runat="server" Text="重置密码" OnClick="btnReset_Click" /></div></td></tr>
      <tr><td>姓名</td><td><pa:TextBoxA ID="txbName" runat="server" AutoPostBack="true" OnTextChanged="txbName_TextChanged" /></td>
          <td>代码</td><td><pa:TextBoxA ID="txbCode" runat="server" /></td></tr>
      <tr><td><div id="Psw" style="display:none">密码</div></td><td><div id="txtPsw" style="display:none"><pa:TextBoxA ID="txbPsw" runat="server" TextMode="Password" /></div></td>
          <td id="Sex">性别 <pa:DropDownListA ID="ddlSex" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></pa:DropDownListA></td></tr>
      <tr><td>职称</td><td><pa:TextBoxA ID="txbEmpTitle" runat="server" /></td><td>职务</td><td><pa:TextBoxA ID="txbEmpPosit" runat="server" /></td></tr>
      <tr><td>入职日期</td><td><pa:CustomCalendarA ID="ccalInDate" runat="server" /></td><td>离职日期</td><td><pa:CustomCalendarA ID="ccalOutDate" runat="server" /></td></tr>
      <tr><td>专业类别</td><td><pa:TextBoxA ID="txbProfType" runat="server" /></td><td>顺序号</td><td><pa:TextBoxA ID="txbOrderNum" runat="server" /></td></tr>
      <tr><td>拼音码</td><td><pa:TextBoxA ID="txbPYCode" runat="server" /></td><td>五笔码</td><td><pa:TextBoxA ID="txbWBCode" runat="server" /></td></tr>
      <tr><td>自定义码</td><td><pa:TextBoxA ID="txbCusCode" runat="server" /></td><td>自定义码2</td><td><pa:TextBoxA ID="txbCusCode2" runat="server" /></td></tr>
      <tr><td>标准码</td><td><pa:TextBoxA ID="txbStdCode" runat="server" /></td>
          <td>状态</td><td><pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA>
          管理员 <pa:DropDownListA ID="ddlIsHosAdmin" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></pa:DropDownListA></td></tr>
      <tr><td>照片</td><td colspan="3"><pa:MultiUpFileA ID="Pic" runat="server" /><pa:ButtonA ID="btnUpFile" runat="server" Text="上传" OnClick="btnUpFile_Click" />
          <pa:LabelA ID="lblPicPath" runat="server" /><pa:TextBoxA ID="txbPicPath" runat="server" style="display:none" /></td></tr>
      <tr><td>简介</td><td colspan="3"><pa:FCKeditor ID="fckIntro" runat="server" /></td></tr>
    </table>
    <pa:ButtonA ID="button" runat="server" Text="保存" OnClick="button_Click" />
  </form>
</body>
</html>
