// The online ranking (WebApi) against the ranking server stand-in, started here on a free port.
using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Xunit;

public class RankingTests : IDisposable
{
    readonly WebApplication server;
    readonly string proxy;

    public RankingTests()
    {
        // Binding port 0 lets the OS choose a free port. The probe is then stopped so the ranking
        // server can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = RankingServer.Create(port);
        // Startup is waited on so the server is listening before the test body runs.
        server.StartAsync().Wait();
        // The game reaches this server through http_proxy, which Game.Start sets from its proxy
        // argument.
        proxy = "http://127.0.0.1:" + port;
    }

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts its own server and stops it
    /// here.
    /// </summary>
    public void Dispose() => server.StopAsync().Wait();

    static Action Player(string name, int best) => () =>
    {
        SaveLoad.MySystemData.setMyname(name);
        SaveLoad.MySystemData.setHighScore(best);
    };

    static string Row(int i, int label) => Game.Get<UILabel>($"List{i}/Label{label}").text;

    [Fact]
    public void Online_ranking_makes_ids_posts_scores_and_lists_every_player_by_score()
    {
        Game.Start("titleStart", Player("Ann", 5), proxy: proxy);
        Game.Run("wait 3");
        // The first player on a fresh server must get id 1 and rank 1.
        Assert.Equal((1, 1), (SaveLoad.MySystemData.getID(), SaveLoad.MySystemData.getRanking()));
        Assert.True(Game.Get<UIButton>("Title/Ranking").enabled);

        Game.Start("titleStart", Player("Ben", 50), proxy: proxy);
        Game.Run("wait 3", "tap Ranking", "wait 6");
        // Ben, with a best of 50, is row 0 of the first list, and the blue 0.2 tint marks it as
        // his own row.
        Assert.Equal(("1", "Ben", 0.2f), (Row(0, 0), Row(0, 1), Game.Get<UILabel>("List0/Label1").color.b));
        Game.Run("tap Top");
        // Ben's listed score is 150, not his best of 50, so the posted value is a computed score.
        Assert.Equal(("Ben", "150", "Ann", "5"), (Row(0, 1), Row(0, 4), Row(1, 1), Row(1, 4)));

        // The rename to Cat must reach the server and replace Ben's name in the top list, leaving
        // Ann second.
        Game.Run("tap Name", "type Cat", "wait 1", "tap Top");
        Assert.Equal(("Cat", "Ann"), (Row(0, 1), Row(1, 1)));
    }

    [Fact]
    public void An_id_the_server_does_not_know_is_replaced_by_a_new_one()
    {
        // Id 99 is unknown to the fresh server, so it must be replaced both in memory and in the
        // save on disk.
        Game.Start("titleStart", () => SaveLoad.MySystemData.setID(99), proxy: proxy);
        Game.Run("wait 3");
        Assert.Equal(1, SaveLoad.MySystemData.getID());
        Assert.Equal(1, ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG).getID());
    }

    [Fact]
    public void With_the_server_down_the_saved_id_rank_and_lists_stay_and_the_game_goes_on()
    {
        // No proxy is given here, so Game.Start falls back to Game.NoServer.
        Game.Start("titleStart", () => { SaveLoad.MySystemData.setID(5); SaveLoad.MySystemData.setRank(3); });
        Game.Run("wait 3");
        Assert.Equal((5, 3), (SaveLoad.MySystemData.getID(), SaveLoad.MySystemData.getRanking()));
        Assert.True(Game.Get<UIButton>("Title/Ranking").enabled);
        Assert.DoesNotContain("EXCEPTION", Game.Output);
    }
}
