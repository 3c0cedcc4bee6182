<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SubsysEdit.aspx.cs" Inherits="WebView.subsys.SubsysEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div id="divMainDept" runat="server">
      代码：<pa:TextBoxA ID="txbCode" runat="server" /><pa:LabelA ID="lblCode" runat="server" /><br />
      名称：<pa:TextBoxA ID="txbName" runat="server" /> 端口：<pa:TextBoxA ID="txbPort" runat="server" /><br />
      路径：<pa:TextBoxA ID="txbPath" runat="server" /> 说明：<pa:TextBoxA ID="txbDetail" runat="server" /><br />
      安装域：<pa:DropDownListA ID="ddlInstall" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></pa:DropDownListA>
      状态：<pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA><br />
      <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
      <pa:ButtonA ID="btnExit" runat="server" Text="关闭" OnClientClick="parent.CloseFloatDiv(); return false;" />
    </div>
  </form>
</body>
</html>
