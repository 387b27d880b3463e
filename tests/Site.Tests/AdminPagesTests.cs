/*
 * Drives the content-editing admin pages over HTTP as a logged-in administrator. Each test inserts
 * its own rows through site.Sql, fetches a page, posts the form back with chosen fields through
 * Send, and then checks the answer text, the database rows and the files on disk. Ids in the 60000
 * range keep the rows apart from other tests that share the site collection. Settings and files
 * that a test changes are restored in finally blocks, and rows that would upset another test are
 * deleted afterwards.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests;

/// <summary>Administration pages that edit content; ids and values 60000-69999.</summary>
[Collection("site")]
public class AdminPagesTests(SiteFixture site)
{
    /// <summary>
    /// Image bytes that the upload check accepts. They also fill the ad files that deletion must
    /// remove, while plain ASCII text serves as the refused upload.
    /// </summary>
    private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

    /// <summary>Posts the form of <paramref name="page"/> as a browser does: every text and hidden
    /// input and textarea with its value, then <paramref name="fields"/>; with a file, as multipart.</summary>
    private static async Task<string> Send(HttpClient client, string path, string page, Dictionary<string, string> fields, (string name, string file, byte[] data)? upload = null)
    {
        var form = new Dictionary<string, string>();
        // Only inputs of type hidden or text are copied, which includes the hidden view-state
        // fields a postback needs. Buttons, checkboxes and list choices are not copied, so each
        // caller names the button it presses and any checkbox or selection in fields.
        foreach (Match m in Regex.Matches(page, "<input ([^>]*)>"))
        {
            var a = m.Groups[1].Value;
            var name = Regex.Match(a, "name=\"([^\"]+)\"");
            if (name.Success && Regex.IsMatch(a, "type=\"(hidden|text)\""))
                form[name.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(a, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        // The optional \n drops one newline right after the opening tag, as browsers do, and
        // Singleline lets the content span lines. For example, <textarea
        // name="jscode">\nx</textarea> posts jscode=x.
        foreach (Match m in Regex.Matches(page, "<textarea name=\"([^\"]+)\"[^>]*>\n?(.*?)</textarea>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        // Caller fields are applied last, so they replace scraped values of the same name.
        foreach (var f in fields) form[f.Key] = f.Value;
        HttpContent content = new FormUrlEncodedContent(form);
        // With a file, the same name and value pairs go as multipart parts, and the file part is
        // always typed image/gif whatever its bytes are. A refused upload therefore depends on the
        // server checking the content, not the header.
        if (upload is { } u)
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in form) multi.Add(new StringContent(f.Value), f.Key);
            var file = new ByteArrayContent(u.data);
            file.Headers.ContentType = new MediaTypeHeaderValue("image/gif");
            multi.Add(file, u.name, u.file);
            content = multi;
        }
        // The body is returned whatever the status code, so tests assert on the text, such as an
        // alert script.
        return await (await client.PostAsync(path, content)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task Addclass_lists_classes_and_adds_a_product_class()
    {
        // Type 1 with id 60001 must appear as the option value 1|60001, labelled [图文] in front of
        // the name.
        site.Sql("insert into class(id,classname,name,type,px) values (60001,'c','螺丝60001',1,1);");
        var admin = await site.Admin();
        var page = await admin.GetStringAsync("admin/addclass.aspx");
        Assert.Contains("<option value=\"1|60001\">[图文]螺丝60001</option>", page);
        var answer = await Send(admin, "admin/addclass.aspx", page, new()
        {
            ["classid"] = "1|60001", ["classfather"] = "2", ["classname"] = "新类60002",
            ["classkeywords"] = "kw60002", ["classdescription"] = "说明60002", ["Submit1"] = "添加",
        });
        Assert.Contains("alert('添加成功')", answer);
        // site.Sql joins the columns of a row with |. Here classfather 2 is expected to end up in
        // classpid, with the keywords and the description in classword and classinfo.
        Assert.Equal("kw60002|说明60002|2", site.Sql("select classword,classinfo,classpid from Product_class where classname='新类60002';"));
    }

    [Fact]
    public async Task Adminclass_pages_the_groups_and_saves_every_row()
    {
        // orders is id minus 70000, from -9990 to -9982, so these nine groups sort ahead of other
        // rows: 60011 gets -9989, as checked below, and 60018, the last one, falls on page 2.
        for (var id = 60010; id <= 60018; id++)
            site.Sql($"insert into crm_adminclass values ({id},'组{id}',{id % 2},'说明{id}','权{id}',{id - 70000});");
        var admin = await site.Admin();
        var page = await admin.GetStringAsync("admin/adminclass.aspx");
        Assert.Contains("value=\"组60017\"", page);
        Assert.DoesNotContain("组60018", page);
        Assert.Contains("<a href=adminclass.aspx?page=2>2</a>", page);
        Assert.Contains("value=\"组60018\"", await admin.GetStringAsync("admin/adminclass.aspx?page=2"));

        // The repeater row prefix, such as Repeater1$ctl01, is found through the hidden
        // AdminClassId input whose value is 60011, and the row's other field names are built from
        // it.
        var item = Regex.Match(page, "name=\"(Repeater1\\$ctl\\d+)\\$AdminClassId\"[^>]*value=\"60011\"").Groups[1].Value;
        await Send(admin, "admin/adminclass.aspx", page, new()
        {
            [item + "$ClassName"] = "改名60011", [item + "$flag"] = "0", [item + "$Power"] = "新权60011", ["Submit1"] = "更新",
        });
        // Description and orders were not in fields, so they come from the page's own values. This
        // shows the save writes the posted values for every row, and that 60012, posted unchanged,
        // stays unchanged.
        Assert.Equal("改名60011|0|说明60011|新权60011|-9989", site.Sql("select ClassName,flag,Description,Power,orders from crm_adminclass where AdminClassId=60011;"));
        Assert.Equal("组60012|-9988", site.Sql("select ClassName,orders from crm_adminclass where AdminClassId=60012;"));
    }

    [Fact]
    public async Task Adminclass_deletes_a_group_only_while_no_staff_uses_it()
    {
        // first in the list; removed after, so that the paging test finds only its own rows
        site.Sql("insert into crm_adminclass values (60020,'用60020',0,'','',-20000),(60021,'空60021',0,'','',-19999); insert into crm_admin values (60022,60020);");
        try
        {
            var admin = await site.Admin();
            // kept is the expected row count after the delete. The page is fetched again on each
            // pass because the first delete changes the rows and their prefixes.
            foreach (var (id, kept) in new[] { ("60020", "1"), ("60021", "0") })
            {
                var page = await admin.GetStringAsync("admin/adminclass.aspx");
                var item = Regex.Match(page, "name=\"(Repeater1\\$ctl\\d+)\\$AdminClassId\"[^>]*value=\"" + id + "\"").Groups[1].Value;
                var answer = await Send(admin, "admin/adminclass.aspx", page, new() { [item + "$del"] = "删除" });
                // The refusal alert must appear for the group in use and only for it.
                Assert.Equal(kept == "1", answer.Contains("alert('分类下存在员工,不允许删除')"));
                Assert.Equal(kept, site.Sql($"select count(*) from crm_adminclass where AdminClassId={id};"));
            }
        }
        finally { site.Sql("delete from crm_adminclass where AdminClassId in (60020,60021); delete from crm_admin where admin_id=60022;"); }
    }

    [Fact]
    public async Task Admininfo_lists_ads_by_type_and_finds_by_keyword()
    {
        // Ad 60102 carries a 2001 date so that its row shows the red 过期 mark. Ads 60091 to 60099
        // and 60101 make ten type-1 titles containing 甲广告, while 60090 is type 1 but named 丁广告, so
        // it is paged but never matches the keyword.
        site.Sql("insert into c_ad values (60101,'1','甲广告60101','<b>甲内容</b>','2099-01-01 00:00:00','admin'),"
               + "(60102,'2','乙广告60102','乙内容','2001-01-01 00:00:00','admin'),(60103,'3','丙广告60103','丙内容','2099-01-01 00:00:00','admin'),"
               + "(60090,'1','丁广告60090','','2099-01-01 00:00:00','admin');"
               + string.Concat(Enumerable.Range(60091, 9).Select(i => $"insert into c_ad values ({i},'1','甲广告{i}','','2099-01-01 00:00:00','admin');")));
        var admin = await site.Admin();
        var one = await admin.GetStringAsync("admin/admininfo.aspx?n=1");
        Assert.Contains("甲广告60101", one);
        Assert.Contains("甲内容</span>", one);
        Assert.DoesNotContain("乙广告60102", one);
        var two = await admin.GetStringAsync("admin/admininfo.aspx?n=2");
        Assert.Matches("乙广告60102</td>\\s*<td><span[^>]*>乙内容</span></td>\\s*<td><span[^>]*>[^<]*2001</span></td>\\s*<td><span[^>]*><font COLOR=red>过期", two);
        Assert.Contains("丙广告60103", await admin.GetStringAsync("admin/admininfo.aspx?n=3"));
        // Without n the page answers with a script that goes to right.aspx.
        Assert.Contains("window.location.href = 'right.aspx'", await admin.GetStringAsync("admin/admininfo.aspx"));

        var answer = await Send(admin, "admin/admininfo.aspx?n=1", one, new() { ["keywords"] = "甲广告", ["Button1"] = "搜索" });
        // The search post answers with a redirect to an address that carries the keyword,
        // percent-encoded as lowercase UTF-8 hex, and keeps n=1.
        Assert.Contains("admininfo.aspx?keywords=%e7%94%b2%e5%b9%bf%e5%91%8a&n=1", answer);
        var found = await admin.GetStringAsync("admin/admininfo.aspx?keywords=%e7%94%b2%e5%b9%bf%e5%91%8a&n=1");
        Assert.Contains("甲广告60101", found);
        Assert.Contains("共10条", found);
        // PageLink takes the page-2 link from the result. The total of 10 and the missing 60090
        // show that both the keyword and the type filter survive paging.
        var second = await admin.GetStringAsync("admin/" + SiteFixture.PageLink(found, 2));
        Assert.Contains("共10条", second);
        Assert.Contains("甲广告60091", second);
        Assert.DoesNotContain("丁广告60090", second);
    }

    [Fact]
    public async Task Admininfo_deletes_the_checked_ads_of_the_user_with_their_files()
    {
        // One ad and image row belong to admin and the other to other60112, each with its own file
        // under images.
        site.Sql("insert into c_ad values (60111,'1','删60111','','2099-01-01 00:00:00','admin'),(60112,'1','他人60112','','2099-01-01 00:00:00','other60112');"
               + "insert into c_ad_img values (60113,60111,'/images/ad60111.gif','admin'),(60114,60112,'/images/ad60112.gif','other60112');");
        var file = Path.Combine(site.Web, "images", "ad60111.gif");
        var others = Path.Combine(site.Web, "images", "ad60112.gif");
        File.WriteAllBytes(file, Gif);
        File.WriteAllBytes(others, Gif);
        var admin = await site.Admin();
        var page = await admin.GetStringAsync("admin/admininfo.aspx?n=1");
        var fields = new Dictionary<string, string> { ["Submit2"] = "删除选中" };
        foreach (var id in new[] { "60111", "60112" })
            fields[Regex.Match(page, "name=\"(Repeater1\\$ctl\\d+)\\$hiddenField1\"[^>]*value=\"" + id + "\"").Groups[1].Value + "$Checkbox1"] = "on";
        await Send(admin, "admin/admininfo.aspx?n=1", page, fields);
        Assert.Equal("60112", site.Sql("select c_ad_id from c_ad where c_ad_id in (60111,60112);"));
        Assert.Equal("0", site.Sql("select count(*) from c_ad_img where id=60113;"));
        Assert.False(File.Exists(file));
        Assert.True(File.Exists(others));
    }

    [Fact]
    public async Task Addother_saves_a_page_and_editother_opened_by_its_address_loads_and_saves_it()
    {
        var admin = await site.Admin();
        var page = await admin.GetStringAsync("admin/addother.aspx");
        await Send(admin, "admin/addother.aspx", page, new()
        {
            ["othertitle"] = "关于60201", ["othertext"] = "<p>文<img src=\"/images/a60201.gif\" /></p>", ["Button1"] = "添加",
        });
        var id = site.Sql("select id from Product_other where othertitle='关于60201';");
        // The img src inside the posted text is recorded in picinfo under the new page id, with
        // classid 10 and the manager name.
        Assert.Equal("/images/a60201.gif|10|admin", site.Sql($"select picadr,classid,manager from picinfo where picid={id};"));

        // This page is inserted directly, so editother has to load it through ?otherid and record
        // the new image under picid 60210.
        site.Sql("insert into Product_other values (60210,'旧60210','旧内容60210','admin');");
        var edit = await admin.GetStringAsync("admin/editother.aspx?otherid=60210");
        Assert.Contains("value=\"旧60210\"", edit);
        Assert.Contains("旧内容60210</textarea>", edit);
        var back = await Send(admin, "admin/editother.aspx?otherid=60210", edit, new()
        {
            ["othertitle"] = "新60210", ["othertext"] = "新<img src=\"/images/e60210.gif\">", ["Button1"] = "修改",
        });
        Assert.Contains("value=\"新60210\"", back);
        Assert.Equal("新60210", site.Sql("select othertitle from Product_other where id=60210;"));
        Assert.Equal("/images/e60210.gif", site.Sql("select picadr from picinfo where picid=60210;"));
    }

    [Fact]
    public async Task Addpic_uploads_refuses_saves_the_template_and_deletes()
    {
        var admin = await site.Admin();
        var images = Path.Combine(site.Web, "images");
        var page = await admin.GetStringAsync("admin/addpic.aspx");
        // A valid upload keeps its file name and its exact bytes under images.
        await Send(admin, "admin/addpic.aspx", page, new() { ["Submit1"] = "上传" }, ("File1", "up60301.gif", Gif));
        Assert.Equal(Gif, File.ReadAllBytes(Path.Combine(images, "up60301.gif")));
        // The same upload path with non-image bytes is refused and leaves no file behind, and a
        // name without a dot is refused by the file-type alert.
        var refused = await Send(admin, "admin/addpic.aspx", page, new() { ["Submit1"] = "上传" }, ("File1", "bad60302.gif", Encoding.ASCII.GetBytes("no image")));
        Assert.Contains("alert('上传文件不是正确的图片格式')", refused);
        Assert.False(File.Exists(Path.Combine(images, "bad60302.gif")));
        Assert.Contains("alert('只允许图片文件上传", await Send(admin, "admin/addpic.aspx", page, new() { ["Submit1"] = "上传" }, ("File1", "nodot60304", Gif)));

        var template = Path.Combine(site.Web, "templates", "index.html");
        var original = File.ReadAllText(template);
        try
        {
            // The page is fetched again so that the list box offers the uploaded file and the form
            // carries its current state.
            page = await admin.GetStringAsync("admin/addpic.aspx");
            Assert.Contains("<option value=\"up60301.gif\">up60301.gif</option>", page);
            await Send(admin, "admin/addpic.aspx", page, new() { ["jscode"] = "<p>模板60303</p>\n", ["Submit2"] = "保存模板" });
            // The posted \n comes back as \r\n, so the save writes lines with CRLF endings. The
            // template is put back in finally either way.
            Assert.Equal("<p>模板60303</p>\r\n", File.ReadAllText(template));
            // The saved template then reloads into the page HTML-encoded.
            Assert.Contains("&lt;p&gt;模板60303&lt;/p&gt;", await admin.GetStringAsync("admin/addpic.aspx"));
        }
        finally { File.WriteAllText(template, original); }

        // This reuses the page fetched inside the try block, whose list box contains up60301.gif.
        await Send(admin, "admin/addpic.aspx", page, new() { ["ListBox1"] = "up60301.gif", ["Submit3"] = "删除图片" });
        Assert.False(File.Exists(Path.Combine(images, "up60301.gif")));
    }

    [Fact]
    public async Task Admin_pages_send_a_user_without_the_permission_away()
    {
        // This user holds only the editpass code. Each page must answer with a script that sends
        // it to login.aspx or right.aspx, as paired below.
        site.Sql($"insert into [admin](adminid,Adminuser,adminpass,admincode) values (60400,'user60400','{SiteFixture.Md5("pw60400")}','editpass');");
        var user = await site.Admin("user60400", "pw60400");
        foreach (var (path, to) in new[] { ("addclass.aspx", "login.aspx"), ("adminclass.aspx", "right.aspx"), ("admininfo.aspx?n=1", "right.aspx"),
                     ("addother.aspx", "login.aspx"), ("editother.aspx?otherid=1", "login.aspx"), ("addpic.aspx", "login.aspx") })
            Assert.Contains("window.location.href = '" + to + "'", await user.GetStringAsync("admin/" + path));
        // The list is fetched as the full administrator, but the delete postback is sent by the
        // limited user. The row must remain, so the delete handler checks permission too.
        var list = await (await site.Admin()).GetStringAsync("admin/adminonline.aspx");
        var row = Regex.Match(list, @"name=""(Repeater1\$ctl\d+)\$yzcode""[^>]*value=""60400""").Groups[1].Value;
        await SiteFixture.PostBack(user, "admin/adminonline.aspx", list, new() { ["__EVENTTARGET"] = row + "$del" });
        Assert.Equal("1", site.Sql("select count(*) from [admin] where adminid=60400;"));
    }

    [Fact]
    public async Task Pages_with_hidden_strings_compile_and_fail_at_the_lookup()
    {
        var admin = await site.Admin();
        // These pages read their text from CTXHp863dhDz0.Res, whose indexer always throws, so the
        // error page must name KeyNotFoundException.
        foreach (var path in new[] { "addadmin.aspx", "adminbbs.aspx", "editinfo.aspx?type=1" })
        {
            var answer = await admin.GetAsync("admin/" + path);
            Assert.Contains("KeyNotFoundException", await answer.Content.ReadAsStringAsync());
        }
    }
}
