// What clients post to the backend stand-in (users, sessions, bookmarks, statistics, ratings, purchases,
// push registrations), kept in memory and written to <state folder>/state.json after each change.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torritix.Server;

public class UserRecord
{
    [JsonPropertyName("_id")] public string Id { get; set; }
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime DOB { get; set; }
    public int Gender { get; set; } = 2; // 0 m, 1 f, 2 None
    public bool AutoLogin { get; set; }
    public string Provider { get; set; }
    public int AgeRange { get; set; }
    public DateTime LastLoginDate { get; set; }
    public bool RememberCredentials { get; set; }
    public int[] PreferedCategories { get; set; }
    public bool IsLogedIn { get; set; }
}

/// <summary>Kept by the server only, never sent: a salted PBKDF2 hash, or the device id of an auto-login account.</summary>
public class Credential { public string UserId { get; set; } public string PasswordHash { get; set; } public string PasswordSalt { get; set; } public string DeviceId { get; set; } }

public class Session { public string Token { get; set; } public string UserId { get; set; } public DateTime Created { get; set; } }

public class Bookmark
{
    [JsonPropertyName("_id")] public string Id { get; set; }
    public string UserId { get; set; }
    public DateTime Date { get; set; }
    public int IssueId { get; set; }
    public string BookmarkName { get; set; }
    public int PageNumber { get; set; }
    public string BookmarkNote { get; set; }
}

public class StatRecord
{
    public string Kind { get; set; }
    public int IssueId { get; set; }
    public int Page { get; set; }
    public string UserId { get; set; }
    public string AppId { get; set; }
    public string PlatformType { get; set; }
    public string PlatformVersion { get; set; }
    public DateTime Date { get; set; }
}

public class ItemRating
{
    [JsonPropertyName("_id")] public string Id { get; set; }
    public int ItemType { get; set; }
    public string ItemId { get; set; }
    public float SumRatings { get; set; }
    public long CountRatings { get; set; }
}

public class ConsumedItem
{
    public string PurchaseId { get; set; }
    public string ItemId { get; set; }
    public int ItemType { get; set; }
    public DateTime ItemDatePublished { get; set; }
    public DateTime ItemDateAdded { get; set; }
    public DateTime TimeConsumed { get; set; }
    public int PlatformType { get; set; }
}

public class Purchase
{
    public int PID { get; set; }
    [JsonPropertyName("_id")] public string Id { get; set; }
    public string UserId { get; set; }
    public string ProductId { get; set; }
    public string PaymentModelId { get; set; }
    public string TransactionId { get; set; }
    public string Token { get; set; }
    public string Locale { get; set; }
    public DateTime DateAdded { get; set; }
    public DateTime DateModified { get; set; }
    public int ItemType { get; set; }
    public string ItemId { get; set; }
    public List<ConsumedItem> ConsumedItems { get; set; } = new();
    public Product Product { get; set; }
    public ItemPaymentModel PaymentModel { get; set; }
    public bool IsTransfered { get; set; }
}

public class PushRegistration
{
    public string Token { get; set; }
    public string AppId { get; set; }
    public string UserId { get; set; }
    public string UserMode { get; set; }
    public string PlatformType { get; set; }
    public DateTime Date { get; set; }
}

public class State
{
    public List<UserRecord> Users { get; set; } = new();
    public List<Credential> Credentials { get; set; } = new();
    public List<Session> Sessions { get; set; } = new();
    public List<Bookmark> Bookmarks { get; set; } = new();
    public List<StatRecord> Stats { get; set; } = new();
    public List<ItemRating> Ratings { get; set; } = new();
    public List<Purchase> Purchases { get; set; } = new();
    public List<PushRegistration> Push { get; set; } = new();
    public List<Category> Categories { get; set; } = new();
}

public class Store
{
    readonly string file;
    readonly JsonSerializerOptions json;
    public State S { get; }
    public object Lock { get; } = new();

    public Store(string stateDir, JsonSerializerOptions json)
    {
        this.json = json;
        Directory.CreateDirectory(stateDir);
        file = Path.Combine(stateDir, "state.json");
        S = File.Exists(file) ? JsonSerializer.Deserialize<State>(File.ReadAllText(file), json) : new State();
    }

    /// <summary>Writes the state; callers hold Lock.</summary>
    public void Save()
    {
        var tmp = file + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(S, json));
        File.Move(tmp, file, true);
    }

    public static string NewId() => Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();

    public UserRecord UserOf(string token)
    {
        if (string.IsNullOrEmpty(token)) return null;
        var s = S.Sessions.FirstOrDefault(x => x.Token == token);
        return s == null ? null : S.Users.FirstOrDefault(u => u.Id == s.UserId);
    }

    public string OpenSession(UserRecord user)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        S.Sessions.Add(new Session { Token = token, UserId = user.Id, Created = DateTime.UtcNow });
        user.LastLoginDate = DateTime.UtcNow;
        user.IsLogedIn = true;
        return token;
    }

    public static void SetPassword(Credential u, string password)
    {
        var salt = RandomNumberGenerator.GetBytes(16);
        u.PasswordSalt = Convert.ToBase64String(salt);
        u.PasswordHash = Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 20000, HashAlgorithmName.SHA256, 32));
    }

    public static bool CheckPassword(Credential u, string password)
    {
        if (u?.PasswordHash == null || password == null) return false;
        var hash = Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(u.PasswordSalt), 20000, HashAlgorithmName.SHA256, 32);
        return CryptographicOperations.FixedTimeEquals(hash, Convert.FromBase64String(u.PasswordHash));
    }
}
