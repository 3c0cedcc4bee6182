<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.permission.DllVersion" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    名称：<pa:TextBoxA ID="txbName" runat="server" /> <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    版本：<pa:LabelA ID="lblVersion" runat="server" />
    <pa:SmartGridViewA ID="sgvDll" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="sgvDll_PageIndexChanging">
      <Columns>
        <asp:BoundField DataField="Name" HeaderText="文件" />
        <asp:BoundField DataField="Version" HeaderText="版本" />
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
