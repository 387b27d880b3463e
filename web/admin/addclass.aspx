<%@ Page Language="C#" Inherits="admin_addclass" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加分类</title></head>
<body>
<form id="form1" runat="server">
<p>分类：<asp:DropDownList ID="classid" runat="server" /></p>
<p>类型：<asp:DropDownList ID="classfather" runat="server" /></p>
<p>名称：<input type="text" id="classname" runat="server" /></p>
<p>关键字：<input type="text" id="classkeywords" runat="server" /></p>
<p>描述：<input type="text" id="classdescription" runat="server" /></p>
<p><input type="submit" id="Submit1" value="添加" runat="server" onserverclick="Submit1_ServerClick" /></p>
</form>
</body>
</html>
