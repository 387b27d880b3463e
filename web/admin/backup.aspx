<%@ Page Language="C#" Inherits="admin_backup" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>数据备份</title></head>
<body>
<form id="form1" runat="server">
<p><input type="submit" id="Submit2" runat="server" value="开始备份" onserverclick="Submit2_ServerClick" /></p>
<p><input type="submit" id="Submit3" runat="server" value="下载数据库" onserverclick="Submit3_ServerClick" /></p>
</form>
</body>
</html>
