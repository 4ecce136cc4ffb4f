/*
 * Dead-voice collection screen. On first open it builds GameConst.MAX_DEAD_LINE rows from a hidden
 * template, five entries per row: unlocked entries show their text in yellow, locked ones show
 * grey "????", and the row icon brightens with each unlocked entry. Move runs a small state
 * machine: START opens the curtain for 1 s, and SEL_WAIT idles until the return button moves it to
 * FEAD_BACK. FEAD_BACK closes the curtain for 1 s, then BACK_SCENE opens the title UI and closes
 * this screen. resultTimer is shared by the states.
 */
using UnityEngine;

public class deadViuceUI : UIBase
{
    //---------------------------------------------------------------
    //　定数
    //---------------------------------------------------------------
    public enum DEAD_SCENE
    {
        START,
        SEL_WAIT,//セレクト待ち
        FEAD_BACK,//戻る
        BACK_SCENE,
    }
   //---------------------------------------------------------------
   //　変数
   //---------------------------------------------------------------
   public static deadViuceUI main;
    //---------------------------
    //ボタン
    [SerializeField]
    private UIButton returnButton;

    //---------------------------
    //ラベル
    [SerializeField]
    private number DeadPar;
    [SerializeField]
    private UIScrollView ScrollObj;
    [SerializeField]
    private ViewLabels DeadObjOriginal;
    /// <summary>
    /// Rows created by listCreate, indexed by row number.
    /// </summary>
    ViewLabels[] DeadObjClone;
    [SerializeField]
    private UITable tabel;



    //---------------------------
    //武士のげきぶん
    DEAD_SCENE scene;

    /// <summary>
    /// Seconds since the last state change, reset on each transition that needs a fresh wait.
    /// </summary>
    float resultTimer;
    //一回だけ作成
    bool firstCreate;

    /// <summary>
    /// One sprite suffix per row, chosen by row index, so it needs at least GameConst.MAX_DEAD_LINE
    /// entries.
    /// </summary>
    string[] IconNames = new string[] {    "01","02","03","04","05",
                                    "11","12","13","14","15",
                                    "21", "22","23","24","25",
                                    "31","32","33","34","35",
                                    "41","42","43","44","45",
                                    "51","52","53","54","55",
                                    "61", "62","63","64","65",
                                    "71", "72","73","81","82",
                                    "83","84","85","91","92",
                                    "93"};
   //---------------------------------------------------------------
   //　Unity関数
   //---------------------------------------------------------------
   public override void OnStart()
    {
        base.OnStart();
        type = UIEnum.UI_TYPE.DEAD_VIUCE_UI;
        main = this;
    }

    public override void OpenMove()
    {
       //デッドボイスの数
        DeadPar.setNumber(SaveLoad.MySystemData.getDeadVoicePar(false));

        base.OpenMove();

        // Rows are built only on the first open; later opens reuse them as built.
        if (!firstCreate)
        {
            listCreate();
            firstCreate = true;
         }

         //ボタンを初期化
         returnButton.onClick.Clear();
        returnButton.onClick.Add(new EventDelegate(() =>
        {
            // Acts only in SEL_WAIT, so taps during the opening or the fade-out are ignored.
            if (scene == DEAD_SCENE.SEL_WAIT)
            {
                scene = DEAD_SCENE.FEAD_BACK;
                resultTimer = 0;
                samuraiLib.ButtonEffect(returnButton.transform);
                adClose();
            }
        }));

        //変数の初期化
        initUI();

        //広告挿入
        Invoke("adCreate",1);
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
    }
    //---------------------------------------------------------------
    //　関数呼び出し
    //---------------------------------------------------------------
    private void listCreate()
     {
        //全部のオブジェクトを作成
       DeadObjClone = new ViewLabels[GameConst.MAX_DEAD_LINE];

        // Row i covers entries i*5 to i*5+4; row 2, column 3 is entry 13.
        for(int i = 0; i < GameConst.MAX_DEAD_LINE; i ++ )
        {
            ViewLabels row = (ViewLabels)Instantiate(DeadObjOriginal);


         //テキスト情報を入れる
         float brightness = 0.5f;
            // Brightness starts at 0.5 and rises 0.1 per unlocked entry: three unlocked gives 0.8,
            // all five gives 1.0.
            for (int u = 0; u < 5; u++)
            {
                //持っていたら出す可視出す
                if (SaveLoad.MySystemData.getDeadVoiceOK((i * 5) + u ))
                {
                    row.labels[u].text = GameConst.DEAD_VOICES[ (i * 5) + u ];
                    row.labels[u].color = new Color(1, 1, 0);
                    brightness += 0.1f;
                }
                else
                {
                    row.labels[u].text = "????";
                    row.labels[u].color = new Color(0.5f, 0.5f, 0.5f);
                }
            }

            row.sprites[0].spriteName = "danmatsuma_50on_" + IconNames[i];
            row.sprites[0].color = new Color( brightness ,brightness,brightness);
            //可視処理

          DeadObjClone[i] = row;
            // Rows are parented to the table so Reposition can lay them out.
            DeadObjClone[i].transform.parent = tabel.transform;
            DeadObjClone[i].transform.localPosition = new Vector3(0, 30 * i, 0);
            DeadObjClone[i].transform.localScale = new Vector3(1, 1, 1);
            DeadObjClone[i].name = "List" + i;
        }


        // The template is hidden after cloning so it does not appear as a row itself.
        DeadObjOriginal.gameObject.SetActive(false);


        //位置を調整
        tabel.Reposition();

        // The scroll view is reinitialised after the table finishes laying out the rows.
        tabel.onReposition = () =>
        {
            ScrollObj.scrollInit();
        };
        //一番最初の行動〜　先述
        tabel.repositionNow = true;

    }

  //--------------
    //初期化
    //--------------
    void initUI()
    {
        // Restores normal time speed and restarts the state machine from START on every open.
        Library.timeScaleChange(1);
        scene = DEAD_SCENE.START;
        resultTimer = 0;
    }

    //---------------------------------------------------------------
    //   動き
    //---------------------------------------------------------------

 public override void Move()
    {
        base.Move();

      
        resultTimer += Time.deltaTime;
        switch (scene)
        {
            case DEAD_SCENE.START:
                TaremakuMove.main.setOpenFlag();
                //-------
                //演出関係
                //-------

              if (resultTimer >= 1)
                {
                    resultTimer = 0;
                    scene = DEAD_SCENE.SEL_WAIT;
                }
                break;

            case DEAD_SCENE.SEL_WAIT:
                break;

            case DEAD_SCENE.FEAD_BACK:
                TaremakuMove.main.setCloseFlag();
                // After 1 s of curtain closing, the next Move hands over to the title UI.
                if (resultTimer >= 1)
                {
                    scene = DEAD_SCENE.BACK_SCENE;
                }
                break;

            case DEAD_SCENE.BACK_SCENE:
                // Opens the title UI, then closes this screen.
                UIManager.Instance.UI_Open(UIEnum.UI_TYPE.TITLE_UI);
                close();
                break;
        }
    }

} //item end
