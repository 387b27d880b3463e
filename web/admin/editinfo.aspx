<%@ Page Language="C#" Inherits="admin_editinfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改信息</title></head>
<body>
<form id="form1" runat="server">
<p>标题：<input type="text" id="infotitle" runat="server" /></p>
<p>时间：<input type="text" id="infotime" runat="server" /></p>
<p>分类：<asp:DropDownList ID="classid" runat="server" /></p>
<p>关键字：<input type="text" id="infokeywords" runat="server" /></p>
<p>描述：<textarea id="infodescription" runat="server"></textarea></p>
<p>内容：<asp:TextBox ID="infotext" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></p>
<p><asp:Label ID="message" runat="server" /></p>
<p><input type="submit" id="Submit1" value="修改" runat="server" onserverclick="Submit1_ServerClick" /> <input type="submit" id="Submit2" value="返回" runat="server" onserverclick="Submit2_ServerClick" /></p>
</form>
</body>
</html>
