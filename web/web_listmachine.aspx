<%@ Page Language="C#" Inherits="web_listmachine" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= classname %> - <%= website %></title>
<meta name="keywords" content="<%= classkeywords %>" />
<meta name="description" content="<%= classdescription %>" />
</head>
<body>
<form id="form1" runat="server">
<h1><%= classname %></h1>
<asp:PlaceHolder ID="Ph1" runat="server" />
</form>
</body>
</html>
