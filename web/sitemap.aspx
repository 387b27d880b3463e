<%@ Page Language="C#" Inherits="web_sitemap" ContentType="text/xml" %>
