<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Main.aspx.cs" Inherits="WebView.Content.Frame.Main" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>WebView</title></head>
<frameset rows="80,*,24" frameborder="0">
  <frame name="Top" src="UserIndexTop.aspx" scrolling="no" />
  <frameset cols="200,*" frameborder="0">
    <frame name="Tree" src="UserIndexTree.aspx" />
    <frame name="Mframe" src="UserIndexCenter.aspx" />
  </frameset>
  <frame name="Bottom" src="UserIndexBottom.aspx" scrolling="no" />
</frameset>
</html>
