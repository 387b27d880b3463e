using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests;

/// <summary>
/// Shares the single running site and database with DetailTests and runs in sequence with it.
/// </summary>
[Collection("site")]
public class PublicTests(SiteFixture site)
{
    /// <summary>
    /// Every call builds a new client, so no cookie or session carries over from one Get to the
    /// next.
    /// </summary>
    private Task<string> Get(string path) => site.Client().GetStringAsync(path);

    [Fact]
    public async Task Home_page_shows_the_configured_title_and_the_skin_home()
    {
        // The expected title is whatever defaulttitle holds in the copied web.config.
        var title = Regex.Match(File.ReadAllText(Path.Combine(site.Web, "web.config")), "key=\"defaulttitle\" value=\"([^\"]*)\"").Groups[1].Value;
        // Both a plain GET and a postback that sends only the page's own hidden fields must render
        // the title and the listinfo control. default.aspx is fetched twice, once to be checked
        // and once to supply the postback's form.
        foreach (var page in new[] { await Get("default.aspx"), await SiteFixture.PostBack(site.Client(), "default.aspx", await Get("default.aspx"), new()) })
        {
            Assert.Contains("<title>" + title + "</title>", page);
            Assert.Contains("id=\"ctl00_listinfo\"", page);
        }
    }

    [Fact]
    public async Task Default_home_lists_information_cases_news_guestbook_and_links()
    {
        // Class 1 rows are expected among the information links and class 3 rows among the case
        // links. The class 2 row must not appear at all.
        site.Sql("""
            insert into Zalrenia_information(Zalrenia_id,Zalrenia_classid,Zalrenia_name,Zalrenia_specl) values (10001,1,'F2<b>资讯',900000),(10002,3,'F2案例',900000),(10003,2,'F2不显示',900000);
            insert into Zalrenia_news(Zalrenia_id,Zalrenia_name,Zalrenia_specl) values (10004,'F2新闻',900000);
            insert into Zalrenia_guestbook(_title) values ('F2<留言>');
            insert into faq_column(faq_tit,faq_link) values ('F2问题','http://faq.example/f2');
            """);
        var page = await Get("default.aspx");
        // Names are HTML-encoded on output: the stored <b> becomes &lt;b&gt;, as the guestbook
        // title's angle brackets do below.
        Assert.Contains("information_content.html?id=10001'><img src='/image.html?id=10001' alt='' /><br />F2&lt;b&gt;资讯", page);
        Assert.Contains("case_content.html?id=10002'><img src='/image.html?id=10002' alt='' /><br />F2案例", page);
        Assert.DoesNotContain("F2不显示", page);
        Assert.Contains("F2新闻</a>", page);
        Assert.Contains("<li>F2&lt;留言&gt;</li>", page);
        Assert.Contains("欢迎访问官方网站！", page);
        Assert.Contains("<a href='http://faq.example/f2' target='_blank'>F2问题</a>", page);
    }

    [Fact]
    public Task Black_home_lists_newest_and_most_viewed_products_news_board_and_links() => site.InSkin("black", async () =>
    {
        // F3新品 carries the newest date and F3热品 a huge hit count with an old date, so each is
        // expected in its own list. F3隐藏 has Info_Display 0 and must stay hidden.
        site.Sql("""
            insert into product(Info_Id,Info_Title,Info_Time) values (10011,'F3新品','2999-01-01');
            insert into product(Info_Id,Info_Title,Info_HitsExam,Info_Time) values (10012,'F3热品',999999999,'2000-01-01');
            insert into product(Info_Id,Info_Title,Info_Display,Info_Time) values (10013,'F3隐藏',0,'2999-01-01');
            insert into news(Info_Id,Info_Title,Info_Time) values (10014,'F3新闻','2999-01-01');
            insert into bbs_Love(bbs_Cname,bbs_Cday) values ('F3留言人','2999-01-01');
            insert into Link(Link_Name,Link_Url) values ('F3友链','f3.example');
            """);
        var page = await Get("default.aspx");
        Assert.Contains("index.aspx?product/read/10011\" target=\"_blank\" title=\"10011\">F3新品</a>", page);
        Assert.Contains("index.aspx?product/read/10012\" target=\"_blank\" title=\"10012\">F3热品</a>", page);
        Assert.DoesNotContain("F3隐藏", page);
        Assert.Contains("index.aspx?news/read/10014\" target=\"_blank\">F3新闻</a>", page);
        Assert.Contains("<tr><td>F3留言人</td></tr>", page);
        Assert.Contains("[<a href=\"http://f3.example\" target=\"_blank\">F3友链</a>]", page);
        Assert.Contains("上科智软内部专用演示服务器", page);
    });

