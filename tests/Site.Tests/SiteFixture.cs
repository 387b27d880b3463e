using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests;

/// <summary>
/// Starts a copy of web/ with start.sh, as the README does, on a free loopback port, with a fresh
/// database made from schema.sql and its own mail pickup folder; stops it after the last test.
/// </summary>
public sealed class SiteFixture : IDisposable
{
    public static readonly string Repo = FindRepo();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "site-tests-" + Guid.NewGuid().ToString("N"));
    public string Web => Path.Combine(Dir, "web");
    public string Mail => Path.Combine(Dir, "mail");
    public string Db => Path.Combine(Web, "data", "#dorvitra.mdb");
    public readonly int Port = FreePortPair();

    public SiteFixture()
    {
        CopyDir(Path.Combine(Repo, "web"), Web);
        foreach (var f in Directory.GetFiles(Path.Combine(Web, "data"), "#dorvitra*.mdb*")) File.Delete(f);
        var config = Path.Combine(Web, "web.config");
        File.WriteAllText(config, Regex.Replace(File.ReadAllText(config),
            "pickupDirectoryLocation=\"[^\"]*\"", "pickupDirectoryLocation=\"" + Mail + "\""));
        var (code, output) = Run(Path.Combine(Repo, "start.sh"));
        Assert.True(code == 0, "start.sh failed: " + output);
    }

    public void Dispose()
    {
        Run(Path.Combine(Repo, "stop.sh"));
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }

    public HttpClient Client(bool redirects = true) =>
        new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = redirects })
        { BaseAddress = new Uri($"http://127.0.0.1:{Port}/") };

    /// <summary>Posts the form of <paramref name="page"/> back to <paramref name="path"/> with its
    /// hidden fields (view state, event validation) and the given fields; returns the answer.</summary>
    public static async Task<string> PostBack(HttpClient client, string path, string page, Dictionary<string, string> fields) =>
        await (await Post(client, path, page, fields)).Content.ReadAsStringAsync();

    public static async Task<HttpResponseMessage> Post(HttpClient client, string path, string page, Dictionary<string, string> fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*? value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (var f in fields) form[f.Key] = f.Value;
        return await client.PostAsync(path, new FormUrlEncodedContent(form));
    }

    /// <summary>A client logged in through admin/login.aspx, answering its sum captcha.</summary>
    public async Task<HttpClient> Admin(string user = "admin", string password = "admin123")
    {
        var client = Client();
        await Login(client, user, password);
        return client;
    }

    /// <summary>Posts the login form with the captcha's answer plus <paramref name="offset"/>;
    /// returns the answer.</summary>
    public static async Task<string> Login(HttpClient client, string user, string password, int offset = 0)
    {
        var page = await client.GetStringAsync("admin/login.aspx");
        var sum = Regex.Match(page, @"(\d+) \+ (\d+) = ");
        var answer = int.Parse(sum.Groups[1].Value) + int.Parse(sum.Groups[2].Value) + offset;
        return await PostBack(client, "admin/login.aspx", page, new()
        {
            ["adminuser"] = user, ["adminpass"] = password, ["yan"] = answer.ToString(), ["Button1"] = "登录",
        });
    }

    /// <summary>A password as [admin].adminpass stores it (FormsAuthentication's MD5).</summary>
    public static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s)));

    /// <summary>The address of a pager's link to the given page, as the page wrote it.</summary>
    public static string PageLink(string html, int page) => Regex.Match(html, $"<a href=([^ >]+)>{page}</a>").Groups[1].Value;

    /// <summary>Sets an appSettings value in the running copy's web.config and waits until Mono
    /// has restarted the application on it (a request sent at once can be lost in the restart).</summary>
    public async Task Setting(string key, string value)
    {
        var config = Path.Combine(Web, "web.config");
        var text = File.ReadAllText(config);
        var changed = Regex.Replace(text, "key=\"" + key + "\" value=\"[^\"]*\"", "key=\"" + key + "\" value=\"" + value + "\"");
        if (changed == text) return;
        File.WriteAllText(config, changed);
        await Settled();
    }

    /// <summary>Runs the body with the site on the given skin, then puts the default skin back.</summary>
    public async Task InSkin(string skin, Func<Task> body)
    {
        await Setting("skin", skin);
        try { await body(); }
        finally { await Setting("skin", "default"); }
    }

    /// <summary>Waits out the application restart that a change of web.config starts.</summary>
    public async Task Settled()
    {
        await Task.Delay(2500);
        using var client = Client();
        client.Timeout = TimeSpan.FromSeconds(20);
        await client.GetAsync("sitemap.aspx");
    }

    /// <summary>Runs SQL on the site's database (or another file) through sqlite3 and returns what it prints.</summary>
    public string Sql(string sql, string db = null)
    {
        var psi = new ProcessStartInfo("sqlite3", $"\"{db ?? Db}\"") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi)!;
        p.StandardInput.Write(".timeout 10000\n" + sql + "\n");
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEnd();
        var error = p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0 && error == "", "sqlite3: " + error);
        return output.Trim();
    }

    private (int, string) Run(string script)
    {
        var psi = new ProcessStartInfo("bash", $"\"{script}\"") { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["SITE_ROOT"] = Web;
        psi.Environment["PORT"] = Port.ToString();
        using var p = Process.Start(psi)!;
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEnd();
        p.WaitForExit();
        return (p.ExitCode, output.Result + error);
    }

    private static string FindRepo()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(d.FullName, "Site.csproj"))) d = d.Parent!;
        return d.FullName;
    }

    private static int FreePortPair()
    {
        for (var i = 0; ; i++)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            try
            {
                var next = new TcpListener(IPAddress.Loopback, port + 1);
                next.Start();
                next.Stop();
                return port;
            }
            catch (SocketException) when (i < 20) { }
        }
    }

    private static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}
