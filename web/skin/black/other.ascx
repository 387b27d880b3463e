<%@ Control Language="C#" Inherits="skin_black_ascx_other" %>
<div class="menu"><asp:Label ID="listtree" runat="server" /></div>
