<%@ Page Language="C#" Inherits="admin_editpass" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<p>新密码：<asp:TextBox ID="adminpass" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
