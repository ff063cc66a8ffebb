// Stand-in for the reader app's backend: its REST service (ServicesUrl: /svc/..., /supported/...), its CDN
// (CDNUrl and TextViewCDNUrl: /cdn/...) and its push registration service (MCMServicesUrl: /mcm/...).
// Every REST answer is the client's envelope {status, messages, data} with HTTP 200; the session travels
// in the mwr.sid cookie. Content comes from data/seed.json; what clients post is kept in Store.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--state DIR] [--data DIR]
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Torritix.Server;

var json = new JsonSerializerOptions
{
    PropertyNamingPolicy = null,
    PropertyNameCaseInsensitive = true,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver { Modifiers = { SeedOnlyAttribute.Hide } },
};

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var dataDir = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data");
var stateDir = builder.Configuration["state"] ?? Path.Combine(Path.GetTempPath(), "torritix-server");
var content = Content.Load(dataDir, json);
var store = new Store(stateDir, json);
var S = store.S;
var app = builder.Build();
Console.WriteLine($"Serving app '{content.App.Id}' from {dataDir}; state in {stateDir}");

// ---------------------------------------------------------------- helpers

IResult Env(string status, object data, params string[] messages) =>
    Results.Text(JsonSerializer.Serialize(new Envelope { Status = status, Messages = messages.ToList(), Data = data }, json),
        "application/json", Encoding.UTF8, 200);
IResult Ok(object data) => Env("ok", data);
IResult Error(params string[] m) => Env("error", null, m);
IResult Invalid(params string[] m) => Env("not-valid", null, m);
IResult NotAuthorised() => Invalid("Not authorised: log in first");

string Token(HttpContext c) => c.Request.Cookies["mwr.sid"];
string Header(HttpContext c, string name) => c.Request.Headers[name].ToString();
string Cdn(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}/cdn";

async Task<T> Body<T>(HttpContext c) where T : class
{
    using var r = new StreamReader(c.Request.Body, Encoding.UTF8);
    var s = await r.ReadToEndAsync();
    if (string.IsNullOrWhiteSpace(s)) return null;
    try { return JsonSerializer.Deserialize<T>(s, json); } catch (JsonException) { return null; }
}

// "NN.NN.NN" as one number, e.g. "01.02.03" gives 10203; -1 when the form is wrong.
int Version(string v)
{
    var parts = (v ?? "").Split('.');
    if (parts.Length != 3 || !parts.All(p => int.TryParse(p, out _))) return -1;
    return int.Parse(parts[0]) * 10000 + int.Parse(parts[1]) * 100 + int.Parse(parts[2]);
}

Issue IssueOut(Issue i)
{
    var r = S.Ratings.FirstOrDefault(x => x.ItemType == 0 && x.ItemId == i.Id.ToString());
    i.SumRatings = (long)(r?.SumRatings ?? 0);
    i.CountRatings = r?.CountRatings ?? 0;
    i.AverageRating = i.CountRatings > 0 ? (r.SumRatings / i.CountRatings) : 0;
    return i;
}

Publication TitleOut(Publication t, bool withLastIssue)
{
    var last = content.LastIssue(t.Id);
    t.LastIssue = withLastIssue && last != null ? IssueOut(last) : null;
    return t;
}

// Seed texts name the CDN as {cdn}; it is the address the client reached this server by.
T WithCdn<T>(T item, string cdn) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(item, json).Replace("{cdn}", cdn), json);

Article ArticleOut(Article a, string cdn)
{
    var o = WithCdn(a, cdn);
    o.ArticleContent = cdn + "/articles/" + a.Id + ".html";
    foreach (var t in o.AudioTracks) t.Url = cdn + "/audio/" + t.Id + "." + (t.Format ?? "mp3");
    return o;
}

Product ProductOf(string sku, string appId) =>
    content.Seed.Products.FirstOrDefault(p => p.Value == sku && (string.IsNullOrEmpty(appId) || p.AppId == appId));

Purchase PurchaseOut(Purchase p)
{
    p.Product = content.Seed.Products.FirstOrDefault(x => x.Id == p.Product?.Id || x.Value == p.ProductId);
    p.PaymentModel = content.PaymentModels.FirstOrDefault(m => m.Id == p.PaymentModelId);
    return p;
}

// ---------------------------------------------------------------- middleware

