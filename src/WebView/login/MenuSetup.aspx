<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MenuSetup.aspx.cs" Inherits="WebView.MenuSetup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><link id="css" runat="server" rel="stylesheet" href="" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div id="divMainMenu" runat="server">
      单位：<pa:DropDownListA ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged" />
      子系统：<pa:DropDownListA ID="ddlSubsys" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubsys_SelectedIndexChanged" /><br />
      菜单名称：<pa:TextBoxA ID="txtTitle" runat="server" /> 窗体标题：<pa:TextBoxA ID="txtMenuTitle" runat="server" /><br />
      宽：<pa:TextBoxA ID="txtWidth" runat="server" Text="800" /> 高：<pa:TextBoxA ID="txtHeight" runat="server" Text="600" />
      全屏：<pa:RadioButtonA ID="isFullScreen" runat="server" GroupName="full" Text="是" /> <pa:RadioButtonA ID="isnotFullScreen" runat="server" GroupName="full" Text="否" Checked="true" /><br />
      <pa:LabelA ID="LabelA1" runat="server" Text="地址：" /><pa:TextBoxA ID="txtSrc" runat="server" /><br />
      下级菜单：<pa:RadioButtonA ID="isSubMenu" runat="server" GroupName="sub" Text="是" /> <pa:RadioButtonA ID="isnotSubMenu" runat="server" GroupName="sub" Text="否" Checked="true" />
      <div id="divParentTitle">上级菜单：<pa:DropDownListA ID="ddlParentTitle" runat="server" /></div>
      卡组窗体：<pa:RadioButtonA ID="isTab" runat="server" GroupName="tab" Text="是" /> <pa:RadioButtonA ID="isnotTab" runat="server" GroupName="tab" Text="否" Checked="true" />
      <div id="show" runat="server">桌面：<pa:RadioButtonA ID="isDesktop" runat="server" GroupName="desk" Text="是" /> <pa:RadioButtonA ID="isnotDesktop" runat="server" GroupName="desk" Text="否" Checked="true" /></div>
      <div id="divDesktopIoc">桌面图标：<pa:TextBoxA ID="txtDesktopIoc" runat="server" /></div>
      顺序号：<pa:TextBoxA ID="txtSortNo" runat="server" /><br />
      <pa:ButtonA ID="ButtonA1" runat="server" Text="保存" OnClick="ButtonA1_Click" />
      <pa:ButtonA ID="btnExit" runat="server" Text="关闭" OnClientClick="parent.CloseFloatDiv(); return false;" />
    </div>
  </form>
</body>
</html>
