<%@ Page Language="C#" Inherits="web_spic" %>
