// Stand-in for the messenger's PHP backend, which cannot be had. It serves every path the client
// calls on one host, keeps users, friends, requests, messages, pictures,
// profiles and groups in memory, and reads the users to log in as from seed.json.
// Usage: DorrorelServer <certificate.pem> <key.pem> [seed.json]  (listens on 127.0.0.1:443)
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.RegularExpressions;

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
var certificate = X509Certificate2.CreateFromPemFile(args[0], args[1]);
builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, 443, listen => listen.UseHttps(certificate)));
var app = builder.Build();

var store = new Store(args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "seed.json"));
var gate = new object();

IResult Text(string body) => Results.Text(body, "text/plain");
IResult Json(object value) => Results.Text(JsonSerializer.Serialize(value), "application/json");

// Every path answers on every host; a handler runs under one lock, so the store needs no other.
void Post(string path, Func<Req, IResult> handler) =>
    app.MapPost("/" + path, async (HttpRequest request) =>
    {
        var req = await Req.Read(request);
        lock (gate) { return handler(req); }
    });

void Get(string path, Func<IQueryCollection, IResult> handler) =>
    app.MapGet("/" + path, (HttpRequest request) => { lock (gate) { return handler(request.Query); } });

// ---- Login
Post("Login.php", r => Text(store.Users.TryGetValue(r["Name"], out var u) && u.Password == r["Password"] ? "Success" : "Wrong name or password."));

// ---- One-to-one chat
IEnumerable<Message> Conversation(string user, string contact) =>
    store.Messages.Where(m => (m.Sender == user && m.Receiver == contact) || (m.Sender == contact && m.Receiver == user));

Post("GetMessages.php", r =>
{
    int last = int.TryParse(r["LastMessageID"], out var id) ? id : -1;
    return Json(Conversation(r["ReceiverName"], r["SenderName"]).Where(m => m.Id > last).Select(m => m.ToJson()));
});
Post("GetNewMessages.php", r =>
    Json(new { success = true, messages = Conversation(r["ReceiverName"], r["SenderName"]).Where(m => m.Id > r.Int("LastMessageID")).Select(m => m.ToJson()) }));
Post("DownloadOlderMessage.php", r =>
    Json(new { success = true, messages = Older(Conversation(r["SenderName"], r["ReceiverName"]), r.Int("FirstMessageID")).Select(m => m.ToJson()) }));
Post("SendMessage.php", r =>
{
    if (!store.Users.ContainsKey(r["SenderName"]) || !store.Users.ContainsKey(r["ReceiverName"]))
        return Json(new { status = "error", message = "Unknown sender or receiver." });
    var message = store.AddMessage(r, null, null, r["SenderName"]);
    message.Receiver = r["ReceiverName"];
    return Json(new { status = "success", inserted_id = message.Id.ToString() });
});
Get("GetImage.php", q => Picture(q));
Get("GetImageforGroups.php", q => Picture(q));

IResult Picture(IQueryCollection q)
{
    if (!int.TryParse(q["id"], out int id) || !store.Images.TryGetValue(id, out var bytes))
        return Results.NotFound();
    return Results.Bytes(q["thumbnail"] == "true" ? Png.Thumbnail(bytes, 100) : bytes, "image/png");
}

// The newest twenty messages before the first one the client holds (-1: it holds none).
IEnumerable<Message> Older(IEnumerable<Message> messages, int first) =>
    messages.Where(m => first < 0 || m.Id < first).TakeLast(20);

// ---- Group chat
IEnumerable<Message> Channel(Req r) =>
    store.GroupMessages.Where(m => m.Group == r["GroupName"] && m.Category == r["CategoryName"]);

Post("DownloadGroupChannelMessage.php", r =>
{
    int last = int.TryParse(r["LastMessageID"], out var id) ? id : -1;
    return Json(new { success = true, messages = Channel(r).Where(m => m.Id > last).Select(m => m.ToGroupJson()) });
});
Post("DownloadGroupChannelNewMessage.php", r =>
    Json(new { success = true, messages = Channel(r).Where(m => m.Id > r.Int("LastMessageID")).Select(m => m.ToGroupJson()) }));
Post("DownloadGroupChannelOlderMessage.php", r =>
    Json(new { success = true, messages = Older(Channel(r), r.Int("FirstMessageID")).Select(m => m.ToGroupJson()) }));