app.Use(async (c, next) =>
{
    var path = c.Request.Path.Value ?? "";
    // The client sends its version on every REST call so that an old one can be turned away.
    var v = Version(Header(c, "ClientVersion"));
    if (!path.StartsWith("/cdn") && v >= 0 && v < Version(content.App.MinClientVersion))
    {
        await Env("not-supported", null, "Client version " + Header(c, "ClientVersion") + " is no longer supported").ExecuteAsync(c);
    }
    else await next();
    Console.WriteLine($"{c.Request.Method} {path}{c.Request.QueryString} -> {c.Response.StatusCode}");
});

// ---------------------------------------------------------------- users

app.MapPost("/svc/register/{provider}", async (HttpContext c, string provider) =>
{
    var b = await Body<RegisterBody>(c);
    lock (store.Lock)
    {
        if (provider != "torritix") return Invalid("Registration with " + provider + " is not supported");
        if (b == null || string.IsNullOrWhiteSpace(b.Email) || !Regex.IsMatch(b.Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            return Invalid("A valid e-mail address is required");
        if (string.IsNullOrEmpty(b.Password)) return Invalid("A password is required");
        var email = b.Email.Trim();
        if (S.Users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase) && !u.AutoLogin))
            return Invalid("This e-mail address is already registered");
        var user = new UserRecord
        {
            Id = Store.NewId(), Email = email, FirstName = b.FirstName, LastName = b.LastName,
            Gender = b.Gender == "m" ? 0 : b.Gender == "f" ? 1 : 2, Provider = provider, PreferedCategories = b.PreferedCategories,
        };
        var cred = new Credential { UserId = user.Id };
        Store.SetPassword(cred, b.Password);
        S.Users.Add(user);
        S.Credentials.Add(cred);
        var token = store.OpenSession(user);
        store.Save();
        c.Response.Headers.Append("Set-Cookie", $"mwr.sid={token}; Path=/");
        return Ok(token);
    }
});

app.MapPost("/svc/login/auto", async (HttpContext c) =>
{
    var b = await Body<PhoneIdentification>(c);
    lock (store.Lock)
    {
        if (b == null || string.IsNullOrWhiteSpace(b.Id)) return Invalid("The device identification is missing");
        // The device's own account: an open session of it (the cookie) is kept, another user's is left alone.
        var cred = S.Credentials.FirstOrDefault(x => x.DeviceId == b.Id);
        var user = cred == null ? null : S.Users.First(u => u.Id == cred.UserId);
        if (user != null && store.UserOf(Token(c))?.Id == user.Id)
        {
            c.Response.Headers.Append("Set-Cookie", $"mwr.sid={Token(c)}; Path=/");
            return Ok(Token(c));
        }
        if (user == null)
        {
            user = new UserRecord { Id = Store.NewId(), AutoLogin = true, Provider = "autologin" };
            S.Users.Add(user);
            S.Credentials.Add(new Credential { UserId = user.Id, DeviceId = b.Id });
        }
        var token = store.OpenSession(user);
        store.Save();
        c.Response.Headers.Append("Set-Cookie", $"mwr.sid={token}; Path=/");
        return Ok(token);
    }
});

app.MapPost("/svc/login/{provider}", async (HttpContext c, string provider) =>
{
    var b = await Body<LoginBody>(c);
    lock (store.Lock)
    {
        if (provider != "torritix") return Invalid("Login with " + provider + " is not supported");
        if (b == null || string.IsNullOrWhiteSpace(b.Username) || string.IsNullOrEmpty(b.Password))
            return Invalid("E-mail and password are required");
        var user = S.Users.FirstOrDefault(u => !u.AutoLogin && string.Equals(u.Email, b.Username.Trim(), StringComparison.OrdinalIgnoreCase));
        var cred = user == null ? null : S.Credentials.FirstOrDefault(x => x.UserId == user.Id);
        if (!Store.CheckPassword(cred, b.Password)) return Invalid("Wrong e-mail or password");
        var token = store.OpenSession(user);
        store.Save();
        c.Response.Headers.Append("Set-Cookie", $"mwr.sid={token}; Path=/");
        return Ok(token);
    }
});

app.MapPost("/svc/user", (HttpContext c) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        return user == null ? NotAuthorised() : Ok(user);
    }
});

app.MapPost("/svc/logout", (HttpContext c) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        S.Sessions.RemoveAll(s => s.Token == Token(c));
        user.IsLogedIn = S.Sessions.Any(s => s.UserId == user.Id);
        store.Save();
        return Ok(true);
    }
});

// ---------------------------------------------------------------- branded app, publisher, version

