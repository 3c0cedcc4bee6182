<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.Units.UnitsManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    <pa:CheckBoxA ID="chkCode" runat="server" Text="单位编码" /> <pa:TextBoxA ID="txbCode" runat="server" />
    <pa:CheckBoxA ID="chkName" runat="server" Text="单位名称" /> <pa:TextBoxA ID="txbName" runat="server" />
    <pa:CheckBoxA ID="chkProperty" runat="server" Text="经营性质" />
    <pa:DropDownListA ID="ddlProperty" runat="server"><asp:ListItem Value="1">医院</asp:ListItem><asp:ListItem Value="2">企业</asp:ListItem></pa:DropDownListA>
    <pa:CheckBoxA ID="chkState" runat="server" Text="状态" />
    <pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA>
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
    <pa:SmartGridViewA ID="sgvUnits" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="sgvUnits_PageIndexChanging" OnRowCommand="sgvUnits_RowCommand">
      <Columns>
        <asp:BoundField DataField="Id" HeaderText="单位编码" />
        <asp:BoundField DataField="HosName" HeaderText="单位名称" />
        <asp:BoundField DataField="Province" HeaderText="省份" />
        <asp:BoundField DataField="City" HeaderText="城市" />
        <asp:BoundField DataField="BusinessNature" HeaderText="经营性质" />
        <asp:BoundField DataField="State" HeaderText="状态" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="change" CommandArgument='<%# Eval("Id") %>' Text="修改" /> <asp:LinkButton runat="server" CommandName="use" CommandArgument='<%# Eval("Id") %>' Text="启用" /> <asp:LinkButton runat="server" CommandName="stop" CommandArgument='<%# Eval("Id") %>' Text="停用" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
