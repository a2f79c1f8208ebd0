// Stand-in for the game's server: images.json and blank placeholder images for the image downloads, and for
// Facebook's profile pictures (<id>/picture).
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Lists one question image per world (3, 5, 7, and None for multiplayer) and topic (1-3) and three library
/// pictures per world; every listed file is the same blank 1x1 PNG.
/// </summary>
static class Images
{
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    static readonly int[] Worlds = { 3, 5, 7 };
    static readonly JsonObject Index = new JsonObject
    {
        ["QuestionImages"] = new JsonArray(Worlds.Prepend(1).SelectMany(w => Enumerable.Range(1, 3), (w, t) => (JsonNode)new JsonObject { ["WorldID"] = w, ["TopicID"] = t, ["File"] = $"q_{w}_{t}.png" }).ToArray()),
        ["LibraryImages"] = new JsonArray(Worlds.SelectMany(w => Enumerable.Range(1, 3), (w, n) => (JsonNode)new JsonObject { ["Thumb"] = $"lib_{w}_{n}_thumb.png", ["Large"] = $"lib_{w}_{n}.png", ["WorldID"] = w }).ToArray()),
    };
    static readonly HashSet<string> Files = Index.SelectMany(list => list.Value.AsArray())
        .SelectMany(e => e.AsObject().Where(p => p.Key is "File" or "Thumb" or "Large").Select(p => p.Value.ToString())).ToHashSet();

    public static async Task Serve(HttpContext ctx, string name)
    {
        if (name == "images.json")
        {
            ctx.Response.ContentType = "application/json";
            await ctx.Response.WriteAsync(Index.ToJsonString());
        }
        else if (Files.Contains(name) || name == "picture")
        {
            ctx.Response.ContentType = "image/png";
            await ctx.Response.Body.WriteAsync(Png);
        }
        else ctx.Response.StatusCode = 404;
    }
}
