<%@ Page Language="C#" Inherits="admin_top" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<body>
<form id="form1" runat="server">
<p>后台管理 <asp:LinkButton ID="LinkButton1" runat="server" Text="退出登录" OnClick="LinkButton1_Click" /></p>
</form>
</body>
</html>
