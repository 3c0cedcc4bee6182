<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SubsysManager.aspx.cs" Inherits="WebView.subsys.SubsysManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    <pa:CheckBoxA ID="chkCode" runat="server" Text="子系统代码" /> <pa:TextBoxA ID="txbCode" runat="server" />
    <pa:CheckBoxA ID="chkName" runat="server" Text="子系统名称" /> <pa:TextBoxA ID="txbName" runat="server" />
    <pa:CheckBoxA ID="chkState" runat="server" Text="状态" />
    <pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA>
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
    <pa:SmartGridViewA ID="sgvSubsys" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="sgvSubsys_PageIndexChanging" OnRowCommand="sgvSubsys_RowCommand">
      <Columns>
        <asp:BoundField DataField="SubsysCode" HeaderText="代码" />
        <asp:BoundField DataField="SubsysName" HeaderText="名称" />
        <asp:BoundField DataField="Port" HeaderText="端口" />
        <asp:BoundField DataField="RelativeFloder" HeaderText="路径" />
        <asp:BoundField DataField="State" HeaderText="状态" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="Change" CommandArgument='<%# Eval("Id") %>' Text="修改" /> <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