Post("UploadGroupChannelMessage.php", r =>
{
    if (!store.Groups.TryGetValue(r["GroupName"], out var group) || !group.Categories.Contains(r["CategoryName"]))
        return Json(new { status = "error", message = "Unknown group or category." });
    if (!group.Members.ContainsKey(r["SenderName"]))
        return Json(new { status = "error", message = "Only members can write in this group." });
    var message = store.AddMessage(r, r["GroupName"], r["CategoryName"], r["SenderName"]);
    return Json(new { status = "success", inserted_id = message.Id.ToString() });
});

// ---- Friends and family
foreach (var (kind, list, accept, decline, cancel, cancelReply, delete, send, field) in new[]
{
    ("Friend", "FriendList.php", "AcceptRequest.php", "DeleteRequest.php", "CancelRequest.php", "SuccessSuccess", "DeleteFriend.php", "SendFriendRequest.php", "FriendName"),
    ("Family", "FamilyList.php", "AcceptFamilyRequest.php", "DeleteFamilyRequest.php", "CancelFamilyRequest.php", "SuccessSuccess removing from OutgoingFamilyRequest", "DeleteFamily.php", "SendFamilyRequest.php", "FamilyName"),
})
{
    var relation = store.Relations[kind];
    var requests = store.Requests[kind];
    string incoming = kind == "Friend" ? "GetFriendRequest.php" : "GetFamilyRequest.php";
    string outgoing = kind == "Friend" ? "GetOutgoingRequest.php" : "GetOutgoingFamilyRequest.php";

    Post(list, r => Json(relation.Where(p => p.A == r["UserName"]).Select(p => new { Name = p.B, ImageData = store.ImageOf(p.B) })));
    Post(incoming, r => Json(requests.Where(p => p.B == r["UserName"]).Select(p => new { Name = p.A })));
    Post(outgoing, r => Json(requests.Where(p => p.A == r["UserName"]).Select(p => new { Name = p.B })));
    Post(send, r =>
    {
        string user = r["UserName"], other = r[field];
        if (!store.Users.ContainsKey(other) || other == user) return Text("No such user.");
        if (relation.Contains(new Pair(user, other))) return Text("Already connected.");
        if (requests.Contains(new Pair(user, other)) || requests.Contains(new Pair(other, user))) return Text("A request is already pending.");
        requests.Add(new Pair(user, other));
        return Text("Success");
    });
    Post(accept, r =>
    {
        if (!requests.Remove(new Pair(r[field], r["UserName"]))) return Text("No such request.");
        relation.Add(new Pair(r["UserName"], r[field]));
        relation.Add(new Pair(r[field], r["UserName"]));
        return Text("Success");
    });
    Post(decline, r => Text(requests.Remove(new Pair(r[field], r["UserName"])) ? "Success" : "No such request."));
    Post(cancel, r => Text(requests.Remove(new Pair(r["UserName"], r[field])) ? cancelReply : "No such request."));
    Post(delete, r =>
    {
        bool removed = relation.Remove(new Pair(r["Name"], r[field]));
        relation.Remove(new Pair(r[field], r["Name"]));
        return Text(removed ? "Success" : "Not in your list.");
    });
}

// ---- Profiles
Post("ImageLoad.php", r => Text(store.ImageOf(r["Name"])));
Post("BannerLoad.php", r => Text(store.Users.TryGetValue(r["Name"], out var u) ? Base64(u.Banner) : ""));
Post("GetUserData.php", r => Json(store.Users.TryGetValue(r["Name"], out var u) ? new[] { u.Profile() } : new Dictionary<string, string>[0]));
Post("UserData.php", r =>
{
    if (!store.Users.TryGetValue(r["Name"], out var u)) return Results.NotFound("Unknown user.");
    foreach (var key in Store.ProfileFields)
        u.Fields[key] = r[key];
    return Text("Success");
});
Post("SaveImage.php", r => store.Users.TryGetValue(r["Name"], out var u) && (u.Image = r.File("image")) != null ? Text("Success") : Results.BadRequest("No user or no image."));
Post("BannerUpload.php", r => store.Users.TryGetValue(r["Name"], out var u) && (u.Banner = r.File("image")) != null ? Text("Success") : Results.BadRequest("No user or no image."));
Post("DeleteUserData.php", r =>
{
    foreach (string name in r.Json.GetProperty("usernames").EnumerateArray().Select(e => e.GetString()))
        store.DeleteUser(name);
    return Text("Success");
});
Post("GetUserDetails.php", r => store.Users.TryGetValue(r["UserName"], out var u)
    ? Json(new Dictionary<string, string> { ["Name"] = u.Name, ["RealName"] = u.Fields["RealName"], ["Country"] = u.Fields["country"], ["City"] = u.Fields["city"], ["Job"] = u.Fields["job"], ["Hobby"] = u.Fields["hobby"] })
    : Results.NotFound("Unknown user."));
