/*
 * Drives the post-battle result screen. OpenMove wires every button, records the battle's kill
 * count into save data (high score and running total), saves, and resets the counters. Move then
 * advances a timed state machine: START opens the curtain and moves the player in after 2.5 s,
 * WAIT_BATTLE sets the SPECIAL stance after 2 s, BATTLE plays out the stored kills in batches
 * while the counter and rank climb, and BATTLE_WAIT leads to BATTLE_END, where the buttons appear.
 * resultTimer is shared by every state and reset at each transition, so each threshold counts from
 * the last state change.
 */
using UnityEngine;

public class ResultUI :UIBase   
{
    //---------------------------------------------------------------
    //変数
    //---------------------------------------------------------------
    public static ResultUI main;
    [SerializeField]  private GameObject highScore;
    [SerializeField]  private number numberUI;
    [SerializeField]  private rankMove rankUI;
    //ボタン
    [SerializeField]  private GameObject Buttons;
    [SerializeField]  private GameObject Skip;
    [SerializeField]  private UIButton RetryButton;
    [SerializeField]  private UIButton EndButton;
    [SerializeField]  private UIButton OsusumeButton;
    //後で
    [SerializeField]  private UIButton TwitterButton;
    [SerializeField]  private UIButton LineButton;
    [SerializeField]  private UIButton FaceButton;

    //マテリアル
    [SerializeField]  private number DeadAfter;
    [SerializeField]  private number DeadBefor;
    [SerializeField]  private GameObject ReviewFirst;
    [SerializeField]  private UIButton[] ReviewButton;
    [SerializeField]  private GameObject DeadBurst;
    [SerializeField]  private GameObject DeadBurst2;
    private int nowBeforNum;
    private int nowAftterNum;
    /// <summary>
    /// Set in OpenMove when setHighScore returns true; read in BATTLE to reveal the highScore
    /// object once batches start.
    /// </summary>
    bool highScoreOk;
    /// <summary>
    /// Pending scene load from Retry or End; once non-null it also blocks both buttons from
    /// starting a second load.
    /// </summary>
    private AsyncOperation asy;

    //武士の定数
    RESULT_SCENE scene;
    /// <summary>
    /// Kills still to be played out in BATTLE; NowEnemyNum holds the ones already counted on
    /// screen, so the two always sum to the value captured in OpenMove.
    /// </summary>
    int enemyNum;
    int NowEnemyNum;
    float resultTimer;
    /// <summary>
    /// Interval between enemy batches in BATTLE, measured with resultTimer.
    /// </summary>
    float resultTimeMax = 0.2f;
    /// <summary>
    /// Countdown for deadVoiceNumMove; the first step waits the initial 2 s, and later steps wait
    /// 0.15 s.
    /// </summary>
    float deadVoiceSpeed = 2;
    /// <summary>
    /// Time scale applied on the next tap in BATTLE; it grows by 0.1 after each tap, so taps at
    /// 1.0, 1.1, 1.2 keep speeding the count.
    /// </summary>
    float timeUp = 1;

    //---------------------------------------------------------------
    //列挙
    //---------------------------------------------------------------
    public enum RESULT_SCENE
    {
        //演出関係
        START,
        WAIT_BATTLE,
        BATTLE,
        BATTLE_WAIT,
        BATTLE_END,
    }
//---------------------------------------------------------------
//Unity関数
//---------------------------------------------------------------
    
    //-----
    //初期化
    //-----

    public override void OnStart()
    {
        base.OnStart();
        type = UIEnum.UI_TYPE.RESULT_UI;
        main = this;
    }

