<%@ Control Language="C#" %>
<%= Skin.head() %>
<div class="default">
<h1><%= ((web_other)Page).othertitle %></h1>
<div><%= ((web_other)Page).othertext %></div>
</div>
<%= Skin.foot() %>
