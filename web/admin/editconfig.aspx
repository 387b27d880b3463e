<%@ Page Language="C#" Inherits="admin_editconfig" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>系统设置</title>
<script type="text/javascript">
function CheckForm() {
    if (document.getElementById("defaulttitle").value == "") {
        alert("请填写网站标题！");
        return false;
    }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p>网站名称：<input type="text" id="website" runat="server" /></p>
<p>网站标题：<input type="text" id="defaulttitle" runat="server" /></p>
<p>关键字：<input type="text" id="defaultkeywords" runat="server" /></p>
<p>描述：<input type="text" id="defaultdescription" runat="server" /></p>
<p>数据库：<input type="text" id="conn" runat="server" /></p>
<p>风格：<asp:ListBox ID="skin" runat="server" Rows="3" /></p>
<p>邮箱：<asp:TextBox ID="email" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
