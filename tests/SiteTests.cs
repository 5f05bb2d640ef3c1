using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Serves the site with the README's script on a loopback port for the tests, and stops it after.</summary>
public sealed class SiteServer : IDisposable
{
    public readonly int Port;
    readonly Process server;

    public SiteServer()
    {
        // Random.Next excludes its upper bound, so the port falls between 20000 and 39999.
        Port = new Random().Next(20000, 40000);
        // The script's output and errors are redirected, so they do not appear on the test
        // console.
        server = Process.Start(new ProcessStartInfo("bash", new[] { Path.Combine(Part.Root, "012_SilverlightWebSite", "serve.sh"), Port.ToString() })
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        var visitor = new Visitor(Port);
        // Polls every half second for up to 90 seconds. While the site is not yet listening the
        // request throws, and that is caught so the loop keeps trying.
        for (var started = Stopwatch.StartNew(); started.Elapsed < TimeSpan.FromSeconds(90); Thread.Sleep(500))
        {
            try { if (visitor.Get("/login.aspx").Status == HttpStatusCode.OK) return; }
            catch (HttpRequestException) { }
        }
        // Stops the started process before throwing, because a constructor that throws gives xUnit
        // no fixture to dispose.
        Dispose();
        throw new TimeoutException("the site did not answer on port " + Port);
    }

    public void Dispose()
    {
        // kill with no signal option sends SIGTERM to the script first. If it has not exited after
        // 10 seconds, Kill(true) ends its whole process tree.
        Process.Start("kill", server.Id.ToString()).WaitForExit();
        if (!server.WaitForExit(10000)) server.Kill(true);
    }
}

/// <summary>A browser's visits: its cookies, and forms posted back with their hidden fields.</summary>
public class Visitor
{
    readonly HttpClient client;

    public Visitor(int port)
    {
        // Automatic redirects are off so callers get the 302 itself and its Location. The cookie
        // container keeps the session cookie across this visitor's requests.
        client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri("http://127.0.0.1:" + port),
        };
    }

    public (HttpStatusCode Status, string Location, string Html) Get(string path) { return Send(new HttpRequestMessage(HttpMethod.Get, path)); }

    /// <summary>Posts the form of a page it was given to a path, with the page's hidden fields and these fields.</summary>
    public (HttpStatusCode Status, string Location, string Html) Post(string path, string page, params string[] fields)
    {
        // Scrapes only hidden inputs whose attributes come in the order name, id, value, and
        // HTML-decodes the values before they are posted back. A repeated name makes ToDictionary
        // throw.
        var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // Fields are read as name/value pairs and override scraped entries of the same name. An
        // odd count throws when reading i + 1.
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(form) });
    }

    (HttpStatusCode, string, string) Send(HttpRequestMessage request)
    {
        var response = client.Send(request);
        // Location is null when the response has no Location header. The body is read
        // synchronously.
        return (response.StatusCode, response.Headers.Location?.OriginalString, response.Content.ReadAsStringAsync().Result);
    }
}

public class SiteTests : IClassFixture<SiteServer>
{
    const string Home = "/SilverlightWebSite/Default.aspx";
    readonly Visitor visitor;

    /// <summary>
    /// xUnit builds a new SiteTests for each test, so each test gets a fresh Visitor with no
    /// cookies while sharing the one server.
    /// </summary>
    public SiteTests(SiteServer server) { visitor = new Visitor(server.Port); }

    /// <summary>
    /// Returns an empty string when the page has no initParams param, because a failed match's
    /// group value is empty.
    /// </summary>
    static string InitParams(string html) { return Regex.Match(html, "<param name=\"initParams\" value=\"([^\"]*)\"").Groups[1].Value; }

