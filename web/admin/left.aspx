<%@ Page Language="C#" Inherits="admin_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>菜单</title></head>
<body>
<ul>
<li><a href="right.aspx" target="main">后台首页</a></li>
<li><a href="editpass.aspx" target="main">修改密码</a></li>
<li><a href="adminonline.aspx" target="main">管理员列表</a></li>
<li><a href="addadmin.aspx" target="main">添加管理员</a></li>
<li><a href="backup.aspx" target="main">数据备份</a></li>
<li><a href="editconfig.aspx" target="main">系统设置</a></li>
<li><a href="addclass.aspx" target="main">添加分类</a></li>
<li><a href="adminclass.aspx" target="main">管理分类</a></li>
<li><a href="admininfo.aspx?n=1" target="main">信息管理 1</a></li>
<li><a href="admininfo.aspx?n=2" target="main">信息管理 2</a></li>
<li><a href="admininfo.aspx?n=3" target="main">信息管理 3</a></li>
<li><a href="addother.aspx" target="main">添加单页</a></li>
<li><a href="addpic.aspx" target="main">图片管理</a></li>
<li><a href="adminbbs.aspx" target="main">留言管理</a></li>
</ul>
</body>
</html>