app.MapGet("/svc/apps/{appId}", (string appId) =>
    appId == content.App.Id ? Ok(content.App) : Error("Unknown application " + appId));

app.MapGet("/svc/apps/{appId}/publisher", (string appId) =>
    appId == content.App.Id ? Ok(content.Seed.Publishers.First(p => p.Id == content.App.PublisherId)) : Error("Unknown application " + appId));

app.MapGet("/supported/{version}", (string version) =>
{
    var v = Version(version);
    if (v < 0) return Invalid("Version must look like NN.NN.NN");
    return v < Version(content.App.MinClientVersion) ? Env("not-supported", false, "Client version " + version + " is no longer supported") : Ok(true);
});

// ---------------------------------------------------------------- titles

app.MapGet("/svc/3/titles/forApp/{appId}", (HttpContext c, string appId) =>
{
    lock (store.Lock)
    {
        if (appId != content.App.Id) return Error("Unknown application " + appId);
        var withLast = string.Equals(c.Request.Query["addLastIssue"], "true", StringComparison.OrdinalIgnoreCase);
        return Ok(content.App.Titles.Select(content.Title).Where(t => t != null).Select(t => TitleOut(t, withLast)).ToList());
    }
});

app.MapGet("/svc/2/titles/{id:int}", (int id) =>
{
    lock (store.Lock)
    {
        var t = content.Title(id);
        return t == null ? Error("Title " + id + " not found") : Ok(TitleOut(t, true));
    }
});

// The client sends no cookie here; a cookie that is sent must belong to that user.
app.MapGet("/svc/users/{userId}/titles", (HttpContext c, string userId) =>
{
    lock (store.Lock)
    {
        var user = S.Users.FirstOrDefault(u => u.Id == userId);
        if (user == null) return Error("User " + userId + " not found");
        if (Token(c) != null && store.UserOf(Token(c))?.Id != userId) return NotAuthorised();
        // The titles the user bought, or bought an issue of.
        var ids = S.Purchases.Where(p => p.UserId == userId).Select(p => p.ItemType == 1 ? int.Parse(p.ItemId) : content.Issue(int.Parse(p.ItemId))?.PublicationId ?? 0).ToHashSet();
        return Ok(content.Seed.Titles.Where(t => ids.Contains(t.Id)).Select(t => TitleOut(t, false)).ToList());
    }
});

app.MapGet("/svc/publications/search/{text}", (string text) =>
{
    lock (store.Lock)
        return Ok(content.Seed.Titles.Where(t => (t.Title + " " + t.Description).Contains(text, StringComparison.OrdinalIgnoreCase))
            .Select(t => TitleOut(t, false)).ToList());
});

app.MapGet("/svc/publications/multi", (HttpContext c) =>
{
    var ids = c.Request.Query["id"].Select(x => int.TryParse(x, out var n) ? n : 0).ToHashSet();
    lock (store.Lock)
        return Ok(content.Seed.Titles.Where(t => ids.Contains(t.Id)).Select(t => TitleOut(t, false)).ToList());
});

app.MapGet("/svc/categories", () =>
{
    lock (store.Lock) return Ok(content.Seed.Categories.Concat(S.Categories).ToList());
});

app.MapPost("/svc/categories", async (HttpContext c) =>
{
    var b = await Body<Category>(c);
    lock (store.Lock)
    {
        if (b == null || string.IsNullOrWhiteSpace(b.Title)) return Invalid("A category needs a title");
        var all = content.Seed.Categories.Concat(S.Categories).ToList();
        if (content.Seed.Categories.Any(x => x.Id == b.Id)) return Invalid("Category " + b.Id + " cannot be changed");
        S.Categories.RemoveAll(x => x.Id == b.Id && b.Id != 0);
        if (b.Id == 0) b.Id = all.Max(x => x.Id) + 1;
        b.Publications ??= new List<int>();
        S.Categories.Add(b);
        store.Save();
        return Ok(b);
    }
});

app.MapGet("/svc/categories/{id:int}/publications", (HttpContext c, int id) =>
{
    var filter = c.Request.Query["paymentFilter"].ToString();
    lock (store.Lock)
    {
        var cat = content.Seed.Categories.Concat(S.Categories).FirstOrDefault(x => x.Id == id);
        if (cat == null) return Error("Category " + id + " not found");
        bool IsFree(Publication t) => content.IssuesOf(t.Id).All(i => i.PaymentModels.Concat(t.PaymentModels).Any(m => m.IsActive && (m.PaymentStrategy == 0 || m.PaymentStrategy == 4)));
        var titles = content.Seed.Titles.Where(t => cat.Publications.Contains(t.Id) || t.CategoryId == id)
            .Where(t => filter == "Free" ? IsFree(t) : filter == "Paid" ? !IsFree(t) : true);
        return Ok(titles.Select(t => TitleOut(t, false)).ToList());
    }
});

