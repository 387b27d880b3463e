<%@ Control Language="C#" Inherits="skin_black_ascx_tree" %>
<div class="menu"><asp:Label ID="listtree" runat="server" /></div>
