<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitRegisterManage.aspx.cs" Inherits="WebView.UnitRegisterManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:ButtonA ID="ButtonA1" runat="server" Text="刷新" OnClick="btnRefresh_Click" style="display:none" />
    <pa:CheckBoxA ID="chkRegTime" runat="server" Text="注册时间" /> <pa:CustomCalendarA ID="cclStartTime" runat="server" /> 至 <pa:CustomCalendarA ID="cclEndTime" runat="server" />
    <pa:CheckBoxA ID="chkUnitName" runat="server" Text="单位名称" /> <pa:TextBoxA ID="txbUnitName" runat="server" />
    <pa:CheckBoxA ID="chkReply" runat="server" Text="回复状态" />
    <pa:DropDownListA ID="ddlReplyState" runat="server"><asp:ListItem Value="1">未回复</asp:ListItem><asp:ListItem Value="2">已回复</asp:ListItem></pa:DropDownListA>
    <pa:CheckBoxA ID="chkName" runat="server" Text="联系人" /> <pa:TextBoxA ID="txbName" runat="server" />
    <pa:ButtonA ID="btnRefresh" runat="server" Text="查询" OnClick="btnView_Click" />
    <pa:SmartGridViewA ID="sgvUnits" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="sgvUnits_PageIndexChanging" OnRowCommand="sgvUnits_RowCommand" OnRowDataBound="sgvUnits_RowDataBound">
      <Columns>
        <asp:BoundField DataField="UnitName" HeaderText="单位名称" />
        <asp:BoundField DataField="ContactName" HeaderText="联系人" />
        <asp:BoundField DataField="EMail" HeaderText="邮箱" />
        <asp:BoundField DataField="RegTime" HeaderText="注册时间" />
        <asp:BoundField DataField="State" HeaderText="审核状态" />
        <asp:TemplateField HeaderText="回复状态"><ItemTemplate><asp:Label ID="lblRState" runat="server" Text='<%# Eval("ReplyState") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="StaffName" HeaderText="处理人" />
        <asp:TemplateField HeaderText="处理时间"><ItemTemplate><asp:Label ID="lblHTime" runat="server" Text='<%# Eval("HandleTime") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="Select" CommandArgument='<%# Eval("Id") %>' Text="详情" /> <asp:LinkButton runat="server" CommandName="Reply" CommandArgument='<%# Eval("Id") %>' Text="回复" /> <asp:LinkButton runat="server" CommandName="Audit" CommandArgument='<%# Eval("Id") %>' Text="审核" /> <asp:LinkButton runat="server" CommandName="AuditUser" CommandArgument='<%# Eval("Id") %>' Text="审核用户" /> <asp:LinkButton runat="server" CommandName="setmenu" CommandArgument='<%# Eval("Id") %>' Text="分配菜单" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
