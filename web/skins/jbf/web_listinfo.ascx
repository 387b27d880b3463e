<%@ Control Language="C#" Inherits="skin_jbf_ascx_listinfo" %>
<%@ Register TagPrefix="skin" TagName="tree" Src="~/skin/jbf/tree.ascx" %>
<skin:tree ID="tree1" runat="server" />
<ul class="list">
<asp:Repeater ID="Repeater1" runat="server" OnItemCreated="Repeater1_ItemCreated">
<ItemTemplate><asp:Label ID="Label1" runat="server" /></ItemTemplate>
</asp:Repeater>
</ul>
<div class="fenye"><asp:Label ID="fenye" runat="server" /></div>