    [Fact]
    public void HomePageRendersThePlayerAndAThumbnailSwitchesItsClipForLaterPostbacksToo()
    {
        var first = visitor.Get(Home);
        Assert.Contains("type=\"application/x-silverlight-2\"", first.Html);
        Assert.Contains("<param name=\"source\" value=\"/ClientBin/PrisaZo.xap\"", first.Html);
        Assert.StartsWith("FileName=CreaToon.wmv,", InitParams(first.Html));
        Assert.Contains(",FileType=Video,", InitParams(first.Html));

        // Posting the x and y coordinates of ImageButton2 is how an image button click reaches the
        // server. The player's initParams then switch to the mp3 clip.
        var clicked = visitor.Post(Home, first.Html, "ImageButton2.x", "5", "ImageButton2.y", "5");
        Assert.Equal("FileName=EmNhoAnhNhieuHon.mp3,FileTitle=GARSABEX Informatics Solutions,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/", InitParams(clicked.Html));

        // A later postback of an unrelated field must keep the clip chosen by the earlier click.
        var later = visitor.Post(Home, clicked.Html, "homeleftmenu1$hotlogin1$UserName", "an");
        Assert.Equal(InitParams(clicked.Html), InitParams(later.Html));
    }

    [Fact]
    public void SignInFromTheLoginFormLetsOnlyAKnownStudentOfTypeZeroIn()
    {
        var form = visitor.Get("/login.aspx");
        // A wrong password, or a known user of another type, returns 200 with the login form again
        // and no redirect.
        var wrong = visitor.Post("/login.aspx", form.Html, "UserName", "an", "Password", "wrong", "buttonOK", "OK");
        Assert.Equal((HttpStatusCode.OK, null), (wrong.Status, wrong.Location));
        Assert.Contains("name=\"buttonOK\"", wrong.Html);
        var otherType = visitor.Post("/login.aspx", wrong.Html, "UserName", "chi", "Password", "chi2009", "buttonOK", "OK");
        Assert.Equal(HttpStatusCode.OK, otherType.Status);

        var known = visitor.Post("/login.aspx", otherType.Html, "UserName", "an", "Password", "an2009", "buttonOK", "OK");
        Assert.Equal((HttpStatusCode.Found, "/myaccount.aspx"), (known.Status, known.Location));
        Assert.Contains("My account", visitor.Get("/myaccount.aspx").Html);
        // Once signed in, visiting the login page redirects straight to My account.
        Assert.Equal("/myaccount.aspx", visitor.Get("/login.aspx").Location);
    }

    [Fact]
    public void SignInFromTheHomePageBoxPostsAcrossToLoginAndLandsOnMyAccount()
    {
        var home = visitor.Get(Home);
        // The home page's sign-in box posts its prefixed fields, with the home page's hidden
        // fields, across to /login.aspx.
        var signedIn = visitor.Post("/login.aspx", home.Html, "homeleftmenu1$hotlogin1$UserName", "binh",
            "homeleftmenu1$hotlogin1$Password", "binh2009", "homeleftmenu1$hotlogin1$buttonSignIn", "Sign in");

        Assert.Equal((HttpStatusCode.Found, "/myaccount.aspx"), (signedIn.Status, signedIn.Location));
        Assert.Equal(HttpStatusCode.OK, visitor.Get("/myaccount.aspx").Status);
    }

    [Fact]
    public void MyAccountSendsAVisitorWhoIsNotSignedInToLogin()
    {
        Assert.Equal("/login.aspx", visitor.Get("/myaccount.aspx").Location);
    }

    [Fact]
    public void SignOutClearsTheSessionAndWithoutOneGoesToLogin()
    {
        // Signing out without a session redirects to login. With a session, logout answers 200 and
        // afterwards My account redirects to login.
        Assert.Equal("/login.aspx", visitor.Get("/logout.aspx").Location);
        var form = visitor.Get("/login.aspx");
        visitor.Post("/login.aspx", form.Html, "UserName", "an", "Password", "an2009", "buttonOK", "OK");

        Assert.Equal(HttpStatusCode.OK, visitor.Get("/logout.aspx").Status);
        Assert.Equal("/login.aspx", visitor.Get("/myaccount.aspx").Location);
    }
}
