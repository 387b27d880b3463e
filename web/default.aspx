<%@ Page Language="C#" Inherits="_default" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= defaulttitle %></title>
<meta name="keywords" content="<%= defaultkeywords %>" />
<meta name="description" content="<%= defaultdescription %>" />
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="Ph1" runat="server" />
</form>
</body>
</html>
