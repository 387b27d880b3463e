<%@ Page Language="C#" Inherits="web_bbs" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= online %> - <%= website %></title>
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="Ph1" runat="server" />
<p>客服：<asp:DropDownList ID="onlinetitle" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onlinetitle_SelectedIndexChanged" /></p>
<p><asp:Label ID="onlinetext" runat="server" /></p>
<asp:HiddenField ID="email" runat="server" />
<p>类型：<asp:DropDownList ID="bbstype" runat="server">
<asp:ListItem Value="咨询">咨询</asp:ListItem>
<asp:ListItem Value="建议">建议</asp:ListItem>
<asp:ListItem Value="投诉">投诉</asp:ListItem>
</asp:DropDownList></p>
<p>主题：<asp:TextBox ID="bbstitle" runat="server" /></p>
<p>姓名：<asp:TextBox ID="bbsuser" runat="server" /></p>
<p>电话：<asp:TextBox ID="bbstel" runat="server" /></p>
<p>邮箱：<asp:TextBox ID="bbsemail" runat="server" /></p>
<p>内容：<asp:TextBox ID="bbstext" runat="server" TextMode="MultiLine" /></p>
<p>验证码：<asp:TextBox ID="yan" runat="server" /><img src="them_pic.aspx" alt="" /></p>
<p><asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" /></p>
</form>
<%= Skin.foot() %>
</body>
</html>
