<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectRole.aspx.cs" Inherits="WebView.SelectRole" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" />
    角色：<pa:DropDownListA ID="ddlRole" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRole_SelectedIndexChanged" />
    科室：<pa:DropDownListA ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged" />
    <table><tr>
      <td>人员<br /><pa:ListBoxA ID="lsbName" runat="server" Rows="12" Width="200px" /></td>
      <td><pa:ButtonA ID="btnSelect" runat="server" Text="&gt;" OnClick="btnSelect_Click" /><br /><pa:ButtonA ID="btnSelectAll" runat="server" Text="&gt;&gt;" OnClick="btnSelectAll_Click" /><br />
          <pa:ButtonA ID="btnDel" runat="server" Text="&lt;" OnClick="btnDel_Click" /><br /><pa:ButtonA ID="btnDelAll" runat="server" Text="&lt;&lt;" OnClick="btnDelAll_Click" /></td>
      <td>角色人员<br /><pa:ListBoxA ID="lsbSName" runat="server" Rows="12" Width="200px" /></td>
    </tr></table>
    <asp:Button ID="button" runat="server" Text="保存" OnClick="button_Click" />
  </form>
</body>
</html>
