<%@ Page Language="C#" Inherits="web_vpic" %>
