<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PwdEdit.aspx.cs" Inherits="WebView.staff.PwdEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    人员：<pa:DropDownListA ID="ddlName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlName_SelectedIndexChanged" />
    代码：<pa:LabelA ID="lblCode" runat="server" /><br />
    旧密码：<pa:TextBoxA ID="txbOPsw" runat="server" TextMode="Password" /><br />
    新密码：<pa:TextBoxA ID="txbPsw" runat="server" TextMode="Password" /><br />
    确认密码：<pa:TextBoxA ID="txbCPsw" runat="server" TextMode="Password" /><br />
    <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
  </form>
</body>
</html>
