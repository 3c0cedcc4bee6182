<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitRegisterreply.aspx.cs" Inherits="WebView.UnitRegisterreply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    SMTP 服务器：<pa:DropDownListA ID="ddlServerUrl" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlServerUrl_SelectedIndexChanged">
      <asp:ListItem>smtp.163.com</asp:ListItem><asp:ListItem>smtp.qq.com</asp:ListItem><asp:ListItem>smtp.gmail.com</asp:ListItem><asp:ListItem>localhost</asp:ListItem>
    </pa:DropDownListA>
    <pa:LabelA ID="LabelA1" runat="server" Text="端口：" /><pa:TextBoxA ID="txtPort" runat="server" /><br />
    <pa:LabelA ID="LabelA2" runat="server" Text="发件人邮箱：" /><pa:TextBoxA ID="txtSendEmail" runat="server" />
    <pa:LabelA ID="LabelA3" runat="server" Text="密码：" /><pa:TextBoxA ID="txtPwd" runat="server" TextMode="Password" />
    <pa:LabelA ID="LabelA4" runat="server" Text="发件人名称：" /><pa:TextBoxA ID="txtSendName" runat="server" /><br />
    收件人：<pa:TextBoxA ID="txtRecevieEmail" runat="server" />
    <pa:LabelA ID="LabelA5" runat="server" Text="主题：" /><pa:TextBoxA ID="txtEmailTitle" runat="server" />
    <pa:LabelA ID="LabelA6" runat="server" Text="抄送：" /><pa:TextBoxA ID="txtCopyTo" runat="server" /><br />
    <pa:LabelA ID="LabelA7" runat="server" Text="内容：" /><pa:TextBoxA ID="txtContent" runat="server" TextMode="MultiLine" Rows="8" /><br />
    <pa:ButtonA ID="ButtonA1" runat="server" Text="发送" OnClick="btnSend_Click" />
  </form>
</body>
</html>
