// Stand-in for the game's server: host start-up on 127.0.0.1 and the dispatch of every request.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace GameServer;

/// <summary>
/// Starts the stand-in and routes each request by its path ending, so any base path before the
/// endpoint works. Replies use the envelope the client parses: {"error":{...},"data":{...}}.
/// </summary>
public static class ServerHost
{
    delegate JsonObject Handler(State s, Req r);

    static readonly (string Path, bool Secure, Handler Run)[] Endpoints =
    {
        ("accounts/create/email", false, Accounts.CreateEmail),
        ("accounts/login/email", false, Accounts.LoginEmail),
        ("accounts/login/FB", false, Accounts.LoginFacebook),
        ("accounts/login/pwrecovery", false, Accounts.PwRecovery),
        ("accounts/login/associate/FB", true, Accounts.AssociateFacebook),
        ("accounts/update", true, Accounts.Update),
        ("accounts/refresh", true, Accounts.Me),
        ("accounts/inapp/get", true, Accounts.InApp),
        ("accounts/search/nickname", true, Accounts.SearchNickname),
        ("accounts/friend/get", true, Accounts.FriendGet),
        ("accounts/friend/add", true, Accounts.FriendAdd),
        ("accounts/friend/remove", true, Accounts.FriendRemove),
        ("accounts/push", true, Accounts.Push),
        ("accounts/pushlogout", true, Accounts.PushLogout),
        ("questions/get", true, Questions.Get),
        ("spgame/end", true, Games.SpEnd),
        ("game/start/new", true, Games.New),
        ("game/start/defy/accept", true, Games.DefyAccept),
        ("game/start/defy/decline", true, Games.DefyDecline),
        ("game/play/selectFavoriteCategory", true, Games.SelectFavoriteCategory),
        ("game/play/answerQuestions", true, Games.AnswerQuestions),
        ("game/end/finish", true, Games.Finish),
        ("game/end/giveUp", true, Games.GiveUp),
        ("game/get", true, Games.Get),
        ("leaderboard/top", true, Leaderboards.Top),
        ("leaderboard/range", true, Leaderboards.Range),
    };

    /// <summary>
    /// Starts listening on url (host 127.0.0.1; port 0 picks a free port) and returns the running
    /// app; the caller stops it with StopAsync or DisposeAsync.
    /// </summary>
    public static WebApplication Start(string url)
    {
        if (new Uri(url).Host != "127.0.0.1") throw new ArgumentException("The stand-in binds only to 127.0.0.1: " + url);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url);
        var app = builder.Build();
        var state = new State();
        app.Run(ctx => Handle(ctx, state));
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    /// <summary>The bound address, with the real port when 0 was asked for.</summary>
    public static string Address(WebApplication app)
    {
        return app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
    }

    static async Task Handle(HttpContext ctx, State state)
    {
        string path = ctx.Request.Path.Value.Trim('/');
        string name = path.Substring(path.LastIndexOf('/') + 1);
        if (name.Contains('.') || name == "picture")
        {
            await Images.Serve(ctx, name);
            return;
        }
        var endpoint = Endpoints.FirstOrDefault(e => path == e.Path || path.EndsWith("/" + e.Path));
        if (endpoint.Run == null)
        {
            ctx.Response.StatusCode = 404;
            return;
        }
        var r = new Req(ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty);
        JsonObject reply;
        lock (state) reply = Reply(state, endpoint.Secure, endpoint.Run, r);
        ctx.Response.ContentType = "application/json";
        await ctx.Response.WriteAsync(reply.ToJsonString());
    }

    /// <summary>A failure carries its code as the only error key; a minor code comes with the data.</summary>
    static JsonObject Reply(State s, bool secure, Handler run, Req r)
    {
        var error = new JsonObject();
        JsonObject data;
        try
        {
            if (secure) r.Me = s.Authenticate(r);
            data = run(s, r);
            if (r.Minor != null) error[r.Minor] = new JsonObject();
        }
        catch (Fail fail)
        {
            error[fail.Message] = new JsonObject();
            data = new JsonObject();
        }
        return new JsonObject { ["error"] = error, ["data"] = data };
    }
}

static class Program
{
    /// <summary>Takes `--urls URL` or the URL as first argument; default http://127.0.0.1:5080.</summary>
    static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--urls");
        string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
        var app = ServerHost.Start(url);
        Console.WriteLine("Game server stand-in listening on " + ServerHost.Address(app));
        app.WaitForShutdown();
    }
}
