// Stand-in for the game's server: serves the players file on 127.0.0.1 for WWWManager.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public static class Server
    {
        public static HttpListener Start(int port, string playersFile)
        {
            var players = JsonNode.Parse(File.ReadAllText(playersFile)).AsArray();
            var portrait = Path.Combine(Path.GetDirectoryName(playersFile), "portrait.png");
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; } // the listener was stopped
                    try { Handle(ctx, players, portrait); }
                    catch (Exception) { ctx.Response.StatusCode = 500; }
                    finally { ctx.Response.Close(); }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Handle(HttpListenerContext ctx, JsonArray players, string portrait)
        {
            var path = ctx.Request.Url.AbsolutePath;
            var query = ctx.Request.QueryString;
            var response = ctx.Response;
            string body = null, type = "application/json";
            if (path == "/opponent")
            {
                var others = players.Where(p => (string)p["userID"] != query["user"]).ToList();
                body = others.Count == 0 ? null : others[Random.Shared.Next(others.Count)].ToJsonString();
            }
            else if (path == "/season")
            {
                var ladder = DateTime.Today.AddDays(1);
                while (ladder.DayOfWeek != DayOfWeek.Monday) ladder = ladder.AddDays(1);
                var newbie = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
                body = $"{ladder:yyyy-MM-dd HH:mm:ss}\n{newbie:yyyy-MM-dd HH:mm:ss}";
                type = "text/plain";
            }
            else if (path == "/user")
            {
                body = players.FirstOrDefault(p => (string)p["userID"] == query["id"])?.ToJsonString();
            }
            else if (path.StartsWith("/portrait/"))
            {
                response.ContentType = "image/png";
                var png = File.ReadAllBytes(portrait);
                response.OutputStream.Write(png, 0, png.Length);
                return;
            }
            if (body == null)
            {
                response.StatusCode = 404;
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentType = type + "; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "players.json");
            Start(port, file);
            Console.WriteLine($"Game server on http://127.0.0.1:{port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
