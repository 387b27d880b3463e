<%@ Control Language="C#" Inherits="skin_jbf_ascx_tree" %>
<div class="menu"><asp:Label ID="listtree" runat="server" /></div>