Get("SearchConsole.php", q => SearchPeople(q));
Get("SearchConsole1.php", q => SearchPeople(q));

IResult SearchPeople(IQueryCollection q)
{
    string term = q["search"], me = q["username"];
    var found = store.Users.Values.Where(u => u.Name != me && u.Name.Contains(term, StringComparison.OrdinalIgnoreCase)).ToList();
    return found.Count > 0
        ? Json(new { status = "success", data = found.Select(u => new { u.Name, Image = Base64(u.Image) }) })
        : Json(new { status = "error", message = "Nothing found for: " + term });
}

// ---- Groups
Get("GetGroups.php", q => Json(new
{
    groups = store.Groups.Values.Where(g => g.Members.ContainsKey(q["userName"]))
        .Select(g => new { g.GroupName, Members = g.Members.Keys, Image = Base64(g.Image) })
}));
Post("GetGroupCategories.php", r => Json(store.Groups.TryGetValue(r["GroupName"], out var g) ? g.Categories : new List<string>()));
Post("AddGroupCategory.php", r =>
{
    if (!store.Groups.TryGetValue(r["GroupName"], out var g) || !g.Members.ContainsKey(r["UserName"])) return Text("Only members can add categories.");
    if (string.IsNullOrWhiteSpace(r["CategoryName"]) || g.Categories.Contains(r["CategoryName"])) return Text("The category exists already.");
    g.Categories.Add(r["CategoryName"]);
    return Text("Success");
});
Post("GetGroupDetails.php", r =>
{
    if (!store.Groups.TryGetValue(r["GroupName"], out var g)) return Results.NotFound("Unknown group.");
    var details = new Dictionary<string, string>
    {
        ["GroupName"] = g.GroupName,
        ["Founder"] = g.Founder,
        ["Members"] = string.Join(", ", g.Members.Keys),
        ["GroupSlogan"] = g.Field("GroupSlogan"),
        ["Language"] = g.Field("SpokenLanguage"),
    };
    if (g.Image != null) details["Image"] = Base64(g.Image);
    return Json(details);
});
Post("GetGroupData.php", r => Json(store.Groups.TryGetValue(r["GroupName"], out var g) ? new[]
{
    new Dictionary<string, string>
    {
        ["GroupName"] = g.GroupName,
        ["Provenance"] = g.Field("Provenance"),
        ["MultiCulti"] = g.Field("MultiCulti") == "1" ? "MultiCulti" : "",
        ["Language"] = g.Field("SpokenLanguage"),
        ["FoundingIdea"] = g.Field("FoundingIdea"),
        ["GroupSlogan"] = g.Field("GroupSlogan"),
        ["Privat"] = g.IsPrivate ? "Privat" : "Public",
        ["AboutTheGroup"] = g.Field("AboutTheGroup"),
        ["DateOfFoundation"] = g.Field("DateOfFoundation"),
    }
} : new Dictionary<string, string>[0]));
Post("GetGroupImage.php", r => Text(store.Groups.TryGetValue(r["GroupName"], out var g) ? Base64(g.Image) : ""));
Post("GroupBannerLoad.php", r => Text(store.Groups.TryGetValue(r["GroupName"], out var g) ? Base64(g.Banner) : ""));
Post("GroupList.php", r =>
{
    string name = r["GroupName"], founder = r["Founder"];
    if (string.IsNullOrWhiteSpace(name) || !store.Users.ContainsKey(founder)) return Text("error: group name and founder are needed");
    if (!store.Groups.TryGetValue(name, out var g))
    {
        g = store.Groups[name] = new Group { GroupName = name, Founder = founder };
        g.Members[founder] = "Founder";
        g.Categories.Add("General");
    }
    else if (g.Founder != founder)
    {
        return Text("error: only the founder can change the group");
    }
    foreach (var property in r.Json.EnumerateObject())
        g.Fields[property.Name] = property.Value.ToString();
    return Text("success");
});
Post("GroupSaveImage.php", r => store.Groups.TryGetValue(r["GroupName"], out var g) && (g.Image = r.File("image")) != null ? Text("success") : Results.BadRequest("No group or no image."));
Post("GroupBannerUpload.php", r => store.Groups.TryGetValue(r["GroupName"], out var g) && (g.Banner = r.File("banner")) != null ? Text("success") : Results.BadRequest("No group or no banner."));
Post("DeleteGroup.php", r =>
{
    if (!store.Groups.TryGetValue(r["GroupName"], out var g)) return Json(new { status = "Error", message = "Unknown group." });
    if (g.Founder != r["Founder"]) return Json(new { status = "Error", message = "Only the founder can delete the group." });
    store.Groups.Remove(g.GroupName);
    store.GroupMessages.RemoveAll(m => m.Group == g.GroupName);
    return Json(new { status = "Success" });
});
Post("IsMemberOfGroup.php", r =>
{
    string user = r["username"] ?? r["userName"];
    string role = store.Groups.TryGetValue(r["group"] ?? r["groupName"], out var g) && g.Members.TryGetValue(user, out var found) ? found : "NotMember";
    return Json(new { status = role, message = role == "NotMember" ? user + " is not a member." : user + " is " + role + "." });
});
Post("AddMeToGroup.php", r =>
{
    if (!store.Groups.TryGetValue(r["GroupName"], out var g)) return Results.NotFound("Unknown group.");
    // A private group takes only those it invited.
    if (g.IsPrivate && !g.Invites.Remove(r["UserName"]) && !g.Members.ContainsKey(r["UserName"])) return Results.Text("This group takes members by invitation only.", statusCode: 403);
    g.Members.TryAdd(r["UserName"], "Member");
    return Text("Success");
});
Post("DeleteMeFromGroup.php", r =>
{
    string user = r["UserName"];
    if (!store.Groups.TryGetValue(r["GroupName"], out var g) || !g.Members.TryGetValue(user, out var role))
        return Json(new { status = "Error", message = user + " is not a member of this group." });
    if (role == "Founder") return Json(new { status = "Is Founder", message = "The founder cannot leave the group." });
    g.Members.Remove(user);
    return Json(new { status = "Success" });
});
Get("GroupSearchConsole.php", q =>
{
    string term = q["search"];
    var found = store.Groups.Values.Where(g => !g.IsPrivate && g.GroupName.Contains(term, StringComparison.OrdinalIgnoreCase)).ToList();
    return found.Count > 0
        ? Json(new { status = "success", data = found.Select(g => new { g.GroupName, Image = Base64(g.Image) }) })
        : Json(new { status = "error", message = "Nothing found for: " + term });
});
Post("AddGroupInvite.php", r =>
{
    if (!store.Groups.TryGetValue(r["group"], out var g) || !store.Users.ContainsKey(r["username"])) return Text("error: unknown group or user");
    g.Invites.Add(r["username"]);
    return Text("success");
});
Post("RemoveGroupInvite.php", r =>
    Text(store.Groups.TryGetValue(r["group"], out var g) && g.Invites.Remove(r["username"]) ? "success" : "error: no such invitation"));