app.MapGet("/resources/titles/{id:int}/cover", (HttpContext c, int id) =>
{
    var last = content.LastIssue(id);
    if (last == null) return Results.NotFound();
    // The client sends the UTC ticks of its stored copy in a "LastModified" header.
    var modified = last.DateModified > content.BuiltAt ? last.DateModified : content.BuiltAt;
    if (long.TryParse(Header(c, "LastModified"), out var ticks) && ticks >= modified.Ticks) return Results.StatusCode(304);
    return Results.Bytes(content.Cover, "image/jpeg");
});

// ---------------------------------------------------------------- issues, TOC, articles, annotations

app.MapGet("/svc/publications/{pubId:int}/issues", (int pubId) =>
{
    lock (store.Lock)
    {
        if (content.Title(pubId) == null) return Error("Title " + pubId + " not found");
        return Ok(content.IssuesOf(pubId).Where(i => !i.IsDeleted).Select(IssueOut).ToList());
    }
});

app.MapGet("/svc/publications/{pubId:int}/issues/count", (int pubId) =>
    content.Title(pubId) == null ? Error("Title " + pubId + " not found") : Ok(content.IssuesOf(pubId).Count(i => !i.IsDeleted)));

app.MapGet("/svc/issue/{id:int}", (int id) =>
{
    lock (store.Lock)
    {
        var i = content.Issue(id);
        return i == null ? Error("Issue " + id + " not found") : Ok(IssueOut(i));
    }
});

app.MapGet("/svc/2/app/issues", (HttpContext c) =>
{
    lock (store.Lock)
    {
        var appId = Header(c, "AppId");
        if (appId != content.App.Id) return Error("Unknown application " + appId);
        // Deleted issues are listed with IsDeleted set, so that the client drops its copies.
        return Ok(content.App.Titles.SelectMany(content.IssuesOf).OrderByDescending(i => i.DatePublished).Select(IssueOut).ToList());
    }
});

IResult Toc(string ids, long? since)
{
    var set = ids.Split(',').Select(x => int.TryParse(x, out var n) ? n : 0).ToHashSet();
    if (set.Any(id => content.Issue(id) == null)) return Error("Issue not found in " + ids);
    // With a since-timestamp (JavaScript milliseconds) only what changed after it comes back, deleted items included.
    var items = content.Seed.Toc.Where(t => set.Contains(t.IssueId));
    items = since.HasValue
        ? items.Where(t => new DateTimeOffset(t.DateModified.ToUniversalTime()).ToUnixTimeMilliseconds() > since.Value)
        : items.Where(t => !t.IsDeleted);
    return Ok(items.OrderBy(t => t.IssueId).ThenBy(t => t.PageNumber).ToList());
}
app.MapGet("/svc/2/issues/{ids}/toc", (string ids) => Toc(ids, null));
app.MapGet("/svc/2/issues/{ids}/toc/{since:long}", (string ids, long since) => Toc(ids, since));

app.MapGet("/svc/2/issues/{id:int}/articles", (HttpContext c, int id) =>
{
    if (content.Issue(id) == null) return Error("Issue " + id + " not found");
    var cdn = Cdn(c);
    return Ok(content.Seed.Articles.Where(a => a.IssueId == id).OrderBy(a => a.Order).Select(a => ArticleOut(a, cdn)).ToList());
});

app.MapGet("/svc/3/issue/{issueId:int}/page/{page:int}/annotations", (HttpContext c, int issueId, int page) =>
{
    var issue = content.Issue(issueId);
    if (issue == null) return Error("Issue " + issueId + " not found");
    // A page outside the issue (the viewer asks for the facing page of the first and last) has none.
    var cdn = Cdn(c);
    return Ok(content.Seed.Annotations.Where(a => a.IssueId == issueId && a.PageNumber == page).OrderBy(a => a.Order)
        .Select(a => WithCdn(a, cdn)).ToList());
});

// ---------------------------------------------------------------- products

app.MapGet("/svc/products/app/{appId}", (string appId) =>
    appId != content.App.Id ? Error("Unknown application " + appId) : Ok(content.Seed.Products.Where(p => p.AppId == appId).ToList()));

