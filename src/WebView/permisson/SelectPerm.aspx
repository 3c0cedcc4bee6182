<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.permisson.SelectPerm" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" />
    子系统：<pa:DropDownListA ID="ddlSubSystem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubSystem_SelectedIndexChanged" />
    角色：<pa:DropDownListA ID="ddlRoleName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoleName_SelectedIndexChanged" />
    <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="button_Click" />
    <pa:TreeViewA ID="tvwPerm" runat="server" ShowCheckBoxes="All" ExpandDepth="10" />
  </form>
</body>
</html>