app.Run();

static string Base64(byte[] bytes) => bytes == null ? "" : Convert.ToBase64String(bytes);

/// <summary>One request's fields: form fields, or the top-level values of a JSON body.</summary>
class Req
{
    private readonly Dictionary<string, string> fields = new(StringComparer.OrdinalIgnoreCase);
    private IFormFileCollection files;
    public JsonElement Json { get; private set; }

    public static async Task<Req> Read(HttpRequest request)
    {
        var req = new Req();
        if (request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            foreach (var field in form) req.fields[field.Key] = field.Value;
            req.files = form.Files;
        }
        else
        {
            req.Json = (await JsonDocument.ParseAsync(request.Body)).RootElement;
            foreach (var property in req.Json.EnumerateObject())
                req.fields[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.ToString();
        }
        return req;
    }

    public string this[string name] => fields.TryGetValue(name, out var value) ? value : null;

    public int Int(string name) => int.TryParse(this[name], out var value) ? value : -1;

    public IEnumerable<(string, byte[])> Files() => (files ?? Enumerable.Empty<IFormFile>()).Select(f => (f.Name, File(f.Name)));

    public byte[] File(string name)
    {
        var file = files?.GetFile(name);
        if (file == null) return null;
        using var buffer = new MemoryStream();
        file.CopyTo(buffer);
        return buffer.ToArray();
    }
}

record Pair(string A, string B);

class User
{
    public string Name, Password;
    public byte[] Image, Banner;
    public Dictionary<string, string> Fields = new();

