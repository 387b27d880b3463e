<%@ Control Language="C#" Inherits="skin_default_ascx_other" %>
<script type="text/javascript" src="/skin/default/tree.js"></script>
<div id="tree"></div>
<asp:Label ID="listtree" runat="server" style="display:none" />
<script type="text/javascript">eval(document.getElementById('<%= listtree.ClientID %>').textContent);</script>