app.MapGet("/svc/products/app/{appId}/title/{pubId:int}", (string appId, int pubId) =>
{
    if (!content.IsAppTitle(appId, pubId)) return Error("Title " + pubId + " not found for application " + appId);
    var issueIds = content.IssuesOf(pubId).Select(i => i.Id.ToString()).ToHashSet();
    return Ok(content.Seed.Products.Where(p => p.AppId == appId &&
        ((p.ItemType == 1 && p.ItemId == pubId.ToString()) || (p.ItemType == 0 && issueIds.Contains(p.ItemId)))).ToList());
});

app.MapGet("/svc/products/app/{appId}/issue/{issueId:int}", (string appId, int issueId) =>
{
    var issue = content.Issue(issueId);
    if (issue == null || !content.IsAppTitle(appId, issue.PublicationId)) return Error("Issue " + issueId + " not found for application " + appId);
    return Ok(content.Seed.Products.Where(p => p.AppId == appId &&
        ((p.ItemType == 0 && p.ItemId == issueId.ToString()) || (p.ItemType == 1 && p.ItemId == issue.PublicationId.ToString()))).ToList());
});

app.MapGet("/svc/products/{id}", (string id) =>
{
    var p = content.Seed.Products.FirstOrDefault(x => x.Id == id);
    return p == null ? Error("Product " + id + " not found") : Ok(p);
});

app.MapGet("/svc/products/value/{sku}", (HttpContext c, string sku) =>
{
    var p = ProductOf(sku, Header(c, "AppId"));
    return p == null ? Error("Product " + sku + " not found") : Ok(p);
});

app.MapGet("/svc/products/model/{modelId}/platform/{platform}", (HttpContext c, string modelId, string platform) =>
{
    int pt = int.TryParse(platform, out var n) ? n : Array.IndexOf(new[] { "IOS", "Android", "Web", "Unknown" }, platform);
    var appId = Header(c, "AppId");
    var p = content.Seed.Products.FirstOrDefault(x => x.PaymentModelId == modelId && x.PlatformType == pt && (appId == "" || x.AppId == appId));
    return p == null ? Error("No product for payment model " + modelId + " on " + platform) : Ok(p);
});

// ---------------------------------------------------------------- bookmarks

app.MapPost("/svc/bookmarks", async (HttpContext c) =>
{
    var b = await Body<Bookmark>(c);
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        if (b == null) return Invalid("A bookmark is required");
        var issue = content.Issue(b.IssueId);
        if (issue == null) return Invalid("Issue " + b.IssueId + " not found");
        if (b.PageNumber < 1 || b.PageNumber > issue.PageCount) return Invalid("Issue " + b.IssueId + " has no page " + b.PageNumber);
        if (string.IsNullOrEmpty(b.Id)) b.Id = Guid.NewGuid().ToString();
        if (S.Bookmarks.Any(x => x.Id == b.Id && x.UserId != user.Id)) return Invalid("Bookmark " + b.Id + " belongs to another user");
        b.UserId = user.Id;
        if (b.Date == default) b.Date = DateTime.UtcNow;
        S.Bookmarks.RemoveAll(x => x.Id == b.Id);
        S.Bookmarks.Add(b);
        store.Save();
        return Ok(b);
    }
});

app.MapGet("/svc/bookmarks/delete/{id}", (HttpContext c, string id) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        var removed = S.Bookmarks.RemoveAll(x => x.Id == id && x.UserId == user.Id) > 0;
        if (removed) store.Save();
        return Ok(removed);
    }
});

app.MapGet("/svc/bookmarks", (HttpContext c) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        return user == null ? NotAuthorised() : Ok(S.Bookmarks.Where(x => x.UserId == user.Id).OrderBy(x => x.Date).ToList());
    }
});

app.MapGet("/svc/bookmarks/search/{text}", (HttpContext c, string text) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        return user == null ? NotAuthorised() : Ok(S.Bookmarks.Where(x => x.UserId == user.Id &&
            ((x.BookmarkName ?? "") + " " + (x.BookmarkNote ?? "")).Contains(text, StringComparison.OrdinalIgnoreCase)).ToList());
    }
});

app.MapGet("/svc/bookmarks/{issueId:int}/{page:int}", (HttpContext c, int issueId, int page) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        return user == null ? NotAuthorised() : Ok(S.Bookmarks.Where(x => x.UserId == user.Id && x.IssueId == issueId && x.PageNumber == page).ToList());
    }
});

