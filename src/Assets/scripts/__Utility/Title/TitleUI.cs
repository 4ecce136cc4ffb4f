/*
 * Drives the title screen as a state machine in Move. START waits while TaremakuMove's open flag
 * is set; SEL_WAIT idles with walk and chicken animations; a button press sets SLASH_ACT together
 * with an animeScene naming the chosen button. slashAnime walks the samurai to that button's row,
 * dashes across it leaving afterimages, and swaps the button for a BaraBara copy before switching
 * to GO_GAME_FEAD. After one second of closing, GO_GAME acts on animeScene: it starts the game,
 * opens the ranking or dead-voice UI, or calls Library.GameFeatGo and re-runs initUI. initUI
 * resets the buttons, the scene and the animation to positions recorded in OnStart.
 */
using UnityEngine;

public class TitleUI : UIBase {

    public enum TITLE_SCENE{
        START = 0,      //開始演出
        SEL_WAIT,       //セレクト中
        SLASH_ACT,      //斬り演出
        GO_GAME_FEAD,   //ゲームに移るためのフェード
        GO_GAME,        //ゲーム
    }

    /// <summary>
    /// The int values index MovePointY, so this order must match the order used in
    /// movePointSetting.
    /// </summary>
    public enum TITLE_ANIME_POINT
    {
        GAME_START = 0,  //ゲーム開始
        RANKING,        //ランキング
        DEAD_VOICE,     //死の声
        OSUSUME,        //おすすめ

        NUM,
    }

    public enum TITLE_ANIME_SCENE
    {
        MOVE = 0,    //移動
        KAMAE,      //構え
        KIRINUKE,   //居合斬り
        KIRINUKE_WAIT,  //一太刀にする用の時間稼ぎ
        MAPUTATU,   //斬った感じのアニメーションを行う（360度回転とか）
        END,        //終わり
    }



    /// <summary>
    /// Every chicken is reset, hidden by save data or animated together by chickenAct.
    /// </summary>
    [SerializeField]
    private UISprite[] niwatori;

    /// <summary>
    /// Start positions captured on the first animeInit, so later calls put the chickens back where
    /// the scene placed them.
    /// </summary>
    private Vector3[] firstChickenPoint;
    [SerializeField]
    private UISprite samuraiChara;


    private TitleUI.TITLE_ANIME_SCENE titleAnimeScene;
    private float animeTimer;
    private float timeAdd;
    [SerializeField]
    private BaraBara BaraOriginal;
    [SerializeField]
    private Transform OyaBase;

    [SerializeField]
    private UISprite[] Zanzou;
    private Vector3 PlayerPoint;
    /// <summary>
    /// Target y for each TITLE_ANIME_POINT, indexed by its int value and filled in by
    /// movePointSetting.
    /// </summary>
    private float[] MovePointY = new float[4];




    private float walkTimer;
    /// <summary>
    /// Frame order for the walk sprite: walkPaturn cycles 0 to 3, giving player_walk_1, 2, 3, 2 and
    /// then repeating.
    /// </summary>
    private int[] walkNums = new int[] { 1, 2, 3, 2 };
    private int walkPaturn;
    private float chickenWalk;




    /// <summary>
    /// Starts at 1, so the first wind sound plays after one second spent in START or SEL_WAIT;
    /// later gaps are random.
    /// </summary>
    private float windTimer = 1f;

    [SerializeField]
    private UISprite[]backPict;


    /// <summary>
    /// Set in OnStart; TitleHelp calls TitleGoStart through it.
    /// </summary>
    public static TitleUI main;

    [SerializeField]
    private UIButton StartButton;
    [SerializeField]
    private UIButton RankingButton;
    /// <summary>
    /// Assigned in initUI and read by notRankingCheck, so initUI must run before Move reaches START
    /// or SEL_WAIT.
    /// </summary>
    private UISprite RankingSprite;
    [SerializeField]
    private UIButton DeadVoiceButton;
    [SerializeField]
    private UIButton OsusumeButton;
    [SerializeField]
    private UIButton HelpButton;

    [SerializeField]
    private TitleHelp helpObj;


    private TitleUI.TITLE_SCENE scene;
    private TitleUI.TITLE_ANIME_POINT animeScene;