    [Fact]
    public Task Jbf_home_lists_about_product_information_solutions_and_links() => site.InSkin("jbf", async () =>
    {
        // Only recommended rows show: F4不推荐 has recommend 0 and must be missing.
        site.Sql("""
            insert into channel_about(id,chinaname,recommend,sortrank) values (10021,'F4关于',1,-900000),(10022,'F4不推荐',0,-900000);
            insert into channel_product(id,chinaname,recommend,sortrank) values (10023,'F4产品',1,-900000);
            insert into channel_information(id,chinaname,recommend,sortrank) values (10024,'F4资讯',1,-900000);
            insert into channel_solutions(chinaname,sortrank) values ('F4方案',-900000);
            insert into channel_link(chinaname,url,levels,controlposition) values ('F4伙伴','http://f4.example',0,2);
            """);
        var page = await Get("default.aspx");
        Assert.Contains("/about/10021/\" title=\"10021\">F4关于</a>", page);
        Assert.DoesNotContain("F4不推荐", page);
        Assert.Contains("/product/10023/\" title=\"10023\">F4产品</a>", page);
        Assert.Contains("href=\"http://127.0.0.1/information/10024/\">&nbsp;F4资讯</a>", page);
        // Solutions are numbered from 01 in front of their names.
        Assert.Contains("<span style=\"float:left\">01</span>&nbsp;F4方案</li>", page);
        Assert.Contains("<li><a href=\"http://f4.example\" target=\"blank\" >F4伙伴</a></li>", page);
        Assert.Contains("/images/index/ziyuan.gif", page);
    });

    [Fact]
    public async Task Default_menus_write_tree_calls_that_the_skin_script_draws()
    {
        // The home menu is written as tree.add calls for the skin's tree.js to draw. The '@' row
        // is linked by its url column, f5.html, not by real_url.
        site.Sql("""
            insert into web_class(classid,cname,url,real_url,xtype) values (10031,'F5专题','f5.html','f5r.html','@');
            insert into web_class(classid,cname,real_url,bclassname,sclassname) values (10032,'F5新闻类','f5list.html','news',''),(10034,'F5子类','f5s.html','2','');
            insert into SKPz_Sort(src,title) values (10033,'F5');
            """);
        var home = await Get("default.aspx");
        Assert.Contains("tree.add(0,0, '','http://127.0.0.1/f5.html','F5专题','_self');soso(document.getElementById('tree'));", home);
        var list = await Get("web_listinfo.aspx?id=10033&kw=&classid=news");
        Assert.Contains("tree.add(0,-1,'news', 'javascript:void(0)');", list);
        // The list page roots its tree at node 'news'. The class under bclassname news is linked
        // as /news_sc/{classid}/{real_url}.
        Assert.Contains("tree.add(0,0, '','http://127.0.0.1/news_sc/10032/f5list.html','F5新闻类','_self');", list);
        // The row with bclassname '2' is expected after the fixed nodes 88888 and 99999.
        Assert.Contains("tree.add(88888,0,'news','');tree.add(99999,0,'','');tree.add(0,0, '','http://127.0.0.1/news_sc/10034/f5s.html'", list);
        Assert.Contains("src=\"/skin/default/tree.js\"", list);
        Assert.Contains("function soso(el)", await Get("skin/default/tree.js"));
    }