app.MapGet("/svc/bookmarks/{id}", (HttpContext c, string id) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        var b = S.Bookmarks.FirstOrDefault(x => x.Id == id && x.UserId == user.Id);
        return b == null ? Error("Bookmark " + id + " not found") : Ok(b);
    }
});

// ---------------------------------------------------------------- statistics and ratings

async Task<IResult> Stat(HttpContext c, string kind)
{
    var b = await Body<IssueRef>(c);
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        if (b == null || content.Issue(b.IssueId) == null) return Invalid("Issue " + b?.IssueId + " not found");
        S.Stats.Add(new StatRecord
        {
            Kind = kind, IssueId = b.IssueId, UserId = user.Id, AppId = Header(c, "AppId"), PlatformType = Header(c, "PlatformType"),
            PlatformVersion = Header(c, "PlatformVersion"), Date = DateTime.UtcNow,
        });
        store.Save();
        return Ok(true);
    }
}
app.MapPost("/svc/stats/downloads", (Func<HttpContext, Task<IResult>>)(c => Stat(c, "download")));
app.MapPost("/svc/stats/opens", (Func<HttpContext, Task<IResult>>)(c => Stat(c, "open")));

app.MapPost("/svc/stats/swipe/{page:int}", (HttpContext c, int page) =>
{
    lock (store.Lock)
    {
        if (page < 1) return Invalid("Page must be 1 or more");
        S.Stats.Add(new StatRecord { Kind = "swipe", Page = page, UserId = store.UserOf(Token(c))?.Id, AppId = Header(c, "AppId"), PlatformType = Header(c, "PlatformType"), Date = DateTime.UtcNow });
        store.Save();
        return Ok(true);
    }
});

app.MapPost("/svc/2/stats/rate/{type}/{itemId}/{rating:int}", (string type, string itemId, int rating) =>
{
    lock (store.Lock)
    {
        var types = new[] { "Issue", "Title", "App", "Testing" };
        int t = Array.IndexOf(types, type);
        if (t < 0) return Invalid("Unknown item type " + type);
        if (rating < 1 || rating > 5) return Invalid("A rating is 1 to 5");
        bool known = t == 0 ? int.TryParse(itemId, out var i) && content.Issue(i) != null
                   : t == 1 ? int.TryParse(itemId, out var p) && content.Title(p) != null
                   : t == 2 ? itemId == content.App.Id : true;
        if (!known) return Invalid(type + " " + itemId + " not found");
        var r = S.Ratings.FirstOrDefault(x => x.ItemType == t && x.ItemId == itemId);
        if (r == null) S.Ratings.Add(r = new ItemRating { Id = type + "-" + itemId, ItemType = t, ItemId = itemId });
        r.SumRatings += rating;
        r.CountRatings++;
        store.Save();
        return Ok(r);
    }
});

// ---------------------------------------------------------------- purchases

app.MapPost("/svc/purchase/save", async (HttpContext c) =>
{
    var b = await Body<Purchase>(c);
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        if (b == null) return Invalid("A purchase is required");
        var product = ProductOf(b.ProductId, Header(c, "AppId"));
        if (product == null || !product.IsPublished) return Invalid("Unknown product " + b.ProductId);
        // The store's order id and purchase token are the receipt; without them nothing is recorded.
        if (string.IsNullOrWhiteSpace(b.TransactionId) || string.IsNullOrWhiteSpace(b.Token)) return Invalid("The store transaction and token are required");
        var existing = S.Purchases.FirstOrDefault(x => x.TransactionId == b.TransactionId);
        if (existing != null)
            return existing.UserId == user.Id ? Ok(PurchaseOut(existing)) : Invalid("Transaction " + b.TransactionId + " is recorded for another user");
        var now = DateTime.UtcNow;
        var p = new Purchase
        {
            PID = S.Purchases.Count + 1, Id = Store.NewId(), UserId = user.Id, ProductId = product.Value, PaymentModelId = product.PaymentModelId,
            TransactionId = b.TransactionId, Token = b.Token, Locale = b.Locale,
            DateAdded = b.IsTransfered && b.DateAdded != default ? b.DateAdded : now, DateModified = now,
            ItemType = product.ItemType, ItemId = product.ItemId, IsTransfered = b.IsTransfered, Product = product,
        };
        S.Purchases.Add(p);
        store.Save();
        return Ok(PurchaseOut(p));
    }
});

