<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoleSetup.aspx.cs" Inherits="WebView.role.RoleSetup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div id="divMainDept" runat="server">
      单位：<pa:DropDownListA ID="ddlUnit" runat="server" /><br />
      角色名称：<pa:TextBoxA ID="txbName" runat="server" /> 角色代码：<pa:TextBoxA ID="txbCode" runat="server" /><br />
      备注：<pa:TextBoxA ID="txbRemark" runat="server" /><br />
      <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="button_Click" />
    </div>
  </form>
</body>
</html>
