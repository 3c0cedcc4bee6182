<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeptSetup.aspx.cs" Inherits="WebView.department.DeptSetup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div id="divMainDept" runat="server">
      单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" /><br />
      <pa:LabelA ID="LabelA2" runat="server" Text="科室名称：" /><pa:TextBoxA ID="txbName" runat="server" AutoPostBack="true" OnTextChanged="txbName_TextChanged" />
      <pa:LabelA ID="LabelA1" runat="server" Text="科室代码：" /><pa:TextBoxA ID="txbCode" runat="server" /><br />
      简称：<pa:TextBoxA ID="txbSName" runat="server" /> 位置：<pa:TextBoxA ID="txbPosition" runat="server" /><br />
      <pa:RadioButtonA ID="isnotSubDept" runat="server" GroupName="sub" Text="一级科室" Checked="true" />
      <pa:RadioButtonA ID="isSubDept" runat="server" GroupName="sub" Text="下级科室，上级：" />
      <pa:DropDownListA ID="ddlParentTitle" runat="server" /><br />
      类型：<pa:DropDownListA ID="ddlDeptType" runat="server"><asp:ListItem Value="1">临床</asp:ListItem><asp:ListItem Value="2">医技</asp:ListItem><asp:ListItem Value="3">行政</asp:ListItem></pa:DropDownListA>
      英文名：<pa:TextBoxA ID="txbEName" runat="server" /> 顺序号：<pa:TextBoxA ID="txbSortNo" runat="server" /><br />
      拼音码：<pa:TextBoxA ID="txbPYCode" runat="server" /> 五笔码：<pa:TextBoxA ID="txbWBCode" runat="server" /><br />
      自定义码：<pa:TextBoxA ID="txbCusCode" runat="server" /> 自定义码2：<pa:TextBoxA ID="txbCusCode2" runat="server" /> 标准码：<pa:TextBoxA ID="txbStdCode" runat="server" /><br />
      状态：<pa:DropDownListA ID="ddlState" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></pa:DropDownListA><br />
      简介：<pa:FCKeditor ID="fckIntro" runat="server" /><br />
      <pa:ButtonA ID="btnSave" runat="server" Text="保存" OnClick="button_Click" />
    </div>
  </form>
</body>
</html>
