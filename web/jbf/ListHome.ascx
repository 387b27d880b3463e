<%@ Control Language="C#" Inherits="skin_jbf_ascx_default" %>
<%@ Register TagPrefix="skin" TagName="other" Src="~/skin/jbf/other.ascx" %>
<skin:other ID="other1" runat="server" />
<div class="info"><asp:Label ID="listinfo" runat="server" /></div>
<div class="news"><asp:Label ID="listnews" runat="server" /></div>
<div class="bbs"><asp:Label ID="listbbs" runat="server" /></div>
<div class="link"><asp:Label ID="link" runat="server" /></div>
