<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitsEdit.aspx.cs" Inherits="WebView.Units.UnitsEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div id="divMainDept" runat="server">
      单位编码：<div id="txb"><pa:TextBoxA ID="txbCode" runat="server" /></div><div id="lbl" style="display:none"><pa:LabelA ID="lblCode" runat="server" /></div>
      单位名称：<pa:TextBoxA ID="txbName" runat="server" /><br />
      省份：<pa:TextBoxA ID="txbProvince" runat="server" /> 城市：<pa:TextBoxA ID="txbCity" runat="server" /><br />
      经营性质：<pa:DropDownListA ID="ddlProperty" runat="server"><asp:ListItem Value="1">医院</asp:ListItem><asp:ListItem Value="2">企业</asp:ListItem></pa:DropDownListA>
      状态：<pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA><br />
      <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
      <pa:ButtonA ID="btnExit" runat="server" Text="关闭" OnClientClick="parent.CloseFloatDiv(); return false;" />
    </div>
  </form>
</body>
</html>
