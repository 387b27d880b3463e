<div class="footer black"><a href="##失志求##/sitemap.aspx">网站地图</a> ##版权##</div>
