/*
 * Exercises the detail pages, the search, the contact form, the captcha, the picture scalers, the
 * shared header and footer, and skin switching, all against the running copy of the site that
 * SiteFixture starts. Each test seeds rows through site.Sql with ids in its own range (41xxx,
 * 42xxx and so on), so rows other tests leave in the one shared database never match its
 * assertions. It then fetches pages with a fresh cookie-holding client, asserts on the HTML text,
 * and reads counters back from the database. The two helpers at the end build a BMP input and read
 * a JPEG's size, so the scaling tests can check dimensions without an imaging library.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests;

/// <summary>
/// Shares one SiteFixture, meaning one running site and one database, with every other class in the
/// "site" collection. xUnit also runs the tests of a collection one after another.
/// </summary>
[Collection("site")]
public class DetailTests(SiteFixture site)
{
    [Fact]
    public async Task Product_detail_counts_the_view_and_links_the_related_product_by_src()
    {
        // The page is addressed by src, not id: id=41012 in the URL matches row 41002. The
        // explanation is stored entity-encoded and must come out as real tags. The related link is
        // expected to use row 41001's src, 41011.
        site.Sql("insert into SKPz_Product(id,src,ssort,Name,productcode,price,explain,Integral) values " +
                 "(41001,41011,'g41','钳子甲','C-1','10元','甲',0),(41002,41012,'g41','钳子乙','C-2','11元','&lt;b&gt;乙说明&lt;/b&gt;',5);");
        var page = await site.Client().GetStringAsync("web_product.aspx?id=41012");
        Assert.Contains("钳子乙--C-2--11元", page);
        Assert.Contains("<b>乙说明</b>", page);
        Assert.Contains("/web_product.aspx?id=41011&", page);
        // One view raises Integral by one, from 5 to 6.
        Assert.Equal("6", site.Sql("select Integral from SKPz_Product where id=41002"));
    }

    [Fact]
    public async Task Search_pages_approved_messages_and_counts_the_keyword()
    {
        // These 13 rows leave m_ifcheck unset and are all expected in the count, while the row
        // below, with m_ifcheck 0, must not appear.
        for (var i = 1; i <= 13; i++)
            site.Sql($"insert into sl_message(id,m_title,m_content,m_url) values ({42000 + i},'锤四二{i}号','c','m/{i}.html');");
        site.Sql("insert into sl_message(id,m_title,m_content,m_url,m_ifcheck) values (42020,'锤四二未审','c','x',0);");
        var client = site.Client();
        var first = await client.GetStringAsync("web_search.aspx?keyword=锤四二");
        Assert.Contains("共13条", first);
        // Each listed message renders one Repeater1_ctl id, so this counts the rows on page one:
        // 12 of the 13.
        Assert.Equal(12, Regex.Matches(first, "id=\"Repeater1_ctl").Count);
        Assert.DoesNotContain("锤四二未审", first);
        // Page two holds the 13th row, and it is the one with m/1.html, so the rows run from id
        // 42013 down. Row 42002 has already appeared on page one.
        var second = await client.GetStringAsync(SiteFixture.PageLink(first, 2));
        Assert.Contains("共13条", second);
        Assert.Contains("m/1.html", second);
        Assert.DoesNotContain("锤四二2号", second);
        // Both requests for the keyword, the search and its page-two link, add one to s_paixu, so
        // the count is 2.
        Assert.Equal("2", site.Sql("select s_paixu from sl_searchkey where s_keyword='锤四二'"));
    }

    [Fact]
    public async Task Article_detail_counts_the_view_and_lists_related_articles()
    {
        // All three articles share class 43100. Row 43003 has theme 1 and is expected to be left
        // out of the related list. Row 43002 starts at 3 hits and should be at 4 after one view.
        site.Sql("insert into article(id,ClassID,ClassName,Title,contents,theme,hits) values " +
                 "(43001,43100,'行业四三','文一','x',0,0),(43002,43100,'行业四三','文二','正文二',0,3),(43003,43100,'行业四三','文三','x',1,0);");
        var page = await site.Client().GetStringAsync("web-info.aspx?id=43002");
        Assert.Contains("<h1>文二</h1>", page);
        Assert.Contains("正文二", page);
        Assert.Contains("相关行业四三", page);
        Assert.Contains("web-info.aspx?id=43001", page);
        Assert.DoesNotContain("web-info.aspx?id=43003", page);
        Assert.Equal("4", site.Sql("select hits from article where id=43002"));
    }

    [Fact]
    public async Task Contact_form_refuses_a_wrong_captcha_and_saves_and_mails_with_the_right_one()
    {
        // The info value "电话一|电话二" is expected to be split on "|" and rendered with <br> between
        // the parts.
        site.Sql("insert into onlineset(id,serviceName,titlenub,info,email) values " +
                 "(44001,'客服四四','四四','电话一|电话二','svc44001@site.example'),(44002,'客服四五','四五','','x@site.example');");
        var client = site.Client();
        // xxx picks the service, which shows as the selected option of the service list.
        var page = await client.GetStringAsync("web-bbs.aspx?xxx=44001");
        Assert.Contains("<option selected=\"selected\" value=\"44001\">客服四四</option>", page);
        Assert.Contains("电话一<br>电话二", page);
        // Fetches the captcha image in this client's session before any post, so the form has an
        // answer to compare against.
        await client.GetByteArrayAsync("them_pic.aspx");
        // The hidden field of another service's page must not redirect the mail.
        var email = Regex.Match(await client.GetStringAsync("web-bbs.aspx?xxx=44002"), "name=\"email\" value=\"([^\"]*)\"").Groups[1].Value;
        // Posts page 44001's form, but with the email field copied from page 44002.
        Task<string> Post(int answer) => SiteFixture.PostBack(client, "web-bbs.aspx?xxx=44001", page, new()
        {
            ["email"] = email, ["onlinetitle"] = "44001", ["bbstype"] = "建议", ["bbstitle"] = "题四四",
            ["bbsuser"] = "张四", ["bbstel"] = "1", ["bbsemail"] = "a@b.example", ["bbstext"] = "文", ["yan"] = answer.ToString(), ["Button1"] = "提交",
        });
        // 0 is below any sum the captcha can hold, so this post is always refused and no guestbook
        // row is written.
        Assert.Contains("验证码错", await Post(0));
        Assert.Equal("0", site.Sql("select count(*) from guestbook where title='题四四'"));
        // The answer is only in the image: try the sums it can hold (2 to 98) until one is taken.
        var answer = 2;
        while (!(await Post(answer)).Contains("我们会尽快来电")) Assert.True(++answer <= 98);
        // sqlite3 separates the two columns with "|". onlinetitle is stored as the service name,
        // not the posted id 44001.
        Assert.Equal("张四|客服四四", site.Sql("select username,onlinetitle from guestbook where title='题四四'"));
        // The mail pickup folder must hold a message addressed to service 44001's own address, and
        // none to the address taken from the other page.
        Assert.Contains(Directory.GetFiles(site.Mail, "*.eml"), f => File.ReadAllText(f).Contains("<svc44001@site.example>"));
        Assert.DoesNotContain(Directory.GetFiles(site.Mail, "*.eml"), f => File.ReadAllText(f).Contains("<x@site.example>"));
    }

    [Fact]
    public async Task Captcha_is_a_gif()
    {
        var response = await site.Client().GetAsync("them_pic.aspx");
        Assert.Equal("image/gif", response.Content.Headers.ContentType?.MediaType);
        // "GIF8" is the common start of both the GIF87a and GIF89a signatures.
        Assert.StartsWith("GIF8", System.Text.Encoding.ASCII.GetString(await response.Content.ReadAsByteArrayAsync(), 0, 4));
    }

    [Fact]
    public async Task Other_page_shows_the_news_item()
    {
        // The content is stored entity-encoded and is expected as real markup on the page.
        site.Sql("insert into news(id,title,content) values (46001,'关于四六','&lt;p&gt;四六内容&lt;/p&gt;');");
        var page = await site.Client().GetStringAsync("other.aspx?id=46001");
        Assert.Contains("<h1>关于四六</h1>", page);
        Assert.Contains("<p>四六内容</p>", page);
        // Link keywords at the start and after a short tag; an absolute image address stays as it is.
        site.Sql("insert into Dortatec_neoption(id,Dortatec_neword,Dortatec_neurl) values (46101,'/k46.html','甲四六'),(46102,'/k46.html','乙六');" +
                 "insert into news(id,title,content) values (46002,'四六二','甲四六&lt;img src=“http://img.example/p46.gif“&gt;&lt;b&gt;乙六');");
        // The keyword rows keep the link address in Dortatec_neword and the word in
        // Dortatec_neurl. The curly quotes around the image address are expected to come out as
        // plain double quotes.
        page = await site.Client().GetStringAsync("other.aspx?id=46002");
        Assert.Contains(">甲四六</a><img src=\"http://img.example/p46.gif\"", page);
        Assert.Contains("<b><a href='/k46.html' title='乙六' target='_self'>乙六</a>", page);
    }

    [Fact]
    public async Task Machine_detail_counts_the_view_and_lists_the_same_class()
    {
        // Row 47001 starts at samount 2 and should be at 3 after the view. Row 47002 is its only
        // class mate.
        site.Sql("insert into products(id,classid,classname,title,model,keywords,content,samount) values " +
                 "(47001,47100,'机类四七','机甲','M7','键七','机甲内容',2),(47002,47100,'机类四七','机乙','M8','k','c',0);");
        var page = await site.Client().GetStringAsync("machine.aspx?id=47001");
        // The header line joins the class name, the model and the keywords.
        Assert.Contains("[机类四七]致力于为广大民众收集最优化的M7，键七", page);
        Assert.Contains("机甲内容", page);
        Assert.Contains("/machines/47002/47002.html\">机乙</a>", page);
        Assert.Equal("3", site.Sql("select samount from products where id=47001"));
    }

    [Fact]
    public async Task Vpic_scales_wide_images_keeps_small_ones_and_sends_a_request_without_image_home()
    {
        // In vpv, "$" stands where the path has a separator: images$w49001.bmp reads
        // images/w49001.bmp under the site root.
        Directory.CreateDirectory(Path.Combine(site.Web, "images"));
        File.WriteAllBytes(Path.Combine(site.Web, "images", "w49001.bmp"), Bmp(720, 10));
        File.WriteAllBytes(Path.Combine(site.Web, "images", "s49002.bmp"), Bmp(40, 30));
        var client = site.Client();
        // The 720×10 picture comes back exactly 120×90, the requested box, not at its own aspect
        // ratio. The 40×30 picture fits the box and keeps its size.
        Assert.Equal((120, 90), JpegSize(await client.GetByteArrayAsync("vpic.aspx?vpv=images$w49001.bmp&w=120&h=90")));
        Assert.Equal((40, 30), JpegSize(await client.GetByteArrayAsync("vpic.aspx?vpv=images$s49002.bmp&w=120&h=90")));
        // Without vpv the page answers with a script that sends the browser to /default.aspx.
        Assert.Contains("window.location.href = '/default.aspx'", await client.GetStringAsync("vpic.aspx"));
    }

    [Fact]
    public async Task Spic_scales_the_product_picture()
    {
        // picrul names a file under config/upload, and the page looks the row up by id, not src.
        // The 30×20 picture is scaled up to the requested 64×48.
        Directory.CreateDirectory(Path.Combine(site.Web, "config", "upload"));
        File.WriteAllBytes(Path.Combine(site.Web, "config", "upload", "p40201.bmp"), Bmp(30, 20));
        site.Sql("insert into SKPz_Product(id,src,Name,picrul) values (40201,40211,'图品','p40201.bmp');");
        Assert.Equal((64, 48), JpegSize(await site.Client().GetByteArrayAsync("web_spic.aspx?id=40201&width=64&height=48")));
    }

    [Fact]
    public async Task Header_lists_short_arclinks_and_footer_shows_the_unlicensed_notice()
    {
        // Only the short img value 'q48' is expected in the header list.
        site.Sql("insert into arclink(id,img) values (48001,'q48'),(48002,'long48002');");
        await Task.Delay(1100); // Skin.head caches arclink for a second
        // No news row has id 48999, yet the page still renders the header and footer.
        var page = await site.Client().GetStringAsync("other.aspx?id=48999");
        Assert.Contains("<li><a href=http://127.0.0.1/q48>q48</a></li>", page);
        Assert.DoesNotContain("long48002", page);
        Assert.Contains("系统出错，在图一除添加版权连接！", page);
        // No "##" text may be left anywhere in the rendered page.
        Assert.DoesNotContain("##", page);
    }

    [Fact]
    public async Task Detail_pages_use_the_views_of_another_skin()
    {
        // One row for each detail page, each carrying a text that page shows. The bbs page is
        // checked for titlenub, and the product page is found by src 48111.
        site.Sql("insert into SKPz_Product(id,src,Name) values (48101,48111,'黑品'); insert into article(id,ClassID,Title,contents) values (48102,48100,'黑文','x');" +
                 "insert into news(id,title) values (48103,'黑他'); insert into products(id,classid,title) values (48104,48100,'黑机');" +
                 "insert into onlineset(id,serviceName,titlenub) values (48105,'黑服','黑服号');");
        // Switches web.config to the black skin for the body. InSkin puts the default skin back
        // even if an assertion fails.
        await site.InSkin("black", async () =>
        {
            var client = site.Client();
            foreach (var (url, text) in new[] { ("web_product.aspx?id=48111", "黑品"), ("web-info.aspx?id=48102", "黑文"), ("other.aspx?id=48103", "黑他"),
                                                 ("machine.aspx?id=48104", "黑机"), ("web-bbs.aspx?xxx=48105", "黑服号") })
            {
                var page = await client.GetStringAsync(url);
                Assert.Contains("<div class=\"black\">", page);
                Assert.Contains(text, page);
                Assert.Contains("<div class=\"header black\">", page);
            }
            Assert.Contains("<div class=\"footer black\">", await client.GetStringAsync("web_search.aspx?keyword=黑"));
        });
    }

    // A 24-bit bottom-up BMP of one colour.
    private static byte[] Bmp(int width, int height)
    {
        // Each BMP row is padded to a multiple of 4 bytes. Width 30 gives 90 bytes, padded to 92.
        // Width 40 gives 120 bytes, already a multiple of 4.
        var row = (width * 3 + 3) / 4 * 4;
        // 54 bytes of headers: a 14-byte file header and a 40-byte info header.
        var b = new byte[54 + row * height];
        void Put(int at, int value) => BitConverter.GetBytes(value).CopyTo(b, at);
        b[0] = (byte)'B'; b[1] = (byte)'M';
        // The file size goes at offset 2, the pixel data offset at 10, the info header size at 14,
        // and the width and height at 18 and 22. A positive height makes the rows bottom-up.
        Put(2, b.Length); Put(10, 54); Put(14, 40); Put(18, width); Put(22, height);
        // Sets one plane and 24 bits per pixel, then the pixel data size at 34.
        b[26] = 1; b[28] = 24; Put(34, row * height);
        for (var i = 54; i < b.Length; i++) b[i] = 0x80;
        return b;
    }

    // Width and height from the JPEG's first start-of-frame marker.
    private static (int, int) JpegSize(byte[] jpeg)
    {
        // A JPEG must start with the FF D8 start-of-image marker.
        Assert.True(jpeg[0] == 0xFF && jpeg[1] == 0xD8, "not a JPEG");
        // Position 2 is the first segment's FF marker byte.
        var i = 2;
        while (jpeg[i + 1] < 0xC0 || jpeg[i + 1] > 0xC3) i += 2 + (jpeg[i + 2] << 8 | jpeg[i + 3]);
        // After the length comes one precision byte, then the height at i+5 and the width at i+7.
        // A 120×90 frame holds 00 5A and 00 78, and the method returns (120, 90).
        return (jpeg[i + 7] << 8 | jpeg[i + 8], jpeg[i + 5] << 8 | jpeg[i + 6]);
    }
}