    public Dictionary<string, string> Profile() => new()
    {
        ["Name"] = Name,
        ["RealName"] = Fields["RealName"],
        ["Country"] = Fields["country"],
        ["City"] = Fields["city"],
        ["Birthday"] = Fields["birthday"],
        ["About"] = Fields["about"],
        ["Hobby"] = Fields["hobby"],
        ["Band1"] = Fields["band1"],
        ["Band2"] = Fields["band2"],
        ["Band3"] = Fields["band3"],
        ["Job"] = Fields["job"],
        ["CatsAndDogs"] = Fields["catsAndDogs"],
    };
}

class Group
{
    public string GroupName, Founder;
    public byte[] Image, Banner;
    public Dictionary<string, string> Fields = new();
    public Dictionary<string, string> Members = new();
    public List<string> Categories = new();
    public HashSet<string> Invites = new();

    public string Field(string name) => Fields.TryGetValue(name, out var value) ? value : "";
    public bool IsPrivate => Field("Privat") == "1";
}

class Message
{
    public int Id;
    public string Sender, Receiver, Group, Category, Text, Timestamp;
    public List<int> ImageIds = new();

    public object ToJson() => new { MessageID = Id, Timestamp, SenderName = Sender, MessageText = Text, ImageIDs = ImageIds };

    public object ToGroupJson() => new { MessageID = Id, Timestamp, MemberName = Sender, GroupName = Group, CategoryName = Category, MessageText = Text, ImageIDs = ImageIds };
}

class Store
{
    public static readonly string[] ProfileFields = { "RealName", "country", "city", "birthday", "about", "hobby", "band1", "band2", "band3", "job", "catsAndDogs" };

    public Dictionary<string, User> Users = new();
    public Dictionary<string, HashSet<Pair>> Relations = new() { ["Friend"] = new(), ["Family"] = new() };
    public Dictionary<string, HashSet<Pair>> Requests = new() { ["Friend"] = new(), ["Family"] = new() };
    public List<Message> Messages = new();
    public List<Message> GroupMessages = new();
    public Dictionary<int, byte[]> Images = new();
    public Dictionary<string, Group> Groups = new();
    private int nextMessageId = 1, nextImageId = 1;

    public Store(string seedFile)
    {
        foreach (var seed in JsonDocument.Parse(File.ReadAllText(seedFile)).RootElement.EnumerateArray())
        {
            var user = new User { Name = seed.GetProperty("Name").GetString(), Password = seed.GetProperty("Password").GetString() };
            foreach (var key in ProfileFields)
                user.Fields[key] = seed.TryGetProperty(char.ToUpper(key[0]) + key.Substring(1), out var value) ? value.GetString() : "";
            Users[user.Name] = user;
        }
    }

    public string ImageOf(string name) => Users.TryGetValue(name, out var u) && u.Image != null ? Convert.ToBase64String(u.Image) : "";

    /// <summary>
    /// Stores the message's pictures under ids unique on this server and writes those ids into
    /// its [IMAGE_ID_n] markers, where n numbered the picture within the message.
    /// </summary>
    public Message AddMessage(Req r, string group, string category, string sender)
    {
        var message = new Message { Id = nextMessageId++, Sender = sender, Group = group, Category = category, Timestamp = r["Timestamp"] };
        var ids = new Dictionary<string, int>();
        foreach (var (field, picture) in r.Files())
        {
            var part = Regex.Match(field, @"^images\[(\d+)\]$");
            if (part.Success)
            {
                ids[part.Groups[1].Value] = nextImageId;
                Images[nextImageId++] = picture;
            }
        }
        message.Text = Regex.Replace(r["MessageText"] ?? "", @"\[IMAGE_ID_(\d+)\]", m => ids.TryGetValue(m.Groups[1].Value, out int id) ? $"[IMAGE_ID_{id}]" : m.Value);
        message.ImageIds.AddRange(ids.Values);
        (group == null ? Messages : GroupMessages).Add(message);
        return message;
    }

    public void DeleteUser(string name)
    {
        Users.Remove(name);
        foreach (var set in Relations.Values.Concat(Requests.Values))
            set.RemoveWhere(p => p.A == name || p.B == name);
        foreach (var group in Groups.Values)
            group.Members.Remove(name);
    }
}

/// <summary>
/// Makes the reduced copy of a picture for thumbnail=true: decodes an 8-bit PNG, scales it so its
/// longer side is at most the given size and encodes it again. Any other picture is returned as it is.
/// </summary>
static class Png
{
    public static byte[] Thumbnail(byte[] png, int maxSide)
    {
        try
        {
            var (width, height, rgba) = Decode(png);
            if (width <= maxSide && height <= maxSide) return png;
            double scale = (double)maxSide / Math.Max(width, height);
            int w = Math.Max(1, (int)(width * scale)), h = Math.Max(1, (int)(height * scale));
            var small = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    Array.Copy(rgba, ((int)(y / scale) * width + (int)(x / scale)) * 4, small, (y * w + x) * 4, 4);
            return Encode(w, h, small);
        }
        catch (Exception)
        {
            return png;
        }
    }

