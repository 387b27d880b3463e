<%@ Control Language="C#" %>
<%= Skin.head() %>
<div class="jbf">
<h1><%= ((web_product)Page).infotitle %></h1>
<p><%= ((web_product)Page).infostitle %></p>
<div><%= ((web_product)Page).infotext %></div>
</div>
<%= Skin.foot() %>