    /// <summary>
    /// Seconds in the current scene; reset by initUI, when START hands over to SEL_WAIT, and on
    /// entering GO_GAME_FEAD.
    /// </summary>
    private float resultTimer;

    private void animeInit(){
        if(firstChickenPoint == null){
            firstChickenPoint = new Vector3[niwatori.Length];
            for(int i = 0; i < niwatori.Length; i++){
                firstChickenPoint[i] = niwatori[i].transform.localPosition;
            }
        }
        for(int i = 0; i < niwatori.Length; i++){
            niwatori[i].transform.localPosition = firstChickenPoint[i];   
        }

        samuraiChara.transform.localPosition = PlayerPoint;

        titleAnimeScene = TitleUI.TITLE_ANIME_SCENE.MOVE;
        samuraiChara.spriteName = "player_walk_2";


        for(int i = 0; i < niwatori.Length; i++){
            niwatori[i].spriteName = "chicken_run1";

            // Each later chicken needs a larger getDeadVoicePar value to stay visible, with
            // thresholds of 30, 60, 90 and so on. With a value of 45, chicken 0 stays visible and
            // chicken 1 and all later ones are hidden.
            if(SaveLoad.MySystemData.getDeadVoicePar(false) <= (30 + 30 * i)){
                niwatori[i].gameObject.SetActive(false);
            }
        }
    }







    private void movePointSetting()
    {

        // Records the samurai's position as placed in the scene; animeInit returns it here on
        // every reset.
        PlayerPoint = samuraiChara.transform.localPosition;
        // Each target sits 40 units above its button's y.
        MovePointY[0] = StartButton.transform.localPosition.y + 40;
        MovePointY[1] = RankingButton.transform.localPosition.y + 40;
        MovePointY[2] = DeadVoiceButton.transform.localPosition.y + 40;
        MovePointY[3] = OsusumeButton.transform.localPosition.y + 40;
    }