    //-----
    //UIを開けるとき
    //-----
    public override void OpenMove()
    {
        Library.LogNumber("ResultUI 1 ", 10);

        //---------------------
        //レビューイベント初期化
        //---------------------
        ReviewFirst.SetActive(false);

        //FBボタン
        ReviewButton[0].onClick.Clear();
        // Every handler list is cleared before adding so reopening the screen does not stack
        // duplicate callbacks; ReviewButton needs at least five entries, indices 0 to 4 being used
        // here.
        ReviewButton[0].onClick.Add(new EventDelegate(() =>
        {
            FBButton();
        }));

        //LINEボタン
        ReviewButton[1].onClick.Clear();
        ReviewButton[1].onClick.Add(new EventDelegate(() =>
        {
            LineButtonAct();
        }));
     
        //Twitが
        ReviewButton[2].onClick.Clear();
        ReviewButton[2].onClick.Add(new EventDelegate(() =>
        {
            TWAct( );
        }));
     
        //Review
        ReviewButton[3].onClick.Clear();
        ReviewButton[3].onClick.Add(new EventDelegate(() =>
        {
            HomeReview();
        }));
     
        //Push
        ReviewButton[4].onClick.Clear();
        ReviewButton[4].onClick.Add(new EventDelegate(() =>
        {
            ReviewFirst.SetActive(false);
        }));

        Library.LogNumber("ResultUI 3 ", 10);
       //-------------------------
        //ボタン初期化
        //---------------------
        base.OpenMove();
        // Starts the presentation at normal speed, since BATTLE raises the time scale on taps.
        Library.timeScaleChange(1);
        // The kill total is captured once here, and BATTLE drains it.
        enemyNum = BattleManager.main.getEnemyDead();
        Library.LogNumber("ResultUI 4 ", 10);

      //ターゲット画面
        RetryButton.onClick.Clear();
        RetryButton.onClick.Add(new EventDelegate(() =>
        {
            // Ignores repeat taps once a load has begun.
            if (asy != null) return;
            TaremakuMove.main.setCloseFlag();
            adClose();
            asy = Application.LoadLevelAsync("title");
            // Holding activation lets the curtain close run first; gotoSceneChange releases the
            // load 4 s later.
            asy.allowSceneActivation = false;
            samuraiLib.ButtonEffect(RetryButton.transform);
            Invoke("gotoSceneChange",4.0f);
        }));
        Library.LogNumber("ResultUI 5 ", 10);

      //攻撃　練習画面
        EndButton.onClick.Clear();
        EndButton.onClick.Add(new EventDelegate(() =>
        {
            if (asy != null) return;
            TaremakuMove.main.setCloseFlag();
            adClose();
            asy = Application.LoadLevelAsync("titleStart");
            asy.allowSceneActivation = false;
            samuraiLib.ButtonEffect(EndButton.transform);
            Invoke("gotoSceneChange",4.0f);
        }));

       // The recommendation screen opens 0.5 s after the tap, through openOsusume.
       OsusumeButton.onClick.Clear();
        OsusumeButton.onClick.Add(new EventDelegate(() =>
        {
            Invoke("openOsusume", 0.5f);
            samuraiLib.ButtonEffect(OsusumeButton.transform);
        }));

        //Twitter
      TwitterButton.onClick.Clear();
        TwitterButton.onClick.Add(new EventDelegate(() =>
        {
            TWAct();
        }));

      //Facebock
      FaceButton.onClick.Clear();
        FaceButton.onClick.Add(new EventDelegate(() =>
        {
            FBButton();
        }));

      //Line
      LineButton.onClick.Clear();
        LineButton.onClick.Add(new EventDelegate(() =>
        {
            LineButtonAct();
        }));
        Library.LogNumber("ResultUI 6 ", 10);

       //ボタンは消す
       Buttons.SetActive(false);
        Skip.SetActive(true);
        Library.LogNumber("ResultUI 7 ", 10);

       //値を初期化
       numberUI.setNumber(0);
        rankUI.checkRank(0);
        Library.LogNumber("ResultUI 8 ", 10);

 
      // Both percentage displays start at the stored previous value; deadVoiceNumMove then counts
      // nowAftterNum up toward the current value.
      DeadAfter.setNumber(StageManager.main.getBeforDeadPar());
        nowAftterNum = StageManager.main.getBeforDeadPar();
        DeadBefor.setNumber(StageManager.main.getBeforDeadPar());
        Library.LogNumber("ResultUI 9 ", 10);

 
      //画面下に隠す
       transform.localPosition = new Vector3(0, 120, 0);
        Library.LogNumber("ResultUI 10 ", 10);

 
      //プレイヤーを初期化
       BattleManager.main.playerStartResult();

        //ハイスコア表示
        highScore.SetActive(false);

        // The return value only decides whether the high-score badge appears later in BATTLE.
        if(  SaveLoad.MySystemData.setHighScore(BattleManager.main.getEnemyDead() ) )
        {
            highScoreOk = true;
        }

        Library.LogNumber("ResultUI 2 ", 10);

        //--------------------
        //データ
        //--------------------
 
       SaveLoad.MySystemData.addDeadNum(BattleManager.main.getEnemyDead());
        Library.LogNumber("ResultUI 21 ", 10);

 
      Library.LogNumber("ResultUI 2 2", 10);

        //ここでセーブしてもいい
        SaveLoad.SaveAll();

        //バナーを閉じる
        Library.BeandCloseOnOff(true);
        // The burst effects follow the voice-fever flag, which the share and review actions switch
        // on 2 s after a tap.
        DeadBurst.SetActive(samuraiLib.getVoiceFeaver());
        DeadBurst2.SetActive(samuraiLib.getVoiceFeaver());
    }

