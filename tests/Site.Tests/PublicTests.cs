using Xunit;

namespace Site.Tests;

[Collection("site")]
public class PublicTests(SiteFixture site)
{
    [Fact]
    public async Task F18_sitemap_lists_classes_and_products()
    {
        site.Sql("insert into class(id,classname) values (18001,'扳手类'); insert into products(id,classid,title) values (18002,18001,'扳手');");
        var xml = await site.Client().GetStringAsync("sitemap.aspx");
        Assert.StartsWith("<urlset", xml);
        Assert.Contains("/machines/扳手类/18001.html</loc>", xml);
        Assert.Contains("/18001/18002.html</loc>", xml);
    }
}
