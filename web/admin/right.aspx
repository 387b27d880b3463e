<%@ Page Language="C#" Inherits="admin_right" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台首页</title></head>
<body>
<table>
<tr><td>信息总数：</td><td><asp:Label ID="infocount" runat="server" /></td><td>今日信息：</td><td><asp:Label ID="todayinfo" runat="server" /></td></tr>
<tr><td>产品总数：</td><td><asp:Label ID="productcount" runat="server" /></td><td>今日产品：</td><td><asp:Label ID="todayproduct" runat="server" /></td></tr>
<tr><td>设备总数：</td><td><asp:Label ID="machinecount" runat="server" /></td><td>今日设备：</td><td><asp:Label ID="todaymachine" runat="server" /></td></tr>
</table>
<p><asp:Label ID="message" runat="server" /></p>
</body>
</html>
