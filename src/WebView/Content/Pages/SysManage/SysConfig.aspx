<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysConfig.aspx.cs" Inherits="WebView.SysConfig" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:PanelA ID="pnlreg" runat="server">
      开放未授权的子系统：<asp:DropDownList ID="ddlIsOpen" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIsOpen_SelectedIndexChanged"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList>
    <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <table><tr>
      <td><pa:LabelA ID="lblWaitSelect" runat="server" Text="待选" /><br /><pa:ListBoxA ID="lsbHos" runat="server" Rows="12" Width="220px" /></td>
      <td><pa:ButtonA ID="btnAdd" runat="server" Text="&gt;" OnClick="btnAdd_Click" /><br /><pa:ButtonA ID="btnAddAll" runat="server" Text="&gt;&gt;" OnClick="btnAddAll_Click" /><br />
          <pa:ButtonA ID="btnDel" runat="server" Text="&lt;" OnClick="btnDel_Click" /><br /><pa:ButtonA ID="btnDelAll" runat="server" Text="&lt;&lt;" OnClick="btnDelAll_Click" /></td>
      <td><pa:LabelA ID="lblSelected" runat="server" Text="已选" /><br /><pa:ListBoxA ID="lsbSHos" runat="server" Rows="12" Width="220px" /></td>
    </tr></table>
    </pa:PanelA>
  </form>
</body>
</html>
