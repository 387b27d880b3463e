<%@ Page Language="C#" Inherits="web_search" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= keywords %> - <%= website %></title>
</head>
<body>
<%= Skin.head() %>
<form id="form1" runat="server">
<h1><%= keywords %></h1>
<asp:Repeater ID="Repeater1" runat="server" OnItemCreated="Repeater1_ItemCreated">
<ItemTemplate><p><asp:Label ID="fayoux" runat="server" /></p></ItemTemplate>
</asp:Repeater>
<p><asp:Label ID="fenye" runat="server" /></p>
</form>
<%= Skin.foot() %>
</body>
</html>
