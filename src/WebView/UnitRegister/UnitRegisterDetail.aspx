<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitRegisterDetail.aspx.cs" Inherits="WebView.UnitRegisterDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <pa:PanelA ID="PanelA1" runat="server">
      单位名称：<pa:TextBoxA ID="txbUnitName" runat="server" ReadOnly="true" /> 联系人：<pa:TextBoxA ID="txbContactName" runat="server" ReadOnly="true" /><br />
      省份：<pa:TextBoxA ID="txbProvince" runat="server" ReadOnly="true" /> 电话：<pa:TextBoxA ID="txbContactPhone" runat="server" ReadOnly="true" /><br />
      城市：<pa:TextBoxA ID="txbCity" runat="server" ReadOnly="true" /> 邮箱：<pa:TextBoxA ID="txbEmail" runat="server" ReadOnly="true" /><br />
      回复状态：<pa:TextBoxA ID="txbReplyState" runat="server" ReadOnly="true" /> 注册时间：<pa:TextBoxA ID="txbRegTime" runat="server" ReadOnly="true" /><br />
      留言：<pa:TextBoxA ID="txbContent" runat="server" TextMode="MultiLine" ReadOnly="true" />
    </pa:PanelA>
    <h3>回复信息</h3>
    <pa:LabelA ID="lbReply" runat="server" />
    <pa:SmartGridViewA ID="sgvEmail" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="SmartGridViewA1_PageIndexChanging" OnRowDataBound="sgvEmail_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Title" HeaderText="主题" />
        <asp:TemplateField HeaderText="内容"><ItemTemplate><asp:Label ID="lbContent" runat="server" Text='<%# Eval("Content") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="SenderEmail" HeaderText="发件人" />
        <asp:BoundField DataField="StaffName" HeaderText="回复人" />
        <asp:BoundField DataField="SendTime" HeaderText="发送时间" />
      </Columns>
    </pa:SmartGridViewA>
  </form>
</body>
</html>