app.MapPost("/svc/purchases/{id}/consumeditems", async (HttpContext c, string id) =>
{
    var b = await Body<ConsumedItem>(c);
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        var p = S.Purchases.FirstOrDefault(x => x.Id == id && x.UserId == user.Id);
        if (p == null) return Invalid("Purchase " + id + " not found");
        if (b == null || string.IsNullOrEmpty(b.ItemId)) return Invalid("A consumed item is required");
        if (b.ItemType == 0 && (!int.TryParse(b.ItemId, out var issueId) || content.Issue(issueId) == null)) return Invalid("Issue " + b.ItemId + " not found");
        b.PurchaseId = p.Id;
        if (b.TimeConsumed == default) b.TimeConsumed = DateTime.UtcNow;
        var same = p.ConsumedItems.FirstOrDefault(x => x.ItemId == b.ItemId && x.ItemType == b.ItemType);
        if (same != null) return Ok(same);
        p.ConsumedItems.Add(b);
        p.DateModified = DateTime.UtcNow;
        store.Save();
        return Ok(b);
    }
});

app.MapGet("/svc/purchases", (HttpContext c) =>
{
    var productId = c.Request.Query["productid"].ToString();
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        return Ok(S.Purchases.Where(x => x.UserId == user.Id && (productId == "" || x.ProductId == productId)).Select(PurchaseOut).ToList());
    }
});

app.MapPost("/svc/purchases/bytransactions", async (HttpContext c) =>
{
    var b = await Body<TransactionList>(c);
    lock (store.Lock)
    {
        if (store.UserOf(Token(c)) == null) return NotAuthorised();
        var items = (b?.Items ?? new List<string>()).ToHashSet();
        return Ok(S.Purchases.Where(x => items.Contains(x.TransactionId)).Select(PurchaseOut).ToList());
    }
});

app.MapGet("/svc/purchase/{issueId:int}/exists", (HttpContext c, int issueId) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        var id = issueId.ToString();
        return Ok(S.Purchases.Any(x => x.UserId == user.Id &&
            ((x.ItemType == 0 && x.ItemId == id) || x.ConsumedItems.Any(ci => ci.ItemType == 0 && ci.ItemId == id))));
    }
});

app.MapGet("/svc/purchases/{productId}", (HttpContext c, string productId) =>
{
    lock (store.Lock)
    {
        var user = store.UserOf(Token(c));
        if (user == null) return NotAuthorised();
        var p = S.Purchases.FirstOrDefault(x => x.UserId == user.Id && x.ProductId == productId);
        // The older UserPurchase shape: no data means no purchase.
        return Ok(p == null ? null : new { Id = p.PID, UserId = p.UserId, IssueId = p.ItemType == 0 && int.TryParse(p.ItemId, out var n) ? n : 0 });
    }
});

// ---------------------------------------------------------------- push registration

app.MapPost("/mcm/register/{token}", (HttpContext c, string token) =>
{
    lock (store.Lock)
    {
        var appId = Header(c, "AppId");
        if (appId != content.App.Id) return Error("Unknown application " + appId);
        S.Push.RemoveAll(x => x.Token == token);
        S.Push.Add(new PushRegistration
        {
            Token = token, AppId = appId, UserId = store.UserOf(Token(c))?.Id, UserMode = Header(c, "UserMode"),
            PlatformType = Header(c, "PlatformType"), Date = DateTime.UtcNow,
        });
        store.Save();
        return Ok(true);
    }
});

app.MapPost("/mcm/unregister/{token?}", (string token) =>
{
    lock (store.Lock)
    {
        var removed = !string.IsNullOrEmpty(token) && S.Push.RemoveAll(x => x.Token == token) > 0;
        if (removed) store.Save();
        return Ok(removed);
    }
});

// ---------------------------------------------------------------- CDN

app.MapGet("/cdn/articles/{file}", (string file) =>
{
    var a = content.Seed.Articles.FirstOrDefault(x => x.Id + ".html" == file);
    return a == null ? Results.NotFound() : Results.Content(Content.HtmlPage(a.Name, a.Html), "text/html; charset=utf-8");
});

app.MapGet("/cdn/audio/{file}", (string file) =>
    content.Seed.Articles.SelectMany(a => a.AudioTracks).Any(t => t.Id + "." + (t.Format ?? "mp3") == file)
        ? Results.Bytes(content.Audio, "audio/mpeg") : Results.NotFound());

