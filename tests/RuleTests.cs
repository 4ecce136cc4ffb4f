// The rules and branches those parts of the game rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void Clicks_hurry_the_logo_and_the_fade_into_the_title_menu()
    {
        Game.Start("logo");
        // There are at most 20 rounds of a click plus 0.1 s, so the menu must be reached within
        // about 2 s.
        for (int i = 0; i < 20 && Engine.Scene != "titleStart"; i++) Game.Run("click", "wait 0.1");
        Assert.Equal("titleStart", Engine.Scene);
    }

    [Fact]
    public void A_wrong_stance_buzzes_shakes_costs_SP_hurries_the_enemy_and_kills_nobody()
    {
        string lit = Game.Battle();
        // This picks the first button that is not lit, so its stance never matches the targeted
        // enemy.
        string wrong = new[] { "Zan", "Tuki", "Harai" }.First(b => b != lit);
        EnemyMove target = BattleManager.main.getTargetEnemyNear();
        PlayerMove player = BattleManager.main.getPlayer();
        float sp = player.getsp();
        Game.Run("tap " + wrong);
        Assert.Contains("sound: Buzzer", Game.Output);
        // An iTween component on World is what the test takes as the shake.
        Assert.NotNull(Game.Obj("World").GetComponent<iTween>());
        Assert.True(player.getsp() < sp);
        float x = target.getX();
        Game.Run("wait 0.5");
        // In 0.5 s the hurried enemy must move 55 to 65 units towards lower x.
        Assert.InRange(x - target.getX(), 55f, 65f);
        Assert.Equal(0, BattleManager.main.getEnemyDead());
        Assert.False(target.getDeadReservation());
    }

    [Fact]
    public void Holding_a_stance_button_attacks_again_and_again()
    {
        Game.Battle();
        Game.Run("wait 1");
        // Every enemy is set to ZAN, so holding Zan fits whichever enemy is targeted.
        for (int i = 0; i < GameConst.MAX_ENEMY; i++) BattleManager.main.getEnemy(i).setKamae(EnemyStatus.NOW_KAMAE.ZAN);
        Game.Run("hold Zan 3");
        // Two or more kills within the 3 s hold show the button attacks more than once.
        Assert.True(BattleManager.main.getEnemyDead() >= 2);
    }

    [Fact]
    public void Kill_count_brings_a_chicken_at_each_new_rank_evening_at_100_night_at_250_and_a_faster_clock()
    {
        Game.Battle();
        // KillsTo adds kills one at a time up to n, then runs 0.1 s so the game can react.
        void KillsTo(int n) { while (BattleManager.main.getEnemyDead() < n) BattleManager.main.addEnemyDead(); Game.Run("wait 0.1"); }
        // 11 is the lowest kill count of rank index 1 (see the rank test below), so a Chicken
        // clone must appear.
        KillsTo(11);
        Assert.Contains(Engine.Live, g => g.name == "Chicken(Clone)");
        KillsTo(100);
        Assert.True(Game.Obj("BackSora0/Evening").activeSelf);
        Assert.False(Game.Obj("BackSora0/Night").activeSelf);
        // At 100 kills the clock must run at 2x.
        Assert.Equal(2f, Time.timeScale, 3);
        KillsTo(250);
        Assert.True(Game.Obj("BackSora0/Night").activeSelf);
    }

    [Fact]
    public void Slain_enemies_now_and_then_cry_out_and_each_new_cry_is_collected()
    {
        Game.Battle();
        samuraiLib.setVoiceFeaver(true);
        EnemyMove enemy = BattleManager.main.getEnemy(0);
        // With voice fever on, enemy 0 is reset and killed again, up to 300 times, until the first
        // cry is collected.
        for (int i = 0; i < 300 && SaveLoad.MySystemData.getDeadVoicePar(true) == 0; i++)
        {
            enemy.deadOff();
            enemy.Godead();
        }
        // The loop stops at the first collected cry, so exactly one is counted.
        Assert.Equal(1, SaveLoad.MySystemData.getDeadVoicePar(true));
        var cry = Engine.Live.Single(g => g.name.StartsWith("Dead_Voice") && g.activeSelf);
        Assert.Contains(cry.transform.FindChild("EfText1").GetComponent<tk2dTextMesh>().text, GameConst.DEAD_VOICES);
        Assert.Equal("fukidashi_2", cry.transform.FindChild("Fukidashi").GetComponent<tk2dSprite>().CurrentSpriteName);
    }

    [Fact]
    public void Result_a_tap_speeds_up_the_count_and_End_returns_to_the_title_menu()
    {
        Game.Battle();
        // 40 kills give a tens digit to count up to.
        for (int i = 0; i < 40; i++) BattleManager.main.addEnemyDead();
        Game.Until(() => StageManager.main.getScene() == StageManager.STAGE_SCENE.RESULT, 30);
        Game.Until(() => ResultUI.main.getResultScene() == ResultUI.RESULT_SCENE.BATTLE, 6);
        // Two clicks during the count must set time to 1.1x and have the tens digit read num_3 0.3
        // s later.
        Game.Run("click", "click", "wait 0.3");
        Assert.Equal(1.1f, Time.timeScale, 3);
        Assert.Equal("num_3", Game.SpriteOf("ResultUI/Kills/Digit1"));
        Game.Until(() => Game.Obj("ResultUI/Buttons").activeSelf, 20);
        Game.Run("tap End");
        Game.Until(() => Engine.Scene == "titleStart", 5);
    }

    [Fact]
    public void Start_on_the_very_first_play_opens_the_help_instead_of_the_game()
    {
        Game.Start("titleStart");
        Game.Run("wait 3", "tap Start", "wait 3");
        Assert.True(Game.Obj("UI Root/Help").activeSelf);
        // On a first play Start stays opaque and the scene stays titleStart.
        Assert.Equal(("titleStart", 1f), (Engine.Scene, Game.Get<UISprite>("Title/Start").color.a));
    }

    /// <summary>
    /// Refusal messages are compared exactly, spaces and newlines included. When a name is refused,
    /// the old name stays in the save and on the label.
    /// </summary>
    [Theory]
    [InlineData("", "please \n One or more characters ")]
    [InlineData("Musashi99", "please \n Less than eight characters  ")]
    [InlineData("侍Ken", "Kanji Prohibition！")]
    [InlineData("Ken!", "Sign Prohibition！")]
    [InlineData("Kenかタ9", null)]
    public void Name_change_refuses_empty_long_kanji_and_signs_and_saves_the_rest(string typed, string refusal)
    {
        // A saved id makes the Ranking button usable without a server, as the server-down test in
        // RankingTests expects.
        Game.Start("titleStart", () => { SaveLoad.MySystemData.setID(4); SaveLoad.MySystemData.setMyname("Old"); });
        Game.Run("wait 3", "tap Ranking", "wait 6", "tap Name", "type " + typed, "wait 0.1");
        if (refusal != null)
        {
            Assert.Equal(refusal, Game.Get<UILabel>("Dialog/Window/Message").text);
            Assert.Contains("sound: Buzzer", Game.Output);
        }
        Assert.Equal(refusal == null ? typed : "Old", SaveLoad.MySystemData.getMyname());
        Assert.Equal(refusal == null ? typed : "Old", Game.Get<UILabel>("NameLabel").text);
    }

    [Fact]
    public void Rank_names_change_at_their_bounds()
    {
        // Each count is paired with its rank index, name and score multiplier.
        var ranks = new[] { 0, 10, 11, 200, 201, 450, 451 }.Select(samuraiLib.getRankName).Select(r => (r.index, r.name, r.ScoreBairitu));
        // The band edges: 10 is still index 0 and 11 is index 1; 200 is index 5 and 201 is index
        // 6; 450 is index 10 and 451 is index 11.
        Assert.Equal(new[] { (0, "論外", 1), (0, "論外", 1), (1, "たわけ", 2), (5, "師範", 10), (6, "剣豪", 12), (10, "武蔵級", 40), (11, "天下無双", 50) }, ranks);
    }

    [Fact]
    public void Score_is_best_kills_times_title_rate_times_completion_plus_one_times_the_total_kills_bonus()
    {
        SaveLoad._InitializeSaveData();
        SaveLoad.MySystemData.setHighScore(100);
        SaveLoad.MySystemData.addDeadNum(2500);
        for (int i = 0; i < 23; i++) SaveLoad.MySystemData.addDeadVoice(i);
        // Best 100, 23 cries and 2500 total kills must give 100 × 5 × 11 × 3 / 2 = 8250, which
        // divides exactly.
        Assert.Equal(100 * 5 * (10 + 1) * 3 / 2, SaveLoad.MySystemData.scoreCreate());
    }

    [Fact]
    public void A_broken_save_is_replaced_by_fresh_data()
    {
        string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        // The SSD entry written here must be rejected on load and replaced by fresh data.
        File.WriteAllText(prefs, "{\"SSD\":\"bm90IGEgc2F2ZQ==\"}");
        Game.Start("titleStart", prefs: prefs);
        Game.Run("wait 1");
        Assert.Equal((-1, SaveSystemData.MAX_SAVE_VAL), (SaveLoad.MySystemData.getID(), SaveLoad.MySystemData.saveDataVal.Length));
        // A fresh save takes its name from Library.RandamName.
        Assert.Contains(SaveLoad.MySystemData.getMyname(), Library.RandamName);
    }

    [Fact]
    public void Banners_open_on_every_third_title_from_the_third_and_every_fourth_play_from_the_sixth()
    {
        // Four title visits are saved, so this start is the fifth and must not open the banner.
        Game.Start("titleStart", () => { for (int i = 0; i < 4; i++) SaveLoad.MySystemData.addPlayTitleNum(); });
        Game.Run("wait 1");
        Assert.DoesNotContain("BeadOpen", Game.Output);
        // Each call adds a play, as the saved count of 12 shows, and only the 8th and 12th calls
        // return true.
        var opened = Enumerable.Range(1, 12).Where(play => Library.ResultBendOpen()).ToArray();
        Assert.Equal(new[] { 8, 12 }, opened);
        Assert.Equal(12, ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG).getPlayNum());
    }
}
