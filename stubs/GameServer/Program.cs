// Stand-in for the game's server, which is not rebuilt here: a plain HTTP server on 127.0.0.1
// that answers GET /<name> with its file data/<name>.json (the player, the teams' rankings, the
// seasons, and the team and player finalists of each finished season).
// Usage: GameServer <port>
using System;
using System.IO;
using System.Net;
using System.Text;

var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
var dataFolder = Path.Combine(AppContext.BaseDirectory, "data");
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Prefixes.Add($"http://localhost:{port}/");
listener.Start();
Console.WriteLine($"Game server stand-in listening on http://127.0.0.1:{port}/");

while (true)
{
    var context = listener.GetContext();
    var name = context.Request.Url.AbsolutePath.Trim('/');
    var file = Path.Combine(dataFolder, name + ".json");
    var found = name.Length > 0 && !name.Contains("..") && !name.Contains('/') && File.Exists(file);
    var body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(file) : "{\"error\":\"not found\"}");
    context.Response.StatusCode = found ? 200 : 404;
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
    Console.WriteLine($"GET /{name} {context.Response.StatusCode}");
}
