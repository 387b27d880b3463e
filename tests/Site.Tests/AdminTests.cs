/*
 * Checks the admin shell over HTTP: login with the captcha and the password, the menu and logout,
 * the dashboard counts, the password change, the admin list, backup and download, and the saved
 * site settings. Each test sets up rows through site.Sql, signs in through site.Admin or
 * SiteFixture.Login, drives pages with GET and postbacks, and reads the database to confirm the
 * effect. The settings test puts the title and the skin back in finally so that other tests see
 * the site unchanged.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests;

[Collection("site")]
public class AdminTests(SiteFixture site)
{
    /// <summary>
    /// Finds the input whose name matches exactly; Escape keeps the $ in repeater names literal. It
    /// returns the HTML-decoded value, or an empty string when there is no such input.
    /// </summary>
    static string Val(string page, string name) => WebUtility.HtmlDecode(Regex.Match(
        Regex.Match(page, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value);

    [Fact]
    public async Task Login_checks_captcha_and_password_and_records_the_time()
    {
        site.Sql($"insert into [admin](adminid,Adminuser,adminpass,admincode) values (50010,'u50010','{SiteFixture.Md5("pw50010")}','editpass');");
        var form = await site.Client().GetAsync("admin/login.aspx");
        // The captcha must not travel as a yan cookie; login.aspx checks it only against the
        // session.
        Assert.DoesNotContain(form.Headers.TryGetValues("Set-Cookie", out var set) ? set : [], c => c.StartsWith("yan="));
        // Neither a wrong password nor, with the trailing 1, a wrong captcha may stamp
        // admindatetime, as the next line checks.
        Assert.Contains("用户名或密码错误", await SiteFixture.Login(site.Client(), "u50010", "wrong"));
        Assert.Contains("验证码错误", await SiteFixture.Login(site.Client(), "u50010", "pw50010", 1));
        Assert.Equal("", site.Sql("select ifnull(admindatetime,'') from [admin] where adminid=50010"));
        // A full login reaches the frame page and only then records the login time.
        Assert.Contains("<frame name=\"main\" src=\"right.aspx\"", await SiteFixture.Login(site.Client(), "u50010", "pw50010"));
        Assert.NotEqual("", site.Sql("select ifnull(admindatetime,'') from [admin] where adminid=50010"));
    }

    [Fact]
    public async Task Menu_links_every_admin_page_and_logout_ends_the_login()
    {
        var client = await site.Admin();
        var left = await client.GetStringAsync("admin/left.aspx");
        foreach (var p in new[] { "right", "editpass", "adminonline", "backup", "editconfig", "addclass", "adminclass",
                     "admininfo.aspx?n=1", "admininfo.aspx?n=2", "admininfo.aspx?n=3", "addother", "addpic", "addadmin", "adminbbs" })
            Assert.Contains("href=\"" + (p.Contains('?') ? p : p + ".aspx") + "\" target=\"main\"", left);
        Assert.DoesNotContain("login.aspx", await client.GetStringAsync("admin/right.aspx"));
        var top = await client.GetStringAsync("admin/top.aspx");
        // LinkButton1 on top.aspx ends the login. After that, right and top both begin with
        // Welcome.loginagain.
        Assert.Contains("top.location=\"login.aspx\"", await SiteFixture.PostBack(client, "admin/top.aspx", top, new() { ["__EVENTTARGET"] = "LinkButton1" }));
        Assert.StartsWith("<script>top.location.href='login.aspx'</script>", await client.GetStringAsync("admin/right.aspx"));
        Assert.StartsWith("<script>top.location.href='login.aspx'</script>", await client.GetStringAsync("admin/top.aspx"));
        var named = site.Client();
        // An admin cookie with no logged-in session is refused, because the session must hold the
        // same user.
        named.DefaultRequestHeaders.Add("Cookie", "admin=admin");
        foreach (var p in new[] { "right", "editconfig" })
            Assert.StartsWith("<script>top.location.href='login.aspx'</script>", await named.GetStringAsync($"admin/{p}.aspx"));
    }

    [Fact]
    public async Task Dashboard_counts_all_and_todays_rows()
    {
        // Each table gets one row dated now and one dated days earlier, so the total count and
        // today's count must differ.
        site.Sql("""
            insert into info(infoid,infodate) values (50030,datetime('now','localtime')),(50031,datetime('now','localtime','-3 days'));
            insert into product(productid,date) values (50030,datetime('now','localtime')),(50031,datetime('now','localtime','-1 days'));
            insert into machine(machineid,recommenddate) values (50030,datetime('now','localtime')),(50031,datetime('now','localtime','-40 days'));
            """);
        var page = await (await site.Admin()).GetStringAsync("admin/right.aspx");
        foreach (var (label, table, date) in new[] { ("info", "info", "infodate"), ("product", "product", "date"), ("machine", "machine", "recommenddate") })
        {
            var all = site.Sql($"select count(*) from [{table}]");
            // Today's rows are counted as those whose date is on or after the local current date,
            // and the page must show the same figure.
            var today = site.Sql($"select count(*) from [{table}] where date({date}) >= date('now','localtime')");
            Assert.NotEqual(all, today);
            Assert.Contains($"<span id=\"{label}count\"><font color='#0066FF'>{all}</font>", page);
            Assert.Contains($"<span id=\"today{label}\"><font color='#0066FF'>{today}</font>", page);
        }
        Assert.Contains("系统检测到没有授权此网站", page);
    }

    [Fact]
    public async Task Password_change_lets_the_new_password_log_in()
    {
        site.Sql($"insert into [admin](adminid,Adminuser,adminpass,admincode) values (50040,'u50040','{SiteFixture.Md5("old50040")}','editpass');");
        var client = await site.Admin("u50040", "old50040");
        var page = await client.GetStringAsync("admin/editpass.aspx");
        // The new password must be stored as its MD5 hash, the same form the login query compares.
        Assert.Contains("修改密码成功", await SiteFixture.PostBack(client, "admin/editpass.aspx", page, new() { ["adminpass"] = "new50040", ["Button1"] = "修改" }));
        Assert.Equal(SiteFixture.Md5("new50040"), site.Sql("select adminpass from [admin] where adminid=50040"));
        Assert.Contains("<frame name=\"main\"", await SiteFixture.Login(site.Client(), "u50040", "new50040"));
    }

    [Fact]
    public async Task Admin_list_shows_login_time_edits_titles_and_deletes()
    {
        // 50051 has a login time to display and 50052 has none.
        site.Sql("insert into [admin](adminid,Adminuser,title,admindatetime) values (50051,'u50051','t50051','2020-05-06 07:08:09'),(50052,'u50052','t50052',null);");
        var client = await site.Admin();
        var page = await client.GetStringAsync("admin/adminonline.aspx");
        var row = Regex.Match(page, @"name=""(Repeater1\$ctl\d+)\$yzcode""[^>]*value=""50051""").Groups[1].Value;
        // The label id is the row prefix with $ changed to _, followed by _dates_ and a number.
        Assert.Matches(Regex.Escape(row.Replace('$', '_')) + @"_dates_\d+"">最后登陆时间：[^<]*07:08:09<", page);
        var fields = new Dictionary<string, string> { ["Button1"] = "修改" };
        // Every title box is posted with its current value and only 50051's is changed, so 50052
        // must keep t50052.
        foreach (Match m in Regex.Matches(page, @"name=""(Repeater1\$ctl\d+\$title)"""))
            fields[m.Groups[1].Value] = Val(page, m.Groups[1].Value);
        fields[row + "$title"] = "新50051";
        await SiteFixture.PostBack(client, "admin/adminonline.aspx", page, fields);
        Assert.Equal("新50051|t50052", site.Sql("select group_concat(title,'|') from (select title from [admin] where adminid in (50051,50052) order by adminid)"));

        page = await client.GetStringAsync("admin/adminonline.aspx");
        // The page is fetched again after the save so that the row prefix for 50052 is current.
        var del = Regex.Match(page, @"name=""(Repeater1\$ctl\d+)\$yzcode""[^>]*value=""50052""").Groups[1].Value + "$del";
        await SiteFixture.PostBack(client, "admin/adminonline.aspx", page, new() { ["__EVENTTARGET"] = del });
        Assert.Equal("50051", site.Sql("select group_concat(adminid) from [admin] where adminid in (50051,50052)"));
    }

    [Fact]
    public async Task Backup_copies_the_database_beside_it_and_sends_the_file()
    {
        site.Sql("insert into SKPz_Sort(src,title) values (50090,'备份50090');");
        var client = await site.Admin();
        var page = await client.GetStringAsync("admin/backup.aspx");
        Assert.Contains("备份成功", await SiteFixture.PostBack(client, "admin/backup.aspx", page, new() { ["Submit2"] = "开始备份" }));
        string[] copies = [];
        // The copy appears some time after the answer, so this polls up to 50 times at 100 ms for
        // a #dorvitra-*.mdb file beside the database, then waits 500 ms before reading it.
        for (var i = 0; i < 50 && copies.Length == 0; i++, await Task.Delay(100))
            copies = Directory.GetFiles(Path.GetDirectoryName(site.Db)!, "#dorvitra-*.mdb");
        await Task.Delay(500);
        // The second argument makes site.Sql read the copy, which must hold the row inserted
        // before the backup.
        Assert.Equal("备份50090", site.Sql("select title from SKPz_Sort where src=50090;", Assert.Single(copies)));
        var download = await SiteFixture.Post(client, "admin/backup.aspx", page, new() { ["Submit3"] = "下载数据库" });
        // The download must be byte-for-byte the live database file.
        Assert.Equal(File.ReadAllBytes(site.Db), await download.Content.ReadAsByteArrayAsync());
    }

    [Fact]
    public async Task Saved_title_and_skin_change_the_public_home_page()
    {
        site.Sql("insert into Link(Link_Id,Link_Name,Link_Url) values (50060,'链接50060','site.example');");
        var client = await site.Admin();
        var page = await client.GetStringAsync("admin/editconfig.aspx");
        foreach (var s in new[] { "default", "black", "jbf" }) Assert.Contains($"value=\"{s}\">{s}</option>", page);
        var title = Val(page, "defaulttitle");
        // The current title and skin are kept so that finally can restore them.
        var skin = Regex.Match(page, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
        var fields = new Dictionary<string, string> { ["Button1"] = "保存", ["defaulttitle"] = "标题50060", ["skin"] = "black" };
        // The other settings are posted with their current values, so only the title and the skin
        // change.
        foreach (var n in new[] { "website", "defaultkeywords", "defaultdescription", "conn", "email" }) fields[n] = Val(page, n);
        try
        {
            await SiteFixture.PostBack(client, "admin/editconfig.aspx", page, fields);
            await site.Settled();
            var home = await site.Client().GetStringAsync("default.aspx");
            Assert.Contains("<title>标题50060</title>", home);
            Assert.Contains("链接50060", home);
        }
        finally
        {
            await site.Setting("defaulttitle", title);
            await site.Setting("skin", skin);
        }
    }
}