    private void walkAct(bool first = false)
    {
        walkTimer += Time.deltaTime;
        // With first set, as in slashAnime's MOVE stage, frames advance every 0.1 s instead of
        // every 0.45 s, so the walk cycles faster while heading to a button.
        if(walkTimer >= 0.45f || (walkTimer >= 0.1f && first))
        {
            walkTimer = 0;
            walkPaturn++;
            // Wraps at 4, which matches the length of walkNums.
            if (walkPaturn >= 4)
                walkPaturn = 0;
            samuraiChara.spriteName = "player_walk_" + walkNums[walkPaturn];
        }

        
    }
    private void chickenAct(bool dash = false)
    {
        chickenWalk += Time.deltaTime;
        bool act = false;
        // All chickens flip their sprite together every 0.35 s, while the dash movement runs every
        // frame.
        if(chickenWalk >= 0.35f)
        {
            chickenWalk = 0;
            act = true;
        }
        
        for(int i = 0; i < niwatori.Length; i++){
            //ダッシュをする場合
            if (dash)
            {
                // A dash moves each chicken right at 300 units per second for as long as SLASH_ACT
                // lasts.
                niwatori[i].transform.localPosition = new Vector3(niwatori[i].transform.localPosition.x + Time.deltaTime * 300, niwatori[i].transform.localPosition.y, niwatori[i].transform.localPosition.z);
            }
            //アニメーションの更新
            if (act)
            {
                if (niwatori[i].spriteName == "chicken_run1")
                    niwatori[i].spriteName = "chicken_run2";
                else
                    niwatori[i].spriteName = "chicken_run1";
            }
        }


    }
    private void slashAnime()
    {
        // One timer is shared by every stage. MOVE does not reset it, so time spent walking counts
        // toward KAMAE's one-second wait.
        animeTimer += Time.deltaTime;
        switch(titleAnimeScene)
        {
            case TITLE_ANIME_SCENE.MOVE:
                {
                    
                        Vector3 pos = samuraiChara.transform.localPosition;
                        walkAct(true);

                        // For example, RANKING (1) targets MovePointY[1], which is 40 above the
                        // ranking button.
                        float tgtY = MovePointY[(int)animeScene];
                        bool moveEnd = false;
                        float speed = 550;
                        
                        // Moves toward the target at 550 units/s and snaps to it once it has
                        // passed, so any overshoot within a frame is clamped.
                        if (pos.y > tgtY)
                        {
                            pos.y -= Time.deltaTime * speed;
                            if(pos.y <= tgtY)
                                moveEnd= true;
                        }
                        else if (pos.y < tgtY)
                        {
                            pos.y += Time.deltaTime * speed;
                            if(pos.y >= tgtY)
                                moveEnd= true;
                        }
    
                        if(moveEnd)
                        {
                            pos.y = tgtY;
                            titleAnimeScene = TITLE_ANIME_SCENE.KAMAE;
                            samuraiChara.spriteName = "player_harai_1";
                            TitleManager.main.setWindOnOff(false);
                        }    

                        samuraiChara.transform.localPosition = pos;

                        
                }
                break;
            case TITLE_ANIME_SCENE.KAMAE:
                if(animeTimer >= 1.0f)
                {
                    animeTimer = 0;
                    titleAnimeScene = TITLE_ANIME_SCENE.KIRINUKE;
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_harai);
                    
                }
                break;
            case TITLE_ANIME_SCENE.KIRINUKE:
                {
                    Vector3 pos = samuraiChara.transform.localPosition;
                    // The dash runs right to x = 250 at 1550 units/s, about 26 units per frame at
                    // 60 fps.
                    float tgtX = 250;
                    bool moveEnd = false;
                    float speed = 1550;
                    float zanAlph = 0.7f;
                    // Each 100-unit band from x = -150 upward picks a slash sprite (2 to 5) and
                    // leaves one afterimage where the samurai enters it. The activeSelf check
                    // stops an afterimage from respawning while it is still fading. Below -150 the
                    // sprite stays player_harai_1 from KAMAE.
                    if(pos.x >= 150)
                    {
                        if(!Zanzou[3].gameObject.activeSelf)
                        {
                            Zanzou[3].transform.localPosition = pos;
                            Zanzou[3].gameObject.SetActive(true);
                            Zanzou[3].color = new Color(0, 0, 0, zanAlph);
                        }
                        samuraiChara.spriteName = "player_harai_5";
                    }
                    else if (pos.x >= 50)
                    {
                        if (!Zanzou[2].gameObject.activeSelf)
                        {
                            Zanzou[2].transform.localPosition = pos;
                            Zanzou[2].gameObject.SetActive(true);
                            Zanzou[2].color = new Color(0, 0, 0, zanAlph);
                        }
                        samuraiChara.spriteName = "player_harai_4";
                    }
                    else if (pos.x >= -50)
                    {
                        if (!Zanzou[1].gameObject.activeSelf)
                        {
                            Zanzou[1].transform.localPosition = pos;
                            Zanzou[1].gameObject.SetActive(true);
                            Zanzou[1].color = new Color(0, 0, 0, zanAlph);
                        }
                        samuraiChara.spriteName = "player_harai_3";
                    }
                    else if (pos.x >= -150)
                    {
                        if (!Zanzou[0].gameObject.activeSelf)
                        {
                            Zanzou[0].transform.localPosition = pos;
                            Zanzou[0].gameObject.SetActive(true);
                            Zanzou[0].color = new Color(0, 0, 0, zanAlph);
                        }
                        samuraiChara.spriteName = "player_harai_2";
                    }
                    

                    if(pos.x < tgtX)
                    {
                        
                        pos.x += Time.deltaTime * speed;
                        if(pos.x >= tgtX)
                        {
                            pos.x = tgtX;
                            titleAnimeScene = TITLE_ANIME_SCENE.KIRINUKE_WAIT;
                            animeTimer = 0;
                        }
                    }

                    samuraiChara.transform.localPosition = pos;
                }
                break;
            case TITLE_ANIME_SCENE.KIRINUKE_WAIT:
                {
                    // Pauses 0.25 s at x = 250 before the button is cut.
                    if (animeTimer >= 0.25f)
                    {
                        titleAnimeScene = TITLE_ANIME_SCENE.MAPUTATU;
                        animeTimer = 0;
                        Vector3 pos = samuraiChara.transform.localPosition;
                        pos.x += 5;
                        samuraiChara.transform.localPosition = pos;
                        samuraiChara.spriteName = "player_walk_2";

                        // Spawns a BaraBara under OyaBase at the chosen button's position, using
                        // that button's texture index, then hides and disables the real button;
                        // initUI later restores its colour and enabled state.
                        BaraBara baraObj = (BaraBara)Instantiate(BaraOriginal);
                        UIButton tgtButton = null;
                        int baraNum = 0;
                        UISprite ButtonSprite = null ;
                        switch (animeScene)
                        {
                            case TITLE_ANIME_POINT.GAME_START:
                                tgtButton = StartButton;
                                baraNum = 0;
                                break;
                            case TITLE_ANIME_POINT.RANKING:
                                tgtButton = RankingButton;
                                baraNum = 1;
                                break;
                            case TITLE_ANIME_POINT.DEAD_VOICE:
                                tgtButton = DeadVoiceButton;
                                baraNum = 2;
                                break;
                            case TITLE_ANIME_POINT.OSUSUME:
                                tgtButton = OsusumeButton;
                                baraNum = 3;
                                break;
                        }
                        ButtonSprite = tgtButton.GetComponent<UISprite>();
                        tgtButton.enabled = false;
                        baraObj.transform.parent = OyaBase;
                        baraObj.transform.localPosition = tgtButton.transform.localPosition;
                        baraObj.transform.localScale = new Vector3(1,1,1);
                        baraObj.setTexture(baraNum);

                        ButtonSprite.color = new Color(0, 0, 0, 0);

                        SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                    }
                }
                break;
            case TITLE_ANIME_SCENE.MAPUTATU:
                // Leaves 0.8 s for the BaraBara pieces, which move by their own Update.
                if(animeTimer >= 0.8f)
                {
                    titleAnimeScene = TITLE_ANIME_SCENE.END;
                    animeTimer = 0;
                }
                break;
            case TITLE_ANIME_SCENE.END:
                // Hands off to Move's GO_GAME_FEAD; titleAnimeScene stays END until animeInit
                // resets it.
                scene = TitleUI.TITLE_SCENE.GO_GAME_FEAD;
                resultTimer = 0;
                Library.timeScaleChange(1);
                break;
        }
        // Runs in every stage, so afterimages keep fading after the dash ends.
        ZanzouMove();
        
    }	

    private void ZanzouMove()
    {
        for(int i = 0; i < Zanzou.Length; i++)
        {
            if(Zanzou[i].gameObject.activeSelf)
            {
                float alp = Zanzou[i].color.a;
                // Fades at 3 alpha per second, so an afterimage starting at 0.7 lasts about 0.23 s
                // before it is deactivated.
                alp -= Time.deltaTime * 3.0f;
                if(alp <= 0)
                {
                    alp = 0;
                    Zanzou[i].gameObject.SetActive(false);
                }
                Zanzou[i].color = new Color(0, 0, 0, alp);
            }
        }
    }

    private void moveBackPict()
    {
        switch(scene)
        {
            // Background scrolling stops during the slash and the states that follow it.
            case TITLE_SCENE.SLASH_ACT:
            case TITLE_SCENE.GO_GAME_FEAD:
            case TITLE_SCENE.GO_GAME:
                break;
            default:
                {
                    //移動して、一周したものを探す
                    int toPos = -1;
                    // Scrolls left at 10 units per second.
                    float add = Time.deltaTime * 10;


                    
                    for(int i = 0; i < backPict.Length; i++)
                    {
                        Vector3 now = backPict[i].transform.localPosition;
                        now.x -= add;

                        // A picture wraps once its x reaches -1535 (-800 * 2 + 65).
                        if(now.x <= -800 * 2 + 65 )
                        {
                            toPos = i;
                        }
                        backPict[i].transform.localPosition = now;
                    }

                    //もし動いたものがあったら、既存の数値から取ってくる
                    if(toPos != -1)
                    {
                        int nowIndex = 0;
                        // maxX starts at 0, so only a picture with a positive x can be picked as
                        // rightmost; if none has one, index 0 is used.
                        float maxX = 0.0f;
                        for(int i = 0; i < backPict.Length; i++)
                        {
                            if(backPict[i].transform.localPosition.x > maxX)
                            {
                                maxX = backPict[i].transform.localPosition.x;
                                nowIndex = i;
                            }
                        }

                        Vector3 pos = backPict[toPos].transform.localPosition;
                        // The wrapped picture is placed 1535 units to the right of the rightmost
                        // one, the same spacing as the wrap threshold; for example, a rightmost
                        // picture at 900 puts it at 2435.
                        pos.x = backPict[nowIndex].transform.localPosition.x + 800 * 2 - 65;

                        backPict[toPos].transform.localPosition = pos;
                    }
                }
                break;
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        type = UIEnum.UI_TYPE.TITLE_UI;

        main = this;

        // Captures PlayerPoint and the row targets here, before any animation has moved the
        // samurai.
        movePointSetting();
    }

    public override void OpenMove()
    {
        base.OpenMove();
        initUI();

        // adCreate runs after GameConst.AD_OPENTIME seconds; adClose undoes its flags on every
        // frame of GO_GAME_FEAD.
        Invoke("adCreate", GameConst.AD_OPENTIME);
        Library.BeandCloseOnOff(true);
    }

    private void adCreate()
    {
        Library.OpenGameFeatIcon();
        AdfurikunUtility.openAdfuri = true;
    }
    private void adClose()
    {
        GameFeatObserver.CloseTopIcon = true;
        AdfurikunUtility.closeAdfuri = true;
        Library.BeandCloseOnOff(false);
    }

    private void pushSound()
    {
        // Stops every sound first, so the title sound plays alone.
        SoundManager.main.allStop();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.title);
    }

    private void initUI()
    {
        // Clearing before Add stops repeated initUI calls, made on the OSUSUME, ranking and
        // dead-voice return paths, from stacking duplicate handlers.
        StartButton.onClick.Clear();
        StartButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        StartButton.enabled = true;
        StartButton.onClick.Add(new EventDelegate(delegate () {
            // Every title button handler checks for SEL_WAIT, so presses during START, the slash
            // or the fade-out do nothing.
            if (scene == TITLE_SCENE.SEL_WAIT)
            {

                //ゲームスタート
                int Num = SaveLoad.MySystemData.getPlayNum();
                // On the first play (getPlayNum() is 0) the help panel opens instead; its own
                // start button then goes straight to GO_GAME_FEAD through TitleGoStart.
                if (Num == 0)
                {
                    helpObj.gameObject.SetActive(true);
                    helpObj.init();
                }
                else
                {
                    scene = TITLE_SCENE.SLASH_ACT;
                    animeScene = TITLE_ANIME_POINT.GAME_START;
                    SoundManager.main.allStop();
                    
                    pushSound();
                }
            }
        }));

        RankingButton.onClick.Clear();
        RankingSprite = RankingButton.GetComponent<UISprite>();
        RankingSprite.color = new Color(1, 1, 1, 1);
        RankingButton.enabled = true;
        RankingButton.onClick.Add(new EventDelegate(delegate () {
            if (scene == TITLE_SCENE.SEL_WAIT)
            {
                scene = TITLE_SCENE.SLASH_ACT;
                animeScene = TITLE_ANIME_POINT.RANKING;

                pushSound();
            }
            
        }));

        DeadVoiceButton.onClick.Clear();
        DeadVoiceButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        DeadVoiceButton.enabled = true;
        DeadVoiceButton.onClick.Add(new EventDelegate(delegate () {
            if (scene == TITLE_SCENE.SEL_WAIT)
            {
                scene = TITLE_SCENE.SLASH_ACT;
                animeScene = TITLE_ANIME_POINT.DEAD_VOICE;

                pushSound();
            }
        }));

        OsusumeButton.onClick.Clear();
        OsusumeButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        OsusumeButton.enabled = true;
        OsusumeButton.onClick.Add(new EventDelegate(delegate () {

            if (scene == TITLE_SCENE.SEL_WAIT)
            {
                scene = TITLE_SCENE.SLASH_ACT;
                animeScene = TITLE_ANIME_POINT.OSUSUME;
                pushSound();
            }
        }));

        // Hides the help panel whenever the title is re-initialised.
        helpObj.gameObject.SetActive(false);
        HelpButton.onClick.Clear();
        HelpButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        HelpButton.enabled = true;
        HelpButton.onClick.Add(new EventDelegate(delegate () {
            if (scene == TITLE_SCENE.SEL_WAIT)
            {
                samuraiLib.ButtonEffect(HelpButton.transform);
                helpObj.gameObject.SetActive(true);
                helpObj.init();
            }
        }));

        // Resets the state machine; START's timing in Move counts from here.
        scene = TITLE_SCENE.START;
        resultTimer = 0;
        Library.timeScaleChange(1);

        Library.settargetFrameRate();

        // Puts the chickens and the samurai back for a new run, using the PlayerPoint recorded by
        // movePointSetting.
        animeInit();
    }

    public override void Move()
    {
        base.Move();

        // Wind only counts down while idle: the first sound plays at 1 s, then one every 8 to 12
        // s.
        if(scene == TITLE_SCENE.SEL_WAIT || scene == TITLE_SCENE.START)
        {
            windTimer -= Time.deltaTime;
            if(windTimer <= 0)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.kaze);
                windTimer = Random.Range(8.0f,12.0f);
            }
        }

        moveBackPict();
        resultTimer += Time.deltaTime;
        switch (scene)
        {
            case TITLE_SCENE.START:
                // Between 1 s and 2 s, setOpenFlag is called on every frame; after that SEL_WAIT
                // begins with resultTimer reset.
                if (resultTimer >= 1.0f)
                {
                    TaremakuMove.main.setOpenFlag();
                    if(resultTimer >= 2.0f)
                    {
                        resultTimer = 0;
                        scene = TITLE_SCENE.SEL_WAIT;
                    }
                }
                walkAct();
                chickenAct();
                // Rechecked every frame, so the ranking button follows the saved ID as soon as it
                // changes.
                notRankingCheck();
                break;
            case TITLE_SCENE.SEL_WAIT:
                walkAct();
                chickenAct();
                notRankingCheck();
                break;
            case TITLE_SCENE.SLASH_ACT:
                slashAnime();
                // The chickens dash only during the slash.
                chickenAct(true);
                break;
            case TITLE_SCENE.GO_GAME_FEAD:
                // adClose and setCloseFlag repeat on every frame for one second before GO_GAME.
                adClose();
                TaremakuMove.main.setCloseFlag();
                if(resultTimer >= 1.0f)
                {
                    scene = TITLE_SCENE.GO_GAME;
                }
                break;
            case TITLE_SCENE.GO_GAME:
                // Acts on the button chosen in SEL_WAIT, or on the GAME_START set by TitleGoStart.
                // The GAME_START branch leaves scene as GO_GAME.
                switch(animeScene)
                {
                    case TITLE_ANIME_POINT.GAME_START:
                        TitleManager.main.nextWindow();
                        break;
                    case TITLE_ANIME_POINT.OSUSUME:
                        // Returns to SEL_WAIT at once, but initUI, which restores the cut button
                        // and restarts from START, only runs 2 s later.
                        scene = TITLE_SCENE.SEL_WAIT;
                        Library.GameFeatGo();
                        Invoke("initUI", 2.0f);
                        break;
                    case TITLE_ANIME_POINT.RANKING:
                        {
                            // initUI runs before the other UI opens and this one closes, so the
                            // title is already reset when the player comes back to it.
                            initUI();
                            UIManager.Instance.UI_Open(UIEnum.UI_TYPE.RANKING_UI);
                            close();
                        }
                        break;
                    case TITLE_ANIME_POINT.DEAD_VOICE:
					{
                            initUI();
                            UIManager.Instance.UI_Open(UIEnum.UI_TYPE.DEAD_VIUCE_UI);
                            close();
						}
                        break;
                }
                break;
        }
    }

    private void notRankingCheck()
    {
        // An ID of -1 disables the ranking button and greys it to half alpha.
        if(SaveLoad.MySystemData.getID() == -1)
        {
            RankingButton.enabled = false;
            RankingSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        else
        {
            RankingButton.enabled = true;
            RankingSprite.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Skips SLASH_ACT and goes straight to the fade with GAME_START, so GO_GAME then calls
    /// nextWindow.
    /// </summary>
    public void TitleGoStart()
    {
        scene = TITLE_SCENE.GO_GAME_FEAD;
        animeScene = TITLE_ANIME_POINT.GAME_START;
        resultTimer = 0;
    }

    
}
