// Replacement for the Twitter API, served on this machine from a posts file.
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

public static class TwitterApi
{
    public static string Serve(string postsPath)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var root = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(root + "/");
        listener.Start();
        Task.Run(async () => { while (true) Answer(await listener.GetContextAsync(), postsPath, root); });
        return root;
    }

    /// <summary>
    /// Twitter's API requires authentication; this stub ignores the Authorization header.
    /// </summary>
    static void Answer(HttpListenerContext context, string postsPath, string root)
    {
        var file = JObject.Parse(File.ReadAllText(postsPath));
        var query = context.Request.QueryString;
        var path = context.Request.Url.AbsolutePath;
        // Twitter's search knows operators such as from:; here only has:images is one, and other
        // words match as case-insensitive substrings.
        var words = query["query"]?.Split(' ');
        var posts = file["posts"].Where(post => words.All(word => word == "has:images" ? post["picture"] != null
            : ((string)post["text"]).ToLower().Contains(word.ToLower())));
        var user = file["users"].FirstOrDefault(u => (string)u["id"] == query["user_id"]);
        var picture = Path.GetDirectoryName(Path.GetFullPath(postsPath)) + path;
        object reply = path switch
        {
            "/2/tweets/search/recent" => new
            {
                data = posts.OrderByDescending(post => (DateTime)post["created_at"]).Select(post => new { text = post["text"], author_id = post["author_id"], attachments = new { media_keys = new[] { post["id"] } } }),
                includes = new { media = posts.Select(post => new { media_key = post["id"], url = root + "/" + post["picture"] }) }
            },
            "/1.1/users/show.json" when user != null => new { screen_name = user["screen_name"], profile_image_url_https = root + "/" + user["picture"] },
            _ => null
        };
        var body = reply != null ? System.Text.Encoding.UTF8.GetBytes(JObject.FromObject(reply).ToString()) : File.Exists(picture) ? File.ReadAllBytes(picture) : null;
        if (body == null) context.Response.StatusCode = 404;
        context.Response.Close(body ?? [], false);
    }
}
