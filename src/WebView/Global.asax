<%@ Application Language="C#" Inherits="WebView.Global" %>
