<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Role.aspx.cs" Inherits="WebView.role.Role" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" />
    角色代码：<pa:TextBoxA ID="txbCode" runat="server" /> 角色名称：<pa:TextBoxA ID="txbName" runat="server" />
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <asp:Button ID="Button" runat="server" Text="添加" OnClick="button_Click" />
    <pa:SmartGridViewA ID="SmartGridViewA1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="SmartGridViewA1_PageIndexChanging" OnRowCommand="SmartGridViewA1_RowCommand">
      <Columns>
        <asp:BoundField DataField="Code" HeaderText="角色代码" />
        <asp:BoundField DataField="Name" HeaderText="角色名称" />
        <asp:TemplateField HeaderText="备注"><ItemTemplate><%# Sub(Eval("Remark")) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="Change" CommandArgument='<%# Eval("Id") %>' Text="修改" /> <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
