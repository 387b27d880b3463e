<%@ Page Language="C#" Inherits="admin_default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<frameset rows="60,*">
  <frame name="top" src="top.aspx" />
  <frameset cols="180,*">
    <frame name="left" src="left.aspx" />
    <frame name="main" src="right.aspx" />
  </frameset>
</frameset>
</html>
