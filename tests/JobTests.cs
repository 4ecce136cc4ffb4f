// One test for each part of the game as a player meets it, through host/'s scenes and commands.
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Reads the stage's current scene afresh on each call, so a condition passed to Game.Until
    /// sees changes made between frames.
    /// </summary>
    static StageManager.STAGE_SCENE Stage => StageManager.main.getScene();

    [Fact]
    public void Logo_fades_in_with_its_sound_then_play_fades_and_opens_the_title_menu()
    {
        Game.Start("logo");
        Game.Run("wait 2");
        // Two seconds into the logo scene the logo's alpha must lie between 0.55 and 0.65, which
        // means it is partway through its fade-in.
        Assert.InRange(Game.Get<tk2dSprite>("Logo").color.a, 0.55f, 0.65f);
        // Game.Until runs 60 frames per second of game time, so this allows at most 300 frames for
        // the switch to the play scene.
        Game.Until(() => Engine.Scene == "play", 5);
        Assert.Contains("sound: logo", Game.Output);
        Game.Run("wait 1");
        // One second after play starts, the Fead sprite must already be below full alpha. This is
        // how the test sees that the fade has begun.
        Assert.True(Game.Get<UISprite>("Fead").color.a < 1);
        Game.Until(() => Engine.Scene == "titleStart", 6);
    }

    [Fact]
    public void Title_menu_makes_a_save_opens_the_curtain_and_greys_Ranking_without_a_server_id()
    {
        Game.Start("titleStart");
        Game.Run("wait 3");
        // Game.Start points http_proxy at Game.NoServer, so a fresh save is expected to keep the
        // id -1.
        Assert.Equal(-1, SaveLoad.MySystemData.getID());
        Assert.True(Game.Obj("UI Root/Title").activeSelf);
        Assert.False(Game.Obj("LeftTare").activeSelf);
        Assert.Contains("sound: kaze", Game.Output);
        Assert.All(new[] { "Chicken0", "Chicken1", "Chicken2" }, c => Assert.False(Game.Obj(c).activeSelf));
        // Without a server id, the Ranking button must be both disabled and drawn at half alpha.
        Assert.False(Game.Get<UIButton>("Title/Ranking").enabled);
        Assert.Equal(0.5f, Game.Get<UISprite>("Title/Ranking").color.a);
        // The Samurai sprite name is sampled and compared half a second later. This only checks
        // that the animation steps, not which frame it shows.
        string step = Game.SpriteOf("Samurai");
        Game.Run("wait 0.5");
        Assert.NotEqual(step, Game.SpriteOf("Samurai"));
    }

    [Fact]
    public void Start_after_the_first_play_slashes_the_button_and_activates_the_battle()
    {
        // The save action runs before the scene loads, so one play is already counted and Start is
        // not taken as the first play. RuleTests covers the first-play case.
        Game.Start("titleStart", () => SaveLoad.MySystemData.addPlayNum());
        Game.Run("wait 3", "tap Start", "wait 2.5");
        Assert.False(Game.Obj("UI Root/Help").activeSelf);
        Assert.Contains("sound: title", Game.Output);
        // Start at alpha 0 after 2.5 s is what the test takes as the slashed button being gone.
        Assert.Equal(0, Game.Get<UISprite>("Title/Start").color.a);
        // Scene "title" is the battle scene (Game.Battle starts there), while titleStart is the
        // title menu.
        Game.Until(() => Engine.Scene == "title", 5);
    }

    [Fact]
    public void Help_pages_change_by_their_numbers_Back_closes_it_and_Start_goes_to_the_game()
    {
        Game.Start("titleStart");
        Game.Run("wait 3", "tap Help", "wait 0.1", "tap Page3");
        Assert.Contains("gages", Game.Get<UILabel>("HelpText").text);
        Assert.Equal("tutorial_title3", Game.SpriteOf("Help/Number"));
        Assert.True(Game.Obj("HelpObj3").activeSelf);
        Assert.False(Game.Obj("HelpObj1").activeSelf);
        // After Back the Help panel must be inactive. Reopening it and tapping HelpStart then
        // leads to the battle scene.
        Game.Run("tap HelpBack", "wait 1");
        Assert.False(Game.Obj("UI Root/Help").activeSelf);
        Game.Run("tap Help", "wait 0.1", "tap HelpStart");
        Game.Until(() => Engine.Scene == "title", 5);
    }

    [Fact]
    public void Battle_tapping_the_lit_stance_kills_the_targeted_enemy()
    {
        string lit = Game.Battle();
        EnemyMove target = BattleManager.main.getTargetEnemyNear();
        // Battle returns the lit button, for example "Tuki". The targeted enemy's bubble must then
        // show fukidasi_tuki, which ties that button to the enemy.
        Assert.Equal("fukidasi_" + lit.ToLower(), target.transform.FindChild("Hukidasi").GetComponent<tk2dSprite>().CurrentSpriteName);
        Game.Run("tap " + lit, "wait 1.5");
        Assert.True(target.getDead());
        Assert.Equal(1, BattleManager.main.getEnemyDead());
        // Kill digits are sprites named num_N with Digit0 the ones place, so one kill reads num_1.
        Assert.Equal("num_1", Game.SpriteOf("GameUI/Kills/Digit0"));
        // Either the slash text object or an ori_ sound in the output passes this check.
        Assert.True(Game.Obj("Slash_Moji0").activeSelf || Game.Output.Contains("sound: ori_"));
        // A kill must add to the first SP gauge, whose value the UISlider stub clamps to 0..1.
        Assert.True(Game.Get<UISlider>("SpGauge0").value > 0);
    }

    [Fact]
    public void Ougi_a_full_SP_gauge_dashes_through_the_enemies_and_the_battle_goes_on()
    {
        Game.Battle();
        Game.Run("wait 1");
        PlayerMove player = BattleManager.main.getPlayer();
        float x = player.getX();
        // No frame runs between lifeUp and the check, so the special stage must begin within this
        // call.
        BattleManager.main.lifeUp(0, 1);
        Assert.Equal(StageManager.STAGE_SCENE.BATTLE_SPECIAL, Stage);
        Assert.True(Game.Obj("OugiUI").activeSelf);
        Game.Until(() => Stage == StageManager.STAGE_SCENE.BATTLE_SCENE, 8);
        // The dash must carry the player more than 600 units to the right within the 8 s allowed.
        Assert.True(player.getX() > x + 600);
        Assert.True(BattleManager.main.getEnemyDead() > 0);
        Assert.Contains("sound: ori_special", Game.Output);
    }

    [Fact]
    public void Game_over_an_enemy_left_alone_kills_the_player_and_the_result_opens()
    {
        Game.Battle();
        // With no taps, the battle must reach BATTLE_END within 15 s, which is 900 frames.
        Game.Until(() => Stage == StageManager.STAGE_SCENE.BATTLE_END, 15);
        Game.Run("wait 0.1");
        // A tenth of a second after the end, game time must be frozen.
        Assert.Equal(0, Time.timeScale);
        Game.Until(() => Game.Obj("EndUI").activeSelf, 3);
        Assert.Contains("sound: ori_gameover", Game.Output);
        Game.Until(() => Stage == StageManager.STAGE_SCENE.RESULT, 6);
        Assert.True(Game.Obj("ResultUI").activeSelf);
        Assert.False(Game.Obj("GameUI").activeSelf);
    }

    /// <summary>
    /// A tap on Pause, the Escape key and the bare pause command must all lead to the same menu
    /// state.
    /// </summary>
    [Theory]
    [InlineData("tap Pause")]
    [InlineData("key Escape")]
    [InlineData("pause")]
    public void Pause_opens_the_menu_halts_the_enemies_and_Return_resumes(string pause)
    {
        Game.Battle();
        Game.Run("wait 2.5", pause, "wait 0.1");
        Assert.True(Game.Obj("MenuUI").activeSelf);
        Assert.Equal(StageManager.STAGE_SCENE.MENU_END, Stage);
        EnemyMove enemy = BattleManager.main.getTargetEnemyNear();
        float x = enemy.getX();
        Game.Run("wait 2");
        // Exact equality holds only if the enemy does not move at all during 2 s of paused frames.
        Assert.Equal(x, enemy.getX());
        Game.Run("tap Return", "wait 0.5");
        Assert.False(Game.Obj("MenuUI").activeSelf);
        // Enemies move towards lower x, as the other battle tests also expect, so a smaller x
        // after Return shows that movement resumed.
        Assert.True(enemy.getX() < x);
    }

    [Fact]
    public void Result_counts_the_kills_marks_the_best_saves_and_shares()
    {
        // Five plays are saved beforehand, so the saved play count must be 6 after this battle.
        string lit = Game.Battle(() => { for (int i = 0; i < 5; i++) SaveLoad.MySystemData.addPlayNum(); });
        // One tap kills once, and the battle is then left to end on its own, so the result holds
        // exactly one kill.
        Game.Run("tap " + lit);
        Game.Until(() => Stage == StageManager.STAGE_SCENE.RESULT, 30);
        Game.Until(() => Game.Obj("ResultUI/Buttons").activeSelf, 20);
        Assert.Equal("num_1", Game.SpriteOf("ResultUI/Kills/Digit0"));
        Assert.True(Game.Obj("HighScore").activeSelf);
        Assert.Equal("rankname_011", Game.SpriteOf("Rank1"));
        Assert.True(Game.Obj("Review").activeSelf);
        // getDeadVoicePar(true) gives the collected cries. The before and after digits must read 0
        // and that count.
        int cries = SaveLoad.MySystemData.getDeadVoicePar(true);
        Assert.True(cries >= 1);
        Assert.Equal(("num_0", "num_" + cries), (Game.SpriteOf("DeadBefore/Digit0"), Game.SpriteOf("DeadAfter/Digit0")));
        var saved = ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG);
        // The save on disk is read back apart from the in-memory data: best 1, deaths 1, and plays
        // 6 (5 given plus this one).
        Assert.Equal((1, 1, 6), (saved.getHighScore(), saved.getDeadNum(), saved.getPlayNum()));

        Game.Run("tap Twitter");
        // The tweet text uses + for spaces and reports the single kill.
        Assert.Contains("open URL: https://twitter.com/intent/tweet?text=Sword+Battle+Samurai+!+1+Kill", Game.Output);
        Game.Run("wait 2.1");
        // Game.Start turns voice fever off, so fever being on here must come from the result
        // screen.
        Assert.True(samuraiLib.getVoiceFeaver());
        Assert.True(Game.Obj("DeadBurst").activeSelf);

        // Keeping the old instance lets the test see a new StageManager built after the reload.
        StageManager old = StageManager.main;
        // Retry is tapped before End, so the scene that returns is title (the battle), not the
        // titleStart menu that End alone reaches in RuleTests.
        Game.Run("tap Retry", "tap End");
        Game.Until(() => StageManager.main != old && StageManager.main != null, 6);
        Assert.Equal("title", Engine.Scene);
    }

    [Fact]
    public void Death_cry_list_shows_the_completion_and_46_rows_with_collected_cries_in_yellow()
    {
        // Cries 0, 2, 4 … 44 are added, which is 23 of them.
        Game.Start("titleStart", () => { for (int i = 0; i < 23; i++) SaveLoad.MySystemData.addDeadVoice(i * 2); });
        Game.Run("wait 3", "tap DeadVoice", "wait 5");
        Assert.Equal(new[] { "num_0", "num_1" }, new[] { "Digit0", "Digit1" }.Select(d => Game.SpriteOf("Percent/" + d)));
        // Only rows active in the hierarchy count, so inactive objects whose names start with List
        // are left out.
        Assert.Equal(46, Engine.Live.Count(g => g.name.StartsWith("List") && g.activeInHierarchy));
        var collected = Game.Get<UILabel>("List0/Label0");
        // Row 0 holds cries 0 and 1. Label0 is cry 0, which was added and shows with blue 0.
        // Label1 is cry 1, which was skipped and shows ???? with red 0.5.
        Assert.Equal(("あうっ", 0f), (collected.text, collected.color.b));
        var missing = Game.Get<UILabel>("List0/Label1");
        Assert.Equal(("????", 0.5f), (missing.text, missing.color.r));
        Game.Run("tap Back", "wait 3");
        Assert.True(Game.Obj("UI Root/Title").activeSelf);
        Assert.False(Game.Obj("UI Root/DeadVoice").activeSelf);
    }

    [Fact]
    public void Ranking_screen_shows_the_player_both_lists_and_the_score_detail()
    {
        Game.Start("titleStart", () =>
        {
            SaveLoad.MySystemData.setID(7);
            SaveLoad.MySystemData.setMyname("Ann");
            SaveLoad.MySystemData.setHighScore(30);
            SaveLoad.MySystemData.setRank(2);
            var me = new SaveSystemData.RANKING { id = 7, name = "Ann", score = 90, rank = 2, Slash = 30 };
            var top = new SaveSystemData.RANKING { id = 3, name = "Top", score = 500, rank = 1, Slash = 200 };
            // Both lists get the same 30 entries: the top player, the player, then 28 blanks with
            // id -1.
            var list = new[] { top, me }.Concat(Enumerable.Range(0, 28).Select(i => new SaveSystemData.RANKING { id = -1, name = "" })).ToArray();
            SaveLoad.MySystemData.setMyRanking(list);
            SaveLoad.MySystemData.setTopRanking(list);
        });
        Game.Run("wait 3", "tap Ranking", "wait 6");
        // The name and kill labels come from the saved name and best of 30, not from the score of
        // 90 in the list entry.
        Assert.Equal(new[] { "Ann", "30 Kill", "ヌケサク" }, new[] { "NameLabel", "KillLabel", "TitleLabel" }.Select(l => Game.Get<UILabel>(l).text));
        Assert.Equal("Ann", Game.Get<UILabel>("List1/Label1").text);
        // Row 1, the player's own entry, is tinted with blue 0.2, while other rows keep blue 1.
        Assert.Equal(0.2f, Game.Get<UILabel>("List1/Label1").color.b);
        Assert.Equal(1f, Game.Get<UILabel>("List0/Label1").color.b);
        Game.Run("tap Top");
        Assert.Equal("ranking_btn_top1", Game.SpriteOf("Ranking/Top"));
        // Top has a Slash of 200. RuleTests puts 200 in the 師範 band (index 5), so Label3 holds the
        // rank name.
        Assert.Equal("師範", Game.Get<UILabel>("List0/Label3").text);
        Game.Run("tap ScoreDetail");
        // The detail opens with MaxKill and the saved best of 30, followed by a multiplication
        // sign.
        Assert.StartsWith("MaxKill          30 ×", Game.Get<UILabel>("Dialog/Window/Message").text);
        Game.Run("tap Close");
        Assert.False(Game.Obj("Dialog/Window").activeSelf);
        Game.Run("tap Back", "wait 3");
        Assert.True(Game.Obj("UI Root/Title").activeSelf);
    }

    [Fact]
    public void Save_lasts_from_one_start_of_host_to_the_next()
    {
        string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        // Host runs as a separate dotnet process on the same prefs file, so the save must travel
        // through that file and not through static state of this process.
        string Host(string input)
        {
            var start = new ProcessStartInfo("dotnet", $"\"{typeof(Scenes).Assembly.Location}\" titleStart") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["PLAYERPREFS_PATH"] = prefs;
            start.Environment["http_proxy"] = Game.NoServer;
            using var host = Process.Start(start);
            host.StandardInput.Write(input);
            host.StandardInput.Close();
            // Input is closed first so the host sees its end. Output is read to the end before
            // WaitForExit, so a full pipe cannot stall the child.
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
        // On a first play, Start opens Help and HelpStart begins the battle. Waiting 60 s lets the
        // battle end, then quit closes the host.
        string game = "wait 3\ntap Start\nwait 1\ntap HelpStart\nwait 60\nquit\n";
        Host(game);
        // The save is read back in this process from the same prefs file.
        Game.Start("titleStart", prefs: prefs);
        Game.Run("wait 1");
        string name = SaveLoad.MySystemData.getMyname();
        Assert.Equal(1, SaveLoad.MySystemData.getPlayNum());
        Host(game);
        Game.Start("titleStart", prefs: prefs);
        Game.Run("wait 1");
        // The second run must keep the name from the first run and raise the play count to 2.
        Assert.Equal((name, 2), (SaveLoad.MySystemData.getMyname(), SaveLoad.MySystemData.getPlayNum()));
    }

    [Fact]
    public void Sound_the_BGM_loops_from_its_loop_point_and_fades_out_at_the_battle_end()
    {
        Game.Start("title");
        Game.Run("wait 1");
        // Exactly one BGM source is playing. After 1 s its time must be at least 3.472, the loop
        // point used below.
        AudioSource playing = SoundBgm.main.audios.Single(a => a.isPlaying);
        Assert.True(playing.time >= 3.472f);
        // Jumping to 39.95 s makes the next 0.2 s cross the loop. The other source must then be
        // the one playing, near the loop point.
        playing.time = 39.95f;
        Game.Run("wait 0.2");
        AudioSource next = SoundBgm.main.audios.Single(a => a.isPlaying);
        Assert.NotSame(playing, next);
        Assert.InRange(next.time, 3.472f, 3.8f);
        // StopBgm fades the music: volume below half after 1 s, and no source playing after 2 s.
        SoundBgm.main.StopBgm();
        Game.Run("wait 1");
        Assert.True(next.volume < 0.5f);
        Game.Run("wait 1");
        Assert.DoesNotContain(SoundBgm.main.audios, a => a.isPlaying);
    }

    [Fact]
    public void Ads_the_third_title_opens_the_banner_and_the_screens_reach_the_ad_stand_ins()
    {
        // Three title visits are saved, and the count must read 4 after this start. The banner,
        // publisher id and top icon calls must all show in the captured output.
        Game.Start("titleStart", () => { for (int i = 0; i < 3; i++) SaveLoad.MySystemData.addPlayTitleNum(); });
        Game.Run("wait 2");
        Assert.Contains("ad: BeadSDKDemo.BeadOpen = True", Game.Output);
        Assert.Contains("ad: AdViewNative.SetPublisherId", Game.Output);
        Assert.Contains("ad: GameFeatObserver.openTopIcon = True", Game.Output);
        Assert.Equal(4, SaveLoad.MySystemData.getPlayTitleNum());
    }

    [Fact]
    public void UIRootScale_sets_the_manual_height_for_the_screen_aspect()
    {
        Game.Start("titleStart");
        // Screen.height is static state set directly, so it is put back to 1136 at the end.
        Screen.height = 1136;
        Game.Run("wait 0.1");
        var root = Game.Get<UIRoot>("UI Root");
        // At 1136 pixels the root takes FixedSize with manualHeight equal to the screen height. At
        // 960 the height follows to 960.
        Assert.Equal((1136, UIRoot.Scaling.FixedSize), (root.manualHeight, root.scalingStyle));
        Screen.height = 960;
        Game.Run("wait 0.1");
        Assert.Equal(960, root.manualHeight);
        Screen.height = 1136;
    }
}