app.MapGet("/cdn/{file}", (string file) =>
{
    // Videos are named "video-<FileName>" with no content folder; they are served only when a file is put in data/video.
    if (file.StartsWith("video-"))
    {
        var path = Path.Combine(dataDir, "video", Path.GetFileName(file.Substring(6)));
        return File.Exists(path) ? Results.File(path, "video/mp4") : Results.NotFound();
    }
    var (issue, rest) = content.IssueForFile(file);
    if (issue == null) return Results.NotFound();
    if (rest == issue.Settings.PDFDocFormat) return Results.Bytes(content.Pdfs[issue.Id], "application/pdf");
    if (rest == "-cover.jpg") return Results.Bytes(content.Cover, "image/jpeg");
    Match m;
    if ((m = Regex.Match(rest, @"^-thumbnail-image-(\d+)\.jpg$")).Success)
        return int.Parse(m.Groups[1].Value) is var page && page >= 1 && page <= issue.PageCount ? Results.Bytes(content.Thumb, "image/jpeg") : Results.NotFound();
    if ((m = Regex.Match(rest, @"^-image(v2)?-(\d+)\.jpg$")).Success)
        return issue.PreviewPages.Contains(int.Parse(m.Groups[2].Value))
            ? Results.Bytes(content.Preview, "image/jpeg") : Results.NotFound();
    if ((m = Regex.Match(rest, @"^-page-(\d+)\.html$")).Success)
    {
        var page = int.Parse(m.Groups[1].Value);
        return issue.TextViewIncludedPages.Contains(page) && page <= issue.PageCount
            ? Results.Content(content.PageHtml(issue, page), "text/html; charset=utf-8") : Results.NotFound();
    }
    return Results.NotFound();
});

// ---------------------------------------------------------------- web pages named in the app's config

app.MapGet("/publisher/{code}", (string code) =>
{
    if (code != content.App.Code) return Results.NotFound();
    var p = content.Seed.Publishers.First(x => x.Id == content.App.PublisherId);
    return Results.Content(Content.HtmlPage(p.Name, "<h1>" + Content.Esc(p.Name) + "</h1><p>" + Content.Esc(p.Description) + "</p><p>" +
        Content.Esc(p.MainContact) + "</p>"), "text/html; charset=utf-8");
});
app.MapGet("/publisher/{code}/{titleId:int}", (string code, int titleId) =>
{
    var t = content.Title(titleId);
    if (code != content.App.Code || t == null || !content.App.Titles.Contains(titleId)) return Results.NotFound();
    return Results.Content(Content.HtmlPage(t.Title, "<h1>" + Content.Esc(t.Title) + "</h1><p>" + Content.Esc(Regex.Replace(t.Description ?? "", "<[^>]+>", "")) + "</p><p>" +
        Content.Esc(t.Publisher.Name) + ", " + Content.Esc(t.Publisher.MainContact) + "</p>"), "text/html; charset=utf-8");
});
app.MapGet("/terms", () => Results.Content(Content.HtmlPage("Terms", content.Seed.Pages["terms"]), "text/html; charset=utf-8"));
app.MapGet("/help", () => Results.Content(Content.HtmlPage("Help", content.Seed.Pages["help"]), "text/html; charset=utf-8"));
app.MapGet("/app/{code}", (string code) => code != content.App.Code ? Results.NotFound() :
    Results.Content(Content.HtmlPage(content.App.Name, "<h1>" + Content.Esc(content.App.Name) + "</h1><p>" + Content.Esc(content.App.Description) + "</p>"), "text/html; charset=utf-8"));
app.MapGet("/issue/{id:int}", (int id) => content.Issue(id) is Issue i
    ? Results.Content(Content.HtmlPage(i.Title, "<h1>" + Content.Esc(i.Title) + "</h1><p>" + Content.Esc(i.Description) + "</p>"), "text/html; charset=utf-8")
    : Results.NotFound());

app.Run();

// ---------------------------------------------------------------- request and reply shapes

class Envelope
{
    [JsonPropertyName("status")] public string Status { get; set; }
    [JsonPropertyName("messages")] public List<string> Messages { get; set; }
    [JsonPropertyName("data")] public object Data { get; set; }
}
class RegisterBody { public string FirstName { get; set; } public string LastName { get; set; } public string Email { get; set; } public string Password { get; set; } public string Gender { get; set; } public int[] PreferedCategories { get; set; } }
class LoginBody { public string Username { get; set; } public string Password { get; set; } }
class PhoneIdentification { public string Id { get; set; } public int PlatformType { get; set; } }
class IssueRef { public int IssueId { get; set; } }
class TransactionList { public List<string> Items { get; set; } }
