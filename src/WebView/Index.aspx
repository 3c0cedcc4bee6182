<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebView.Index" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<body>
  <form id="form1" runat="server">
    <div class="top">
      单位：<asp:Label ID="lblHosCodeNm" runat="server" />
      人员：<asp:Label ID="lblStaffNm" runat="server" />
      部门：<asp:Label ID="lblDeptNm" runat="server" />
      角色：<asp:Label ID="lblRole" runat="server" />
      系统：<asp:Label ID="lblSubSys" runat="server" />
      <a href="Content/Frame/Logout.aspx">退出</a>
    </div>
    <div style="float:left;width:200px"><pa:LabelA ID="Label1" runat="server" /></div>
    <iframe name="main" style="width:calc(100% - 220px);height:600px;border:0"></iframe>
  </form>
</body>
</html>
