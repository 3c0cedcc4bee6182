<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HosManager.cs" Inherits="WebView.HosManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:PanelA ID="pnlreg" runat="server">
      主单位：<pa:DropDownListA ID="ddlHos" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlHos_SelectedIndexChanged" />
    <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <table><tr>
      <td><pa:LabelA ID="lblWaitSelect" runat="server" Text="待选" /><br /><pa:ListBoxA ID="lsbHos" runat="server" Rows="12" Width="220px" /></td>
      <td><pa:ButtonA ID="btnAdd" runat="server" Text="&gt;" OnClick="btnAdd_Click" /><br /><pa:ButtonA ID="btnAddAll" runat="server" Text="&gt;&gt;" OnClick="btnAddAll_Click" /><br />
          <pa:ButtonA ID="btnDel" runat="server" Text="&lt;" OnClick="btnDel_Click" /><br /><pa:ButtonA ID="btnDelAll" runat="server" Text="&lt;&lt;" OnClick="btnDelAll_Click" /></td>
      <td><pa:LabelA ID="lblSelected" runat="server" Text="已选" /><br /><pa:ListBoxA ID="lsbSHos" runat="server" Rows="12" Width="220px" /></td>
    </tr></table>
    </pa:PanelA>
    <pa:PanelA ID="PanelA1" runat="server">
      <pa:CheckBoxA ID="chkMainHos" runat="server" Text="主单位" /> <pa:TextBoxA ID="txbMainHos" runat="server" />
      <pa:CheckBoxA ID="chkHos" runat="server" Text="关联单位" /> <pa:TextBoxA ID="txbHos" runat="server" />
      <pa:ButtonA ID="btnSelect" runat="server" Text="查询" OnClick="btnSelect_Click" />
      <pa:ButtonA ID="btnDelete" runat="server" Text="删除所选" OnClick="btnDelete_Click" />
      <pa:SmartGridViewA ID="sgvList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
          OnPageIndexChanging="sgvList_PageIndexChanging" OnRowCommand="sgvList_RowCommand">
        <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblId" runat="server" Text='<%# Eval("Id") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
          <asp:BoundField DataField="MainHosName" HeaderText="主单位" />
          <asp:BoundField DataField="HosName" HeaderText="关联单位" />
          <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
      </pa:SmartGridViewA>
    </pa:PanelA>
  </form>
</body>
</html>
