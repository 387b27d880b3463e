<%@ Page Language="C#" Inherits="admin_addadmin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<p>用户名：<input type="text" id="adminuser" runat="server" /></p>
<p>密码：<input type="text" id="adminpass" runat="server" /></p>
<asp:CheckBoxList ID="admincode" runat="server" />
<p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
<p><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></p>
<asp:CheckBoxList ID="CheckBoxList1" runat="server" />
<p><asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /> <asp:Button ID="Button3" runat="server" Text="删除" OnClick="Button3_Click" /></p>
</ContentTemplate>
</asp:UpdatePanel>
</form>
</body>
</html>
