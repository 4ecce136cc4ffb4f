/*
 * In-battle HUD. OpenMove wires the pause button and starts a 2.5 s countdown that keeps UpperObj
 * hidden. Move refreshes the kill counter and SP sliders and repeats held attacks. UpdateKeyColor
 * lights the attack button that matches the nearest in-range enemy's stance and sets buttonOff
 * when none matches. The attack handlers OnZan, OnTotu and OnHarai go through Jud, which checks
 * the scene and distance, asks BattleManager.BattleJud for the result and arms the hold state
 * (press, nowPress, pressTimer) that keyControl uses to repeat the attack.
 */
using UnityEngine;

public class UI_Game :UIBase   
{
    //-------------
    //変数
    //-------------
    public static UI_Game main;

    /// <summary>
    /// Indices 0, 1 and 2 are the ZAN, TUKI and HARAI buttons, so at least three entries are
    /// required.
    /// </summary>
    [SerializeField] private UISprite[] Buttons;
    [SerializeField] private number numberUI;

    //------
    //一時停止
    //------
    [SerializeField] private UIButton ReturnButton;
    //SWINGSP
//WAITSP
    [SerializeField] private UISlider[] sliderSP;

    //------
    //ドロー
    //------
    [SerializeField] private GameObject UpperObj;
    /// <summary>
    /// Countdown set to 2.5 s in OpenMove; Move returns early while it is positive.
    /// </summary>
    float DrawWaitTimer = 0;

    //------
    //長押し
    //------
    [SerializeField] private UISprite DeadVoiceUp;

    //----------------
    //ゲージ赤だめ
    //----------------
    [SerializeField] private UISprite barSprite;

    /// <summary>
    /// Set by UpdateKeyColor when no stance applies; keyControl then skips the hold logic.
    /// </summary>
    bool buttonOff;

    //長押し処理
    bool press;
    /// <summary>
    /// Stance and countdown of the held attack; Jud sets them and keyControl consumes them.
    /// </summary>
    EnemyStatus.NOW_KAMAE nowPress;
    float pressTimer;
    //-------------
    //Unity関数
    //-------------
    //--------------
    //初期化処理
    //--------------
    public override void OnStart()
    {
        base.OnStart();
        type = UIEnum.UI_TYPE.GAME_UI;
        main = this;
    }

    public override void OpenMove()
    {

        //ボタン初期化
        ReturnButton.onClick.Clear();
          // Cleared before adding so reopening does not register the handler twice.
          ReturnButton.onClick.Add(new EventDelegate(() =>
        {
            openMenu();samuraiLib.ButtonEffect(ReturnButton.transform);
        }));

        base.OpenMove();

        //ドロー初期化
        DrawWaitTimer = 2.5f;

        // The ad flag is set 1 s after opening as well as immediately.
        Invoke("adCreate", 1);
        AdfurikunUtility.closeAdfuri = true;

        //一時停止
        UpperObj.SetActive(false);

      //長押し決定　リザルト画面で使う
      DeadVoiceUp.gameObject.SetActive(samuraiLib.getVoiceFeaver());
    }

    //------
    //一時停止
    //------

     private void OnApplicationPause()
    {
        SaveLoad.SaveAll();

      // Saves first, then opens the menu, but only if the battle scene is active.
      openMenu();
    }



    private void OnApplicationQuit()
    {
        SaveLoad.SaveAll();

      openMenu();
    }

    /// <summary>
    /// Opens the config menu only during BATTLE_SCENE, so pausing outside a battle does nothing
    /// here.
    /// </summary>
    void openMenu()
    {
        if(StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SCENE)
        {
            UIManager.Instance.UI_Open(UIEnum.UI_TYPE.MENU_CONFIG);
        }
    }

    //-----
    //ドロー関数
    //-----

