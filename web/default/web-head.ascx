<%@ Control Language="C#" %>
<%= Skin.head() %>
<div class="default">
<h1><%= ((web_bbs)Page).website %></h1>
<p><%= ((web_bbs)Page).online %></p>
</div>
