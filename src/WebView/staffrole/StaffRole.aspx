<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffRole.aspx.cs" Inherits="WebView.StaffRole" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" />
    <pa:CheckBoxA ID="chkRole" runat="server" Text="角色" /> <pa:DropDownListA ID="ddlRole" runat="server" />
    <pa:CheckBoxA ID="chkStaff" runat="server" Text="姓名" /> <pa:TextBoxA ID="txbName" runat="server" />
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <pa:ButtonA ID="btnEdit" runat="server" Text="编辑角色人员" OnClick="btnEdit_Click" />
    <pa:SmartGridViewA ID="SmartGridViewA1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="SmartGridViewA1_PageIndexChanging" OnRowCommand="SmartGridViewA1_RowCommand">
      <Columns>
        <asp:BoundField DataField="RoleName" HeaderText="角色" />
        <asp:BoundField DataField="Code" HeaderText="代码" />
        <asp:BoundField DataField="Name" HeaderText="姓名" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
