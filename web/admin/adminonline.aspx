<%@ Page Language="C#" Inherits="admin_adminonline" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员列表</title></head>
<body>
<form id="form1" runat="server">
<table>
<asp:Repeater ID="Repeater1" runat="server" OnItemCreated="Repeater1_ItemCreated" OnItemCommand="Repeater1_ItemCommand">
<ItemTemplate>
<tr>
<td><%# Eval("Adminuser") %><input type="hidden" id="yzcode" runat="server" value='<%# Eval("adminid") %>' /></td>
<td><input type="text" id="title" runat="server" /></td>
<td><asp:Label ID="dates" runat="server" /></td>
<td><asp:LinkButton ID="del" runat="server" CommandName="Delete" CommandArgument='<%# Eval("adminid") %>' Text="删除" /></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Label ID="fenye" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
