<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitRegister.aspx.cs" Inherits="WebView.UnitRegister" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <h2>单位注册</h2>
    <div id="divForm" runat="server">
      单位名称：<pa:TextBoxA ID="txbUnitName" runat="server" /><br />
      <pa:LabelA ID="lblCode2" runat="server" Text="省份：" /><pa:TextBoxA ID="txbProvince" runat="server" />
      <pa:LabelA ID="lblCode3" runat="server" Text="城市：" /><pa:TextBoxA ID="txbCity" runat="server" /><br />
      <pa:LabelA ID="lblCode4" runat="server" Text="联系人：" /><pa:TextBoxA ID="txbContactName" runat="server" />
      <pa:RadioButtonA ID="rad1" runat="server" GroupName="sex" Text="男" Checked="true" /><pa:RadioButtonA ID="rad2" runat="server" GroupName="sex" Text="女" /><br />
      <pa:LabelA ID="lblCode5" runat="server" Text="邮箱：" /><pa:TextBoxA ID="txbEmail" runat="server" />
      电话：<pa:TextBoxA ID="txbContacePhone" runat="server" /><br />
      留言：<pa:TextBoxA ID="txbRemark" runat="server" TextMode="MultiLine" /><br />
    </div>
    <pa:ButtonA ID="btnRegister" runat="server" Text="注册" OnClick="btnRegister_Click" />
    <pa:ButtonA ID="btnReset" runat="server" Text="重置" OnClick="btnReset_Click" />
  </form>
</body>
</html>
