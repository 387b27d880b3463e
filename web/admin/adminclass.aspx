<%@ Page Language="C#" Inherits="admin_adminclass" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>员工分组</title>
<script type="text/javascript">
function Choice(msg) { return confirm(msg); }
</script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><th>名称</th><th>状态</th><th>描述</th><th>权限</th><th>排序</th><th></th></tr>
<asp:Repeater ID="Repeater1" runat="server" OnItemCreated="Repeater1_ItemCreated" OnItemCommand="Repeater1_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="hidden" id="AdminClassId" runat="server" value='<%# Eval("AdminClassId") %>' /><input type="text" id="ClassName" runat="server" value='<%# Eval("ClassName") %>' /></td>
<td><input type="text" id="flag" runat="server" value='<%# Eval("flag") %>' /><%# flagtext %></td>
<td><input type="text" id="Description" runat="server" value='<%# Eval("Description") %>' /></td>
<td><textarea id="Power" runat="server" value='<%# Eval("Power") %>'></textarea></td>
<td><input type="text" id="orders" runat="server" value='<%# Eval("orders") %>' /></td>
<td><asp:Button ID="del" runat="server" Text="删除" CommandArgument='<%# Eval("AdminClassId") %>' /></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Label ID="fenye" runat="server" /></p>
<p><input type="submit" id="Submit1" value="更新" runat="server" onserverclick="Submit1_ServerClick" /></p>
</form>
</body>
</html>