   public override void Move()
    {
        base.Move();

     // Resets the gauge bar to opaque white every Move.
     barSprite.color = new Color(1, 1, 1, 1.0f);

     //キー
     keyControl();

     //武士の数
     numberUI.setNumber(BattleManager.main.getEnemyDead());

     //パラメーター更新
     materMove();

     // While debugScore.mutekiFlag is set, a ZAN judgement with press false is sent on every Move.
     if(debugScore.mutekiFlag)
        {
            BattleManager.main.BattleJud(EnemyStatus.NOW_KAMAE.ZAN ,false);
        }
        

        // The counter, sliders and hold logic above still run during the countdown; only UpperObj
        // and the menu keys below wait for it to reach zero.
        if (DrawWaitTimer > 0.0f)
        {
            DrawWaitTimer -= Time.deltaTime;
            if (DrawWaitTimer <= 0.0f)
            {
                DrawWaitTimer = 0.0f;
                UpperObj.SetActive(true);       
            }
            else
            {
                UpperObj.SetActive(false);
            }
            return;
        }

        // Home, Escape and the Menu key open the menu, but only after the countdown.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            openMenu();
        }

    }

    private void adCreate()
    {
        AdfurikunUtility.closeAdfuri = true;
    }

    private void adClose()
    {
        appCPlayer.CloseMoveIconFlag = true;
        AdfurikunUtility.closeAdfuri = true;
    }

    /// <summary>
    /// Ads are flagged closed before the base close runs.
    /// </summary>
    public override void CloseMove()
    {
        adClose();
        base.CloseMove();
    }

    //--------------
    //パラメーター
    //--------------
    void materMove()
    {



      // The player's SP value goes to every slider in sliderSP.
      float par = BattleManager.main.getPlayer().getsp();
        for (int i = 0; i < sliderSP.Length; i++)
        {
            sliderSP[i].value = par;
        }
    }




    //------
    //キーコントロール
    //------
    private void keyControl()
    {
        //スペシャル中などは移動させない
        if (StageManager.main.getScene() != StageManager.STAGE_SCENE.BATTLE_SCENE
            && StageManager.main.getScene() != StageManager.STAGE_SCENE.BATTLE_SPECIAL ) return;

        //ボタンが無い時は
        if (buttonOff) return ; 

      // Releasing the mouse button ends the hold, so the next attack starts fresh.
      if(!Input.GetMouseButton( 0 ) )
        {
            //長押し初期化
            press = false;
        }

      //長押し
      if (press)
        {
            // While the button is held, the stored attack fires again each time the countdown
            // ends; Jud resets the countdown to 0.55 s, or clears press if the enemy is gone or
            // too far, which stops the repeat.
            pressTimer -= Time.deltaTime;
            if(pressTimer <= 0)
            {
                switch ( nowPress )
                {
                    case EnemyStatus.NOW_KAMAE.ZAN:
                        OnZan();
                        break;

                    case EnemyStatus.NOW_KAMAE.TUKI:
                        OnTotu();
                        break;

                    case EnemyStatus.NOW_KAMAE.HARAI:
                        OnHarai();
                        break;
                }
            }
        }
    }

    //------
    //キー指定
    //------
    public void UpdateKeyColor()
    {

        // The stance stays NONE unless the nearest enemy is within Target_EnemyHukidasiRange of
        // the player.
        EnemyStatus.NOW_KAMAE kamae = EnemyStatus.NOW_KAMAE.NONE;
        if( BattleManager.main.getTargetEnemyNear() != null )
        {
            EnemyMove getEne = BattleManager.main.getTargetEnemyNear();
            if(getEne == null )
            {
                press = false;
                return;
            }

          //距離を透視する
          float distx = Vector2.Distance(BattleManager.main.getPlayer().transform.localPosition, getEne.transform.localPosition);

            //指定範囲より外にいないか調べる
            if (distx <= GameConst.Target_EnemyHukidasiRange)
            {
                kamae = BattleManager.main.getTargetEnemyNear().getkamae();

            }
        }

        ColorInit();

        // All three buttons are reset to off first, so at most one ends up lit.
        Buttons[0].spriteName = "btn_zan_off";
        Buttons[1].spriteName = "btn_tuki_off";
        Buttons[2].spriteName = "btn_harai_off";
        buttonOff = false;

        //１はずせば侍が倒れる
        if (kamae == EnemyStatus.NOW_KAMAE.ZAN)
        {
            Buttons[0].spriteName = "btn_zan_on";
        }
        else if (kamae == EnemyStatus.NOW_KAMAE.TUKI)
        {
            Buttons[1].spriteName = "btn_tuki_on";
        }
        else if (kamae == EnemyStatus.NOW_KAMAE.HARAI)
        {
            Buttons[2].spriteName = "btn_harai_on";
        }
        else
        {
            //ボタン押されない
            buttonOff = true;
        }
    }

    //色を初期化
    void ColorInit()
    {
        Buttons[0].color = new Color(1, 1, 1);
        Buttons[1].color = new Color(1, 1, 1);
        Buttons[2].color = new Color(1, 1, 1);
    }

    void OnZan()
    {
        if (Jud(EnemyStatus.NOW_KAMAE.ZAN))
        {
            // The button effect is raised 50 units above the button; OnTotu and OnHarai do the
            // same.
            GameObject effect = samuraiLib.ButtonEffect(Buttons[0].transform);
            Vector3 pos = effect.transform.localPosition;
            pos.y += 50;
            effect.transform.localPosition = pos;
        }
    }

    void OnTotu()
    {
        if (Jud(EnemyStatus.NOW_KAMAE.TUKI))
        {
            GameObject effect = samuraiLib.ButtonEffect(Buttons[1].transform);
            Vector3 pos = effect.transform.localPosition;
            pos.y += 50;
            effect.transform.localPosition = pos;
        }
    }

    void OnHarai()
    {
        if (Jud(EnemyStatus.NOW_KAMAE.HARAI))
        {
            GameObject effect = samuraiLib.ButtonEffect(Buttons[2].transform);
            Vector3 pos = effect.transform.localPosition;
            pos.y += 50;
            effect.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Fails outside BATTLE_SCENE, so BATTLE_SPECIAL lets keyControl run while every attack here is
    /// refused.
    /// </summary>
    bool Jud( EnemyStatus.NOW_KAMAE kamae)
    {
        if (StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SCENE ){}else{ return false;}
        EnemyMove getEne = BattleManager.main.getTargetEnemyNear();
        if( getEne == null )
        {
            press = false;
            return false;
        }

      //距離を透視する
      float distx = Vector2.Distance(BattleManager.main.getPlayer().transform.localPosition, getEne.transform.localPosition);

        //指定範囲より外にいないか調べる
        if( press && distx >= GameConst.Target_EnemyRange )
        {
            press = false;
            return false;
        }

      if (distx >= GameConst.Target_EnemyRangePush)
        {
            press = false;
            return false;
        }
        pressTimer = 0.55f;
        nowPress = kamae;
        
        // press is passed before it is set true, so a first tap sends false and held repeats send
        // true.
        bool ret = BattleManager.main.BattleJud(kamae, press );

        ColorInit();
        press = true;
        return ret;
    }
}//item end
