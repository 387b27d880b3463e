<%@ Page Language="C#" Inherits="admin_adminbbs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言管理</title></head>
<body>
<form id="form1" runat="server">
<p><asp:TextBox ID="keywords" runat="server" /><asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
<asp:Repeater ID="Repeater1" runat="server" />
<p><asp:Label ID="fenye" runat="server" /></p>
</form>
</body>
</html>
