<%@ Control Language="C#" %>
<%= Skin.head() %>
<div class="black">
<p><%= ((web_info)Page).infostitle %></p>
<h1><%= ((web_info)Page).infotitle %></h1>
<div><%= ((web_info)Page).infotext %></div>
</div>
<%= Skin.foot() %>