    [Fact]
    public Task Black_menus_link_readme_entries_old_news_and_production() => site.InSkin("black", async () =>
    {
        // On the black home, the news dated 2000 is expected and the one dated 2999 is not. Titles
        // are HTML-encoded there as well.
        site.Sql("""
            insert into ReadMe(Class_Name,class,ClassZ_Name,ClassZ_Url) values ('guestbook','f6c','F6留言管理','f6list'),('Lv2','f6s','F6子项','f6s');
            insert into news(tid,title,table_name,date) values (10041,'F6<b>旧闻','f6','2000-01-01'),(10042,'F6新闻','f6','2999-01-01');
            insert into production(tid,title,date) values (10043,'F6<b>产品','2000-01-01');
            insert into SKPz_Sort(src,title) values (10044,'F6');
            """);
        var home = await Get("default.aspx");
        Assert.Contains("<a href='http://127.0.0.1/show.aspx?id=10041'>F6&lt;b&gt;旧闻</a>", home);
        Assert.DoesNotContain("F6新闻", home);
        Assert.Contains("<a href='http://127.0.0.1/product.aspx?id=10043'>F6&lt;b&gt;产品</a>", home);
        // With class=guestbook the list shows the guestbook heading. Its ReadMe entries link into
        // skin/black/index.aspx, with Lv2 followed by the class and the url.
        var list = await Get("web_listinfo.aspx?id=10044&ptid=10045&Keyword=&class=guestbook");
        Assert.Contains("<div class=arial>在线留言管理</div>", list);
        Assert.Contains("<a href=\"http://127.0.0.1/skin/black/index.aspx?Lv2/f6c/f6list\">F6留言管理</a>", list);
        Assert.Contains("index.aspx?Lv2/f6s/f6s\">F6子项</a>", list);
    });

    [Fact]
    public Task Jbf_menus_link_channel_sortings() => site.InSkin("jbf", async () =>
    {
        site.Sql("""
            insert into channel_sorting(id,channel,chinaname) values (10051,'other','F7其他'),(10052,'3','F7品牌');
            insert into SKPz_Sort(src,title) values (10053,'F7');
            """);
        // Channel 'other' appears on the home page. Channel '3' shows on the list page for
        // channel=3, under the brand image.
        Assert.Contains("<li><a href=\"http://127.0.0.1/other/10051/\">F7其他</a></li>", await Get("default.aspx"));
        var list = await Get("web_listinfo.aspx?id=10053&nodeid=10054&classid=1&channel=3");
        Assert.Contains("/images/menu/image_brand.png", list);
        Assert.Contains("<li><a href=\"http://127.0.0.1/brand/3/10052/\">F7品牌</a></li>", list);
    });

    /// <summary>Inserts 14 rows with the given SQL template ({0} = 1..14) and checks the list page
    /// shows its heading, 12 rows on page 1 and, through the pager's link "2" as written, the same
    /// heading and pager with the other 2 rows.</summary>
    private async Task Paged(string page, string heading, string query, string rows, string item)
    {
        // The heading SQL and all 14 formatted rows go to sqlite3 in one call. A doubled '' inside
        // a template is an SQL-escaped apostrophe.
        site.Sql(heading + string.Concat(Enumerable.Range(1, 14).Select(i => string.Format(rows, i))));
        var first = await Get(page + query);
        // '列表' is the title each caller gives its sort or class row. The black and jbf calls pass
        // no heading SQL because the row the first call seeded is still in the database.
        Assert.Contains("<h1>" + "列表" + "</h1>", first);
        Assert.Contains("共14条", first);
        // The item pattern matches once per listed row, so page one must match exactly 12 times.
        Assert.Equal(12, Regex.Matches(first, item).Count);
        var second = await Get(SiteFixture.PageLink(first, 2));
        Assert.Contains("<h1>" + "列表" + "</h1>", second);
        Assert.Contains("共14条", second);
        Assert.Equal(2, Regex.Matches(second, item).Count);
    }

