<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.login.MenuManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>菜单管理</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" />
    <pa:CheckBoxA ID="chkSubsys" runat="server" Text="子系统" /> <pa:DropDownListA ID="ddlSubsys" runat="server" />
    <pa:CheckBoxA ID="chkName" runat="server" Text="菜单名称" /> <pa:TextBoxA ID="txbName" runat="server" />
    <pa:CheckBoxA ID="chkPName" runat="server" Text="上级菜单" /> <pa:TextBoxA ID="txbPName" runat="server" />
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
    <pa:SmartGridViewA ID="SmartGridViewA1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="SmartGridViewA1_PageIndexChanging" OnRowCommand="SmartGridViewA1_RowCommand">
      <Columns>
        <asp:BoundField DataField="Name" HeaderText="菜单名称" />
        <asp:BoundField DataField="Code" HeaderText="地址" />
        <asp:BoundField DataField="PName" HeaderText="上级菜单" />
        <asp:BoundField DataField="SubsysName" HeaderText="子系统" />
        <asp:BoundField DataField="SortNO" HeaderText="顺序" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate>
          <asp:LinkButton runat="server" CommandName="change" CommandArgument='<%# Eval("Id") %>' Text="修改" />
          <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" />
        </ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
