<%@ Page Language="C#" Inherits="web_machine" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= infotitle %> - <%= website %></title>
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="Ph1" runat="server" />
<asp:Label ID="listproduct" runat="server" />
</form>
</body>
</html>
