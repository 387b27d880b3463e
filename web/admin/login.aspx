<%@ Page Language="C#" Inherits="admin_login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台登录</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="adminuser" runat="server" /></p>
<p>密　码：<asp:TextBox ID="adminpass" runat="server" TextMode="Password" /></p>
<p>验证码：<asp:Label ID="yanlabel" runat="server" /><asp:TextBox ID="yan" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
