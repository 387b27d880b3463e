<div class="header black"><a href="##失志求##/default.aspx">##失志求##</a>
<ul>##lianjie##</ul>
</div>
