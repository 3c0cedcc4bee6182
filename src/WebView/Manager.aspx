<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.Manager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="ButtonA1_Click" style="display:none" />
    单位：<pa:DropDownListA ID="ddlUnit" runat="server" />
    代码：<pa:TextBoxA ID="txbCode" runat="server" /> 姓名：<pa:TextBoxA ID="txbName" runat="server" /><br />
    <pa:CheckBoxA ID="chkInDate" runat="server" Text="入职日期" /> <pa:CustomCalendarA ID="ccalInDate" runat="server" /> 至 <pa:CustomCalendarA ID="cclInDate" runat="server" />
    <pa:CheckBoxA ID="chkOutDate" runat="server" Text="离职日期" /> <pa:CustomCalendarA ID="ccalOutDate" runat="server" /> 至 <pa:CustomCalendarA ID="cclOutDate" runat="server" />
    <pa:ButtonA ID="btnView" runat="server" Text="查询" OnClick="btnView_Click" />
    <asp:Button ID="Button" runat="server" Text="添加" OnClick="button_Click" />
    <pa:SmartGridViewA ID="SmartGridViewA1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="SmartGridViewA1_PageIndexChanging" OnRowCommand="SmartGridViewA1_RowCommand" OnRowDataBound="SmartGridViewA1_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Code" HeaderText="代码" />
        <asp:BoundField DataField="Name" HeaderText="姓名" />
        <asp:TemplateField HeaderText="入职日期"><ItemTemplate><%# WebView.Manager.ToShortDate(Eval("InDate")) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="离职日期"><ItemTemplate><%# WebView.Manager.ToShortDate(Eval("OutDate")) %></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="SState" HeaderText="状态" />
        <asp:BoundField DataField="OrderNum" HeaderText="顺序号" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Button ID="btnEdit" runat="server" CommandName="Change" CommandArgument='<%# Eval("Id") %>' Text="修改" /> <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
