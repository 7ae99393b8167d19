// Stand-in for the game server: answers the game's login, push-token upload and purchase
// verification on 127.0.0.1, keeping what it learns in memory. It is a billing stand-in too, so no
// purchase is ever paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    // The game's SHStatus and SHTypeIapVerify values.
    private const int statusFailed = 0;
    private const int statusSuccess = 1;
    private const int iapInvalidate = 2;

    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, ulong> uids = new Dictionary<string, ulong>();
    public readonly Dictionary<ulong, string> tokens = new Dictionary<ulong, string>();
    public readonly List<string> answered = new List<string>();

    public GameServer(int port)
    {
        this.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        this.listener.Start();
        Task.Run(this.Serve);
    }

    public static void Main(string[] args)
    {
        int port = (args.Length > 0) ? int.Parse(args[0]) : 17178;
        new GameServer(port);
        Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop()
    {
        this.listener.Close();
    }

    private async Task Serve()
    {
        while (this.listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await this.listener.GetContextAsync();
            }
            catch (Exception) when (!this.listener.IsListening)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Dictionary<string, string> form = body.Split('&').Select(field => field.Split('=', 2))
                .GroupBy(pair => pair[0]).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.First().Length > 1 ? g.First()[1] : ""));
            string reply;
            lock (this.answered)
            {
                reply = this.Answer(context.Request.Url.AbsolutePath, form);
                this.answered.Add(context.Request.Url.AbsolutePath);
                Console.WriteLine(context.Request.Url.AbsolutePath + " " + body + " -> " + (reply ?? "404"));
            }
            context.Response.StatusCode = (reply != null) ? 200 : 404;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply ?? "");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string path, Dictionary<string, string> form)
    {
        string device = form.GetValueOrDefault("deviceid", "");
        string token = form.GetValueOrDefault("token", "");
        ulong user;
        ulong.TryParse(form.GetValueOrDefault("userid", ""), out user);
        switch (path)
        {
            case "/user/login/v1.0":
                if (device == "")
                {
                    return JsonSerializer.Serialize(new { status = statusFailed, message = "no device ID" });
                }
                if (!this.uids.ContainsKey(device))
                {
                    this.uids[device] = (ulong)this.uids.Count + 1;
                }
                var game = new { UID = this.uids[device], Nick = form.GetValueOrDefault("nickname", "") };
                return JsonSerializer.Serialize(new { status = statusSuccess, game, chartboost = new { }, sessionID = Guid.NewGuid().ToString("N") });
            case "/user/iospush/create/v1.0":
                if (token == "" || user == 0)
                {
                    return JsonSerializer.Serialize(new { status = statusFailed, message = "no token or user ID" });
                }
                this.tokens[user] = token;
                return JsonSerializer.Serialize(new { status = statusSuccess });
            case "/goods/androidverify/v1.0":
                return JsonSerializer.Serialize(new { status = statusSuccess, result = iapInvalidate });
            default:
                return null;
        }
    }
}