    private static (int, int, byte[]) Decode(byte[] png)
    {
        int width = 0, height = 0, colorType = 0;
        var data = new MemoryStream();
        byte[] palette = null;
        for (int pos = 8; pos < png.Length;)
        {
            int length = ReadInt(png, pos);
            string type = System.Text.Encoding.ASCII.GetString(png, pos + 4, 4);
            if (type == "IHDR")
            {
                width = ReadInt(png, pos + 8);
                height = ReadInt(png, pos + 12);
                colorType = png[pos + 17];
                if (png[pos + 16] != 8 || png[pos + 20] != 0) throw new NotSupportedException();
            }
            else if (type == "PLTE") palette = png[(pos + 8)..(pos + 8 + length)];
            else if (type == "IDAT") data.Write(png, pos + 8, length);
            pos += length + 12;
        }
        int channels = colorType switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => throw new NotSupportedException() };
        using var inflate = new System.IO.Compression.ZLibStream(new MemoryStream(data.ToArray()), System.IO.Compression.CompressionMode.Decompress);
        var raw = new MemoryStream();
        inflate.CopyTo(raw);
        byte[] bytes = raw.ToArray();
        int stride = width * channels;
        var rows = new byte[height * stride];
        for (int y = 0; y < height; y++)
        {
            int filter = bytes[y * (stride + 1)];
            for (int i = 0; i < stride; i++)
            {
                int a = i >= channels ? rows[y * stride + i - channels] : 0;
                int b = y > 0 ? rows[(y - 1) * stride + i] : 0;
                int c = i >= channels && y > 0 ? rows[(y - 1) * stride + i - channels] : 0;
                int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                int predictor = filter switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c, _ => 0 };
                rows[y * stride + i] = (byte)(bytes[y * (stride + 1) + 1 + i] + predictor);
            }
        }
        var rgba = new byte[width * height * 4];
        for (int i = 0; i < width * height; i++)
        {
            byte[] px = colorType switch
            {
                0 => new[] { rows[i], rows[i], rows[i], (byte)255 },
                2 => new[] { rows[i * 3], rows[i * 3 + 1], rows[i * 3 + 2], (byte)255 },
                3 => new[] { palette[rows[i] * 3], palette[rows[i] * 3 + 1], palette[rows[i] * 3 + 2], (byte)255 },
                4 => new[] { rows[i * 2], rows[i * 2], rows[i * 2], rows[i * 2 + 1] },
                _ => rows[(i * 4)..(i * 4 + 4)],
            };
            px.CopyTo(rgba, i * 4);
        }
        return (width, height, rgba);
    }

    private static byte[] Encode(int width, int height, byte[] rgba)
    {
        var raw = new MemoryStream();
        for (int y = 0; y < height; y++)
        {
            raw.WriteByte(0);
            raw.Write(rgba, y * width * 4, width * 4);
        }
        var compressed = new MemoryStream();
        using (var deflate = new System.IO.Compression.ZLibStream(compressed, System.IO.Compression.CompressionLevel.Optimal, true))
            deflate.Write(raw.ToArray());
        var header = new byte[13];
        WriteInt(header, 0, width);
        WriteInt(header, 4, height);
        header[8] = 8;
        header[9] = 6;
        var output = new MemoryStream();
        output.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        WriteChunk(output, "IHDR", header);
        WriteChunk(output, "IDAT", compressed.ToArray());
        WriteChunk(output, "IEND", new byte[0]);
        return output.ToArray();
    }

    private static void WriteChunk(Stream output, string type, byte[] data)
    {
        var chunk = new byte[data.Length + 12];
        WriteInt(chunk, 0, data.Length);
        System.Text.Encoding.ASCII.GetBytes(type).CopyTo(chunk, 4);
        data.CopyTo(chunk, 8);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < chunk.Length - 4; i++)
        {
            crc ^= chunk[i];
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        WriteInt(chunk, chunk.Length - 4, (int)~crc);
        output.Write(chunk);
    }

    private static int ReadInt(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

    private static void WriteInt(byte[] b, int i, int v)
    {
        b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
    }
}
