<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.MenuDistribute" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <pa:PanelA ID="PanelA1" runat="server">
      单位编码：<pa:TextBoxA ID="txbHosCode" runat="server" /> 单位名称：<pa:TextBoxA ID="txbUnitName" runat="server" /><br />
      省份：<pa:TextBoxA ID="txbProvince" runat="server" /> 城市：<pa:TextBoxA ID="txbCity" runat="server" />
      经营性质：<pa:DropDownListA ID="ddlBNature" runat="server"><asp:ListItem Value="1">医院</asp:ListItem><asp:ListItem Value="2">企业</asp:ListItem></pa:DropDownListA>
    </pa:PanelA>
    <pa:PanelA ID="PanelA2" runat="server">
      模板单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" />
      子系统：<pa:DropDownListA ID="ddlSubSys" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubSys_SelectedIndexChanged" />
      <table><tr>
        <td><pa:LabelA ID="lblWaitSelect" runat="server" Text="待选菜单" /><br /><pa:ListBoxA ID="lsbMenu" runat="server" Rows="16" Width="260px" /></td>
        <td><pa:ButtonA ID="btnAdd" runat="server" Text="&gt;" OnClick="btnAdd_Click" /><br /><pa:ButtonA ID="btnAddAll" runat="server" Text="&gt;&gt;" OnClick="btnAddAll_Click" /><br />
            <pa:ButtonA ID="btnDel" runat="server" Text="&lt;" OnClick="btnDel_Click" /><br /><pa:ButtonA ID="btnDelAll" runat="server" Text="&lt;&lt;" OnClick="btnDelAll_Click" /></td>
        <td><pa:LabelA ID="lblSelected" runat="server" Text="已选菜单" /><br /><pa:ListBoxA ID="lsbSelect" runat="server" Rows="16" Width="260px" /></td>
      </tr></table>
    </pa:PanelA>
  </form>
</body>
</html>
