<%@ Page Language="C#" Inherits="admin_editother" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改单页</title></head>
<body>
<form id="form1" runat="server">
<p>标题：<asp:TextBox ID="othertitle" runat="server" /></p>
<p>内容：<asp:TextBox ID="othertext" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></p>
<p><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
