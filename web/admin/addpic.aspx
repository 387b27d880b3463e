<%@ Page Language="C#" Inherits="admin_addpic" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>图片与模板</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p>上传图片：<input type="file" id="File1" runat="server" /> <input type="submit" id="Submit1" value="上传" runat="server" onserverclick="Submit1_ServerClick" /></p>
<p>模板 /templates/index.html：<br /><textarea id="jscode" runat="server" rows="15" cols="80"></textarea><br />
<input type="submit" id="Submit2" value="保存模板" runat="server" onserverclick="Submit2_ServerClick" /></p>
<p>图片：<br /><asp:ListBox ID="ListBox1" runat="server" Rows="10" /><br />
<input type="submit" id="Submit3" value="删除图片" runat="server" onserverclick="Submit3_ServerClick" /></p>
</form>
</body>
</html>