  //--------------
    //あとで ボタン
    //--------------
    private void FBButton()
    {
        Library.facebookForWebPlayer();
        // Each share or review action sets the voice-fever flag 2 s later through voiceFeaver;
        // BATTLE_END then shows DeadBurst on its next Move.
        Invoke("voiceFeaver",2);
    }

    private void LineButtonAct()
    {
        Library.openLine(BattleManager.main.getEnemyDead());
        Invoke("voiceFeaver",2);
    }

    private void TWAct()
    {
        Library.openTwitter(BattleManager.main.getEnemyDead());
        Invoke("voiceFeaver",2);
    }

    private void HomeReview()
    {
        Library.openReview();
        Invoke("voiceFeaver",2);
    }

    private void voiceFeaver()
    {
        samuraiLib.setVoiceFeaver(true);
    }
    private void openOsusume()
    {
        Library.AppCGo();
    }
    /// <summary>
    /// Only invoked after asy has been assigned by Retry or End, and it lets the held scene switch
    /// happen.
    /// </summary>
    private void gotoSceneChange()
    {
        asy.allowSceneActivation = true;
    }

    /// <summary>
    /// Invoked 0.5 s after BATTLE ends.
    /// </summary>
    private void adCreate()
    {
        Library.OpenAppcIcon();
        AdfurikunUtility.openAdfuri = true;
    }

    private void adClose()
    {
        appCPlayer.CloseMoveIconFlag = true;
        AdfurikunUtility.closeAdfuri = true;
    }

