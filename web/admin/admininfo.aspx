<%@ Page Language="C#" Inherits="admin_admininfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告管理</title></head>
<body>
<form id="form1" runat="server">
<p>标题：<asp:TextBox ID="keywords" runat="server" /><asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
<table>
<tr><th></th><th>编号</th><th>标题</th><th>内容</th><th>到期</th><th>状态</th></tr>
<asp:Repeater ID="Repeater1" runat="server" OnItemCreated="Repeater1_ItemCreated">
<ItemTemplate>
<tr>
<td><input type="checkbox" id="Checkbox1" runat="server" /><input type="hidden" id="hiddenField1" runat="server" value='<%# Eval("c_ad_id") %>' /></td>
<td><asp:Label ID="id" runat="server" /></td>
<td><%# Eval("c_ad_title") %></td>
<td><asp:Label ID="c_ad_content" runat="server" /></td>
<td><asp:Label ID="c_ad_homeurl" runat="server" /></td>
<td><asp:Label ID="c_ad_state" runat="server" /></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p><asp:Label ID="fenye" runat="server" /></p>
<p><input type="submit" id="Submit2" value="删除选中" runat="server" onserverclick="Submit2_ServerClick" /></p>
</form>
</body>
</html>
