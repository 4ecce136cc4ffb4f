// Stand-in for the game's ranking server (the Samurai_*.php pages that WebApi calls): keeps players in
// memory and answers the same plain-text ids/places and JSON ranking lists. Port: setting "port" (default 8080).
using System.Text.Json;

var config = new ConfigurationBuilder().AddEnvironmentVariables().AddCommandLine(args).Build();
RankingServer.Create(config.GetValue("port", 8080)).Run();

public static class RankingServer
{
    const string Prefix = "/kaihatu/samurai/";
    const int PageSize = 30;

    class Player
    {
        public int Id;
        public string Name;
        public long Score;
        public int Slash;
    }

    // Keys kept exactly as the client reads them ("id", "Name", "Score", "Slash"), every value a string.
    static readonly JsonSerializerOptions Json = new();

    public static WebApplication Create(int port)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add($"http://127.0.0.1:{port}");

        var players = new List<Player>();
        var gate = new object();

        // Best first: score descending, ties by id ascending. Call under the lock.
        List<Player> Ordered() => players.OrderByDescending(p => p.Score).ThenBy(p => p.Id).ToList();

        IResult Rows(IEnumerable<Player> list) => Results.Json(list.Select(p => new
        {
            id = p.Id.ToString(),
            Name = p.Name,
            Score = p.Score.ToString(),
            Slash = p.Slash.ToString(),
        }).ToList(), Json);

        app.MapPost(Prefix + "Samurai_idCreate.php", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            lock (gate)
            {
                var player = new Player { Id = players.Count + 1 };
                Update(player, form);
                players.Add(player);
                return Results.Text(player.Id.ToString());
            }
        });

        app.MapPost(Prefix + "Samurai_postRanking.php", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            lock (gate)
            {
                var player = players.Find(p => p.Id.ToString() == form["id"]);
                if (player == null) return Results.Text("-1");
                Update(player, form);
                return Results.Text((Ordered().IndexOf(player) + 1).ToString());
            }
        });

        app.MapGet(Prefix + "Samurai_getRanking.php", () =>
        {
            lock (gate) return Rows(Ordered().Take(PageSize));
        });

        app.MapPost(Prefix + "Samurai_getRankingMy.php", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            lock (gate)
            {
                var ordered = Ordered();
                int place = ordered.FindIndex(p => p.Id.ToString() == form["id"]);
                if (place < 0) return Rows([]);
                // A window of the ranking around the player: from 15 places above it, kept inside the list.
                int start = Math.Max(0, Math.Min(place - 15, ordered.Count - PageSize));
                return Rows(ordered.Skip(start).Take(PageSize));
            }
        });

        return app;
    }

    static void Update(Player player, IFormCollection form)
    {
        player.Name = form["name"].ToString();
        player.Score = long.TryParse(form["score"], out var score) ? score : 0;
        player.Slash = int.TryParse(form["slash"], out var slash) ? slash : 0;
    }
}