    //--------------
    //動くとき
    //--------------
      public override void Move()
    {
        base.Move();

        //------------
        //動き処理
        //------------
        resultTimer += Time.deltaTime;

      //ドクロ数
      deadVoiceNumMove();

        // The state only moves forward: START, WAIT_BATTLE, BATTLE, BATTLE_WAIT, then BATTLE_END.
        switch (scene)
        {
            case RESULT_SCENE.START:
                // The curtain open request is repeated on every Move while in START.
                TaremakuMove.main.setOpenFlag();
                //-------
                //演出関係
                //-------

              if (resultTimer >= 1)
                {
                    TaremakuMove.main.setOpenFlag();
                }

              // After 2.5 s the player begins moving, and the next wait counts from zero.
              if(resultTimer >= 2.5f)
                {
                    resultTimer = 0;

                  scene = RESULT_SCENE.WAIT_BATTLE;

                  //武士を移動
                  BattleManager.main.playerResultStartMove();
                }
                break;
            case RESULT_SCENE.WAIT_BATTLE:
                if (resultTimer >= 2)
                {
                    resultTimer = 0;
                    scene = RESULT_SCENE.BATTLE;
                    BattleManager.main.getPlayer().setKamae(EnemyStatus.NOW_KAMAE.SPECIAL);
                    BattleManager.main.getPlayer().setKamaeAnime(EnemyStatus.NOW_KAMAE.SPECIAL);
                }
                break;
            case RESULT_SCENE.BATTLE:
                //排除数が増えるスピードを速くする
                if (Input.GetMouseButtonDown(0))
                {
                    Library.timeScaleChange(timeUp);
                    timeUp += 0.1f;
                    if (enemyNum >= 10)
                    {
                        int half = enemyNum / 2;
                        enemyNum -= half;
                        NowEnemyNum += half;
                    }
                }

              //---------
                //バトルシーン
             //---------
             if (enemyNum >= 1)
                {
                    // Every resultTimeMax seconds a batch is spawned; ResultEnemyCreate returns
                    // how many it made, and that count moves from enemyNum to NowEnemyNum and the
                    // displays.
                    if (resultTimer >= resultTimeMax)
                    {
                        //武士を攻撃モーションをする
                        BattleManager.main.UpdateNowBattleIndex();
                        //タイマーを初期化
                        resultTimer = 0;
                        if (highScoreOk)
                        {
                            highScore.SetActive(true);
                        }

                      int created = BattleManager.main.ResultEnemyCreate(enemyNum);
                        enemyNum -= created;
                        NowEnemyNum += created;
                        numberUI.setNumber(NowEnemyNum);
                        rankUI.checkRank(NowEnemyNum);
                    }
                }
                else
                {
                    //敵が居ない増えない
                    BattleManager.main.UpdateNowBattleIndex();

                  // Once nothing is left and 3 s have passed, time returns to normal speed and the
                  // ad is shown 0.5 s later.
                  if (resultTimer >= 3)
                    {
                        scene = RESULT_SCENE.BATTLE_WAIT;
                        Library.timeScaleChange(1);
                        resultTimer = 0;

                      Invoke( "adCreate",0.5f);
                    }
                }


              break;

            case RESULT_SCENE.BATTLE_WAIT:

              if (resultTimer >= 1)
                {
                    scene = RESULT_SCENE.BATTLE_END;
                    int playNum = SaveLoad.MySystemData.getPlayNum();
                    // The review prompt appears only when no banner is open, fever is off and the
                    // play count is a positive multiple of 5. Counts 5, 10 and 15 qualify, 7 does
                    // not, and the playNum >= 5 test excludes 0.
                    if (!Library.ResultBendOpen() && !samuraiLib.getVoiceFeaver() && playNum >= 5 && (playNum % 5) == 0)
                    {
                        ReviewFirst.SetActive(true);
                    }
                    Buttons.SetActive(true);
                    Skip.SetActive(false);
                    resultTimer = 0;
                }

              break;
            case RESULT_SCENE.BATTLE_END:
                // Re-checked every Move so the burst effects turn on when a share action sets the
                // flag after the buttons appear.
                DeadBurst.SetActive(samuraiLib.getVoiceFeaver());
                DeadBurst2.SetActive(samuraiLib.getVoiceFeaver());
                break;
        }
    }

  /// <summary>
  /// Runs on every Move regardless of state. It raises nowAftterNum by one per 0.15 s until it
  /// reaches the current percentage: a previous value of 40 and a current value of 43 show 41, 42
  /// and 43 on successive steps.
  /// </summary>
  void deadVoiceNumMove()
    {
        deadVoiceSpeed -= Time.deltaTime;

      if(deadVoiceSpeed <= 0)
        {
            deadVoiceSpeed = 0.15f;
            //ビフォーを１繰り下げアフターにプラス
            if(nowAftterNum < SaveLoad.MySystemData.getDeadVoicePar(true) )
            {
                nowAftterNum++;

              DeadAfter.setNumber(nowAftterNum);
            }
        }

    }

  //---------------------------------------------------------------
  //　指定関数
  //---------------------------------------------------------------

  //状態を返す
  public RESULT_SCENE getResultScene()
    {
        // Lets other code see how far the result presentation has progressed.
        return scene;
    }

    //--------------
    //終了処理
    //--------------
    private void OnApplicationQuit()
    {
        // Saves on quit and on pause so the totals written in OpenMove are kept.
        SaveLoad.SaveAll();
    }
    private void OnApplicationPause()
    {
        SaveLoad.SaveAll();
    }

} //item end