    [Fact]
    public async Task Info_lists_show_the_heading_and_page_by_twelve_in_each_skin()
    {
        const string sort = "insert into SKPz_Sort(src,title) values (10061,'列表');";
        // The information rows use classid 10061, the src of the sort row the id parameter names.
        // The web_class row maps classid 1 to news.
        await Paged("web_listinfo.aspx", sort + "insert into web_class(classid,cname,bclassname) values (1,'x','news');",
            "?id=10061&kw=&classid=news", "insert into Zalrenia_information(Zalrenia_classid,Zalrenia_name) values (10061,'F8<b>资讯{0}');", "F8&lt;b&gt;资讯\\d+</a>");
        // table_name '10062' matches the ptid in the query.
        await site.InSkin("black", () => Paged("web_listinfo.aspx", "", "?id=10061&ptid=10062&Keyword=&class=info",
            "insert into news(tid,title,table_name) values ({0},'F8<b>黑{0}','10062');", "F8&lt;b&gt;黑\\d+</a>"));
        await site.InSkin("jbf", () => Paged("web_listinfo.aspx", "", "?id=10061&nodeid=10063&classid=1&channel=1",
            "insert into B_info(nodeid,title) values (10063,'F8蓝{0}');", "F8蓝\\d+</a>"));
    }

    [Fact]
    public async Task Product_lists_show_the_heading_and_page_by_twelve_in_each_skin()
    {
        const string sort = "insert into SKPz_Sort(src,title) values (10071,'列表');";
        // The apostrophe in each name is expected as &#39; in both the alt text and the link text.
        await Paged("web_listproduct.aspx", sort, "?id=10071&classid=show",
            "insert into Zalrenia_product(Zalrenia_classid,Zalrenia_name) values (10071,'F9''产品{0}');", "alt='F9&#39;产品\\d+' /><br />F9&#39;产品\\d+</a>");
        await site.InSkin("black", () => Paged("web_listproduct.aspx", "", "?id=10071&ptid=10072&class=product",
            "insert into production(tid,title,table_name) values ({0},'F9''黑{0}','10072');", "alt='F9&#39;黑\\d+' /><br />F9&#39;黑\\d+</a>"));
        await site.InSkin("jbf", () => Paged("web_listproduct.aspx", "", "?id=10071&nodeid=10073&classid=1&channel=2",
            "insert into B_product(nodeid,title) values (10073,'F9蓝{0}');", ">F9蓝\\d+</span></a>"));
    }

    [Fact]
    public async Task Machine_lists_show_the_heading_and_page_by_twelve_in_each_skin()
    {
        // Machine lists take their heading from sl_class, whose id is passed as both typeid and
        // id.
        const string sort = "insert into sl_class(id,c_name) values (10081,'列表');";
        await Paged("web_listmachine.aspx", sort, "?typeid=10081&id=10081&classid=down",
            "insert into Zalrenia_machine(Zalrenia_classid,Zalrenia_name) values (10081,'F10''机器{0}');", "alt='F10&#39;机器\\d+' /><br />F10&#39;机器\\d+</a>");
        await site.InSkin("black", () => Paged("web_listmachine.aspx", "", "?typeid=10081&ptid=10082&class=product",
            "insert into production(tid,title,table_name) values ({0},'F10''黑{0}','10082');", "alt='F10&#39;黑\\d+' /><br />F10&#39;黑\\d+</a>"));
        await site.InSkin("jbf", () => Paged("web_listmachine.aspx", "", "?typeid=10081&nodeid=10083&classid=1&channel=2",
            "insert into B_machine(nodeid,title) values (10083,'F10蓝{0}');", ">F10蓝\\d+</span></a>"));
    }

    [Fact]
    public async Task Lists_without_their_ids_fail_or_render_an_empty_heading()
    {
        // The default info list without id answers 500, with NullReferenceException in the body.
        // The black list with a non-numeric id renders an empty h1.
        var response = await site.Client().GetAsync("web_listinfo.aspx?kw=&classid=news");
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("NullReferenceException", await response.Content.ReadAsStringAsync());
        await site.InSkin("black", async () =>
            Assert.Contains("<h1></h1>", await Get("web_listinfo.aspx?id=abc&ptid=1&Keyword=&class=info")));
    }

    [Fact]
    public async Task Sitemap_lists_classes_and_products()
    {
        // Class links are expected as /machines/{classname}/{id}.html and product links as
        // /{classid}/{id}.html.
        site.Sql("insert into class(id,classname) values (18001,'扳手类'); insert into products(id,classid,title) values (18002,18001,'扳手');");
        var xml = await Get("sitemap.aspx");
        Assert.StartsWith("<urlset", xml);
        Assert.Contains("/machines/扳手类/18001.html</loc>", xml);
        Assert.Contains("/18001/18002.html</loc>", xml);
    }
}
