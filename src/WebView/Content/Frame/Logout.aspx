<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErpWebView.Content.Frame.Logout" %>
