<%@ Control Language="C#" %>
<%= Skin.head() %>
<div class="black">
<p><%= ((web_machine)Page).classname %></p>
<h1><%= ((web_machine)Page).infotitle %></h1>
<p><%= ((web_machine)Page).infostitle %></p>
<div><%= ((web_machine)Page).infotext %></div>
</div>
<%= Skin.foot() %>
