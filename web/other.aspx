<%@ Page Language="C#" Inherits="web_other" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= othertitle %> - <%= website %></title>
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="Ph1" runat="server" />
</form>
</body>
</html>
