/*
 * Runs the ranking screen as a UIBase panel. OpenMove fills the player's status labels, builds the
 * list rows once from a template, wires the buttons and schedules ads. Move steps the scene from
 * the opening fade to input waiting, then the closing fade, then opening the title UI and closing.
 * Every handler except score detail acts only while waiting for input. The Top and My buttons
 * refetch ranking data into the same rows. The name button opens a keyboard whose result is
 * checked in later frames before being saved and sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingUI : UIBase {
	/// <summary>
	/// Move advances these in order: START, SEL_WAIT, FEAD_BACK, BACK_SCENE. FEAD_BACK and
	/// BACK_SCENE take 2 and 3 implicitly.
	/// </summary>
	public enum RANKING_SCENE
	{
		START = 0,		//開始時演出。
		SEL_WAIT = 1,	//選択待ち時間。
		FEAD_BACK,		//戻る演出。
		BACK_SCENE,		//戻るシーンに移行。
	};

	//ラベルの番号。
	private const int Label_RANK   = 0;
	/// <summary>
	/// These indices, with Label_RANK, address each row's labels array, so the row template must
	/// hold at least five labels.
	/// </summary>
	private const int Label_NAME   = 1;
	private const int Label_LECODE = 2;
	private const int Label_TITLE  = 3;
	private const int Label_SCORE  = 4;


	//CreateList用のフラグ。
	private bool firstCreate = false;							//一回だけ動き用。


	//godparent用。
	public static RankingUI main;

	//スクロールビュー。
	[SerializeField]
	private UIScrollView ScrollObj;

	//リストクローン用オブジェクト。
	[SerializeField]
	private ViewLabels DeadObjOriginal;

	//ランキングの列。
	[SerializeField]
	private UITable tabel;
	/// <summary>
	/// Filled once by listCreate with GameConst.MAX_TOP_RANKING rows and reused by every later
	/// updateList call.
	/// </summary>
	private ViewLabels[] RankObjClone;		//リストクローン実体。
	
	//戻るボタン。
	[SerializeField]
	private UIButton returnButton;

	//現在のシーン。
	private RANKING_SCENE scene = RANKING_SCENE.START;

	//ランキングデータ。
	private SaveSystemData.RANKING[] RankingData;

	//リザルトの時間経過。
	private float resultTimer = 0.0f;

	//RETURNメッセージを消すまでの時間。
	private float timeMessageReturn = 0.0f;
	
	//以下ステータス用。
	[SerializeField]
	private UILabel NameLabel;
	[SerializeField]
	private UILabel ZanLabel;
	[SerializeField]
	private UILabel RankLabel;
	[SerializeField]
	private UILabel ScoreLabel;
	
	//Top,My決定のボタン。
	[SerializeField]
	private UIButton TopButton;
	private UISprite TopButtonSprite;
	[SerializeField]
	private UIButton MyButton;
	private UISprite MyButtonSprite;
	
	//現在のジャンル。
	private int NowMode = MY_MODE;
	/// <summary>
	/// NowMode picks whether updateList reads getTopRanking or getMyRanking, and which of the two
	/// buttons is highlighted.
	/// </summary>
	private const int TOP_MODE = 0;
	private const int MY_MODE = 1;

	//名前ボタン。
	[SerializeField]
	private UIButton NameButton;
	[SerializeField]
	private UIButton ScoreDetail;

	//キーボード記述用。
	private TouchScreenKeyboard keyboardPass;
	/// <summary>
	/// Set when the keyboard opens; checkKeyboard inspects the keyboard only while this is true.
	/// </summary>
	public bool checkKeyboardFlag = false;

	public override void OnStart(){
		base.OnStart ();
		type = UIEnum.UI_TYPE.RANKING_UI;

		//ゴットペアレント。
		main = this;
	}
	
	public override void OpenMove()
	{
		// Reset before fetching so each opening starts on the player's own ranking with the My
		// button highlighted.
		NowMode = MY_MODE;
		base.OpenMove ();
		updateData ();
		NameButtonSetting ();

		//ランキング情報の取得。
		if (NowMode == TOP_MODE) {
			RankingData = SaveLoad.MySystemData.getTopRanking();
		} else {
			RankingData = SaveLoad.MySystemData.getMyRanking();
		}

		// 一回目だけ。
		if (!firstCreate) {
			// Rows are built only on the first opening. Later openings reuse them, and the Top and
			// My buttons refresh their contents.
			listCreate ();
			firstCreate = true;
		}

		//戻るボタンの設定。
		returnButton.onClick.Clear ();
		returnButton.onClick.Add (new EventDelegate (delegate () {
			if (scene == RANKING_SCENE.SEL_WAIT){
				samuraiLib.ButtonEffect(returnButton.transform);
				// Leaving SEL_WAIT blocks further presses, and the zeroed timer gives the closing
				// fade its one second in Move.
				scene = RANKING_SCENE.FEAD_BACK;
				resultTimer = 0.0f;
				adClose();
			}
		}));

		//Topボタンの設定。
		TopButton.onClick.Clear ();
		TopButton.onClick.Add (new EventDelegate (delegate () {
			if (scene == RANKING_SCENE.SEL_WAIT){
				samuraiLib.ButtonEffect(TopButton.transform);
				NowMode = TOP_MODE;
				RankNowGenreChange();
				updateList();
			}
		}));
		// The button sprites are looked up here, so RankNowGenreChange must not run before
		// OpenMove has reached this point.
		TopButtonSprite = TopButton.GetComponent<UISprite> ();

		//Myボタンの設定。
		MyButton.onClick.Clear ();
		MyButton.onClick.Add (new EventDelegate (delegate () {
			if (scene == RANKING_SCENE.SEL_WAIT){
				samuraiLib.ButtonEffect(MyButton.transform);
				NowMode = MY_MODE;
				RankNowGenreChange();
				updateList();
			}
		}));
		MyButtonSprite = MyButton.GetComponent<UISprite> ();


		//初期化。
		initUI ();
		RankNowGenreChange ();


		// Ads open half a second after the screen opens. adClose runs when the back button is
		// pressed.
		Invoke ("adCreate", 0.5f);
	}

	//アド開く。
	private void adCreate()
	{
		Library.OpenGameFeatIcon ();
		AdfurikunUtility.openAdfuri = true;
	}
	
	//アド閉じる。
	private void adClose()
	{
		GameFeatObserver.CloseTopIcon = true;
		AdfurikunUtility.closeAdfuri = true;
	}

	private void RankNowGenreChange()
	{
		if (NowMode == TOP_MODE) {
			MyButtonSprite.spriteName = "ranking_btn_myranking2";
			MyButtonSprite.color = new Color (0.5f, 0.5f, 0.5f);
			TopButtonSprite.spriteName = "ranking_btn_top1";
			TopButtonSprite.color = new Color (1.0f, 1.0f, 1.0f);
		} else if (NowMode == MY_MODE) {
			MyButtonSprite.spriteName = "ranking_btn_myranking1";
			MyButtonSprite.color = new Color (1.0f, 1.0f, 1.0f);
			TopButtonSprite.spriteName = "ranking_btn_top2";
			TopButtonSprite.color = new Color (0.5f, 0.5f, 0.5f);
		}
	}

	// リスト作成。
	void listCreate()
	{
		// The array is sized by MAX_TOP_RANKING, and updateList indexes RankingData with the same
		// bound. Each fetched ranking array must therefore hold at least that many entries.
		RankObjClone = new ViewLabels[GameConst.MAX_TOP_RANKING];

		//30作る。
		for(int i=0;i<GameConst.MAX_TOP_RANKING;i++)
		{
			//データ作成。
			RankObjClone[i] = (ViewLabels)Object.Instantiate (DeadObjOriginal);
			RankObjClone[i].transform.parent = tabel.transform;
			RankObjClone[i].transform.localPosition = new Vector3 (0, 30 * i, 0);
			RankObjClone[i].transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			RankObjClone[i].gameObject.name = "List" + i;
		}
		
		//初期データ作成。
		updateList ();
		
		//見えなくする。
		DeadObjOriginal.gameObject.SetActive (false);

		// After the table lays out the rows, the scroll view is reinitialised through
		// onReposition.
		tabel.Reposition ();
		tabel.onReposition = delegate () {
			ScrollObj.scrollInit();
		};
		tabel.repositionNow = true;
	}

	// リスト更新。
	void updateList()
	{
		//ランキング情報の取得。
		if (NowMode == TOP_MODE) {
			RankingData = SaveLoad.MySystemData.getTopRanking();
		} else {
			RankingData = SaveLoad.MySystemData.getMyRanking();
		}

		//リストごとに。
		for (int i=0; i<GameConst.MAX_TOP_RANKING; i++) {

			//もし自分のランクだったら。
			bool flag = false;
			// A row whose id equals the player's id is tinted yellow (1, 1, 0.2) in all five
			// labels. Every other row is set back to white, so a Top/My switch clears stale
			// highlights.
			if(RankingData[i].id == SaveLoad.MySystemData.getID())
			{
				flag = true;
			}

			//順位ラベルの設定。
			RankObjClone[i].labels[Label_RANK].text = RankingData[i].rank.ToString();
			if(flag)
			{
				RankObjClone[i].labels [Label_RANK].color = new Color (1.0f, 1.0f, 0.2f);
			}
			else
			{
				RankObjClone[i].labels [Label_RANK].color = new Color (1.0f, 1.0f, 1.0f);
			}
	

			//名前ラベルの設定。
			RankObjClone[i].labels [Label_NAME].text = RankingData[i].name;
			if(flag)
			{
				RankObjClone[i].labels [Label_NAME].color = new Color (1.0f, 1.0f, 0.2f);
			}
			else
			{
				RankObjClone[i].labels [Label_NAME].color = new Color (1.0f, 1.0f, 1.0f);
			}
			
			//スラッシュラベルの設定。
			RankObjClone[i].labels [Label_LECODE].text = RankingData[i].Slash.ToString() + " Kill";
			if(flag)
			{
				RankObjClone[i].labels [Label_LECODE].color = new Color (1.0f, 1.0f, 0.2f);
			}
			else
			{
				RankObjClone[i].labels [Label_LECODE].color = new Color (1.0f, 1.0f, 1.0f);
			}
			
			//称号ラベルの設定。
			RankObjClone[i].labels [Label_TITLE].text = samuraiLib.getRankName(RankingData[i].Slash).name;
			if(flag)
			{
				RankObjClone[i].labels [Label_TITLE].color = new Color (1.0f, 1.0f, 0.2f);
			}
			else
			{
				RankObjClone[i].labels [Label_TITLE].color = new Color (1.0f, 1.0f, 1.0f);
			}

			//スコアラベルの設定。
			RankObjClone[i].labels [Label_SCORE].text = RankingData[i].score.ToString();
			if(flag)
			{
				RankObjClone[i].labels [Label_SCORE].color = new Color (1.0f, 1.0f, 0.2f);
			}
			else
			{
				RankObjClone[i].labels [Label_SCORE].color = new Color (1.0f, 1.0f, 1.0f);
			}

		} 

	}


	//UI初期化。
	void initUI()
	{
		//時間停止解除。
		Library.timeScaleChange (1.0f);
		
		//状態変更。
		scene = RANKING_SCENE.START;
		resultTimer = 0.0f;
	}

	// Update is called once per frame
	public override void Move () {
		base.Move ();

		//時間の更新。
		resultTimer += Time.deltaTime;

		//各シーンの更新。
		switch(scene)
		{
		//開始時の動きを表示。
		case RANKING_SCENE.START:
			//フェイドを明るくする動き。
			TaremakuMove.main.setOpenFlag();

			//演出終えたら。
			if(resultTimer >= 1.0f){

				//初期化。
				resultTimer = 0.0f;
				
				//状態変更。
				scene = RANKING_SCENE.SEL_WAIT;
			}
			break;

		//選択待ち時間。
		case RANKING_SCENE.SEL_WAIT:
			// The keyboard is polled, and the message countdown runs, only in this state.
			checkKeyboard();
			returnMessage();
			break;

		//タイトルに戻る移行の演出。
		case RANKING_SCENE.FEAD_BACK:
			//フェイドを暗くする動き。
			TaremakuMove.main.setCloseFlag();
			
			//演出終えたら。
			if(resultTimer >= 1.0f){
				// resultTimer was zeroed when back was pressed, so the close fade gets one second
				// before the title UI opens.
				scene = RANKING_SCENE.BACK_SCENE;
			}
			break;

		//戻るシーンに移行。
		case RANKING_SCENE.BACK_SCENE:
			//タイトルの開始UIを開く。
			UIManager.Instance.UI_Open(UIEnum.UI_TYPE.TITLE_UI);

			//UI終了。
			close();

			break;
		}
	}


	//ステータスボタンの設定。
	void NameButtonSetting()
	{
		//名前ボタン。
		NameButton.onClick.Clear ();
		NameButton.onClick.Add (new EventDelegate (delegate () {
			if (scene == RANKING_SCENE.SEL_WAIT){
				samuraiLib.ButtonEffect(NameButton.transform);
				onNameChangeGo();
			}
		}));

		//スコアボタン。ポップアップ。
		ScoreDetail.onClick.Clear ();
		// Unlike the other handlers, this one has no SEL_WAIT check, so the detail dialog can open
		// in any scene.
		ScoreDetail.onClick.Add (new EventDelegate (delegate () {
			// The cast comes before the division, so it is float division. For example, 150 deaths
			// with a divisor of 100 gives 1.5 + 1 = 2.5, which is then cut to two decimals.
			float temp = (float)SaveLoad.MySystemData.getDeadNum() / GameConst.DEAD_ENEMY_BAI + 1.0f;
			samuraiLib.ButtonEffect(ScoreDetail.transform);
			temp = (float)Library.ToRoundDown(temp,2);

			DialogBase.main.DialogOpen("MaxKill          " + SaveLoad.MySystemData.getHighScore() + " ×" +
			                           "\nMaxTitle         " + samuraiLib.getRankName(SaveLoad.MySystemData.getHighScore()).ScoreBairitu + " ×" +
			                           "\nCompletion       " + SaveLoad.MySystemData.getDeadVoicePar(false) + " ×" +
			                           "\nAllKill /" + GameConst.DEAD_ENEMY_BAI + " + 1  " + temp +
			                           "\n = " + SaveLoad.MySystemData.scoreCreate(),
			                           true, DialogBase.DIALOG_TYPE.NORMAL
			                           );
			                           }));
	}
	
	//初期データ入力。
	void updateData()
	{
		//名前。
		string nameTemp = SaveLoad.MySystemData.getMyname();
		// Each status label is written only when its text differs from the new value.
		if (NameLabel.text != nameTemp) {
			NameLabel.text = nameTemp;
		}
		
		//残機→切った数。
		string Zan = SaveLoad.MySystemData.getHighScore ().ToString() + " Kill";
		if (ZanLabel.text != Zan) {
			ZanLabel.text = Zan;
		}
		
		//称号。
		string rankString = samuraiLib.getRankName (SaveLoad.MySystemData.getHighScore ()).name;
		if (RankLabel.text != rankString) {
			RankLabel.text = rankString;
		}
		
		//スコア。
		string scoreStr = SaveLoad.MySystemData.scoreCreate().ToString();
		if (ScoreLabel.text != scoreStr) {
			ScoreLabel.text = scoreStr;
		}
	}

	//名前変更ボタンを押したらシーン変更。
	void onNameChangeGo()
	{		
		// The keyboard opens with the current name as its text. Its result is read in later frames
		// by checkKeyboard, not here.
		keyboardPass = TouchScreenKeyboard.Open (NameLabel.text, TouchScreenKeyboardType.Default);
		checkKeyboardFlag = true;
	}

	//キーボードからの入力。
	void checkKeyboard()
	{
		if (checkKeyboardFlag) {
			//キーボードが出ていない時。
			if(!keyboardPass.active){
				checkKeyboardFlag = false;

				//一文字もなかったら元の名前。
				if(keyboardPass.text.Length <= 0){
					DialogBase.main.DialogOpen("please \n One or more characters ", false, DialogBase.DIALOG_TYPE.NORMAL);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
				}
				//九文字以上だとやり直し。
				else if(keyboardPass.text.Length >= 9)
				{
					keyboardPass.text = NameLabel.text;
					DialogBase.main.DialogOpen("please \n Less than eight characters  ", false, DialogBase.DIALOG_TYPE.NORMAL);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
				}
				//漢字を使用したとき。
				else
				{
					// Each scan returns at the first rejected character, so nothing is shown,
					// saved or sent for that input.
					for(int a = 0;a<keyboardPass.text.Length;a++)
					{
						if(Library.IsKanji(keyboardPass.text,a))
						{
							keyboardPass.text = NameLabel.text;
							DialogBase.main.DialogOpen("Kanji Prohibition！", false, DialogBase.DIALOG_TYPE.NORMAL);
							SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
							return;
						}
					}

					//記号が入力された
					for(int i = 0; i<keyboardPass.text.Length; i ++)
					{
						if(IsKigou(keyboardPass.text,i))
						{
							keyboardPass.text = NameLabel.text;
							DialogBase.main.DialogOpen("Sign Prohibition！", false, DialogBase.DIALOG_TYPE.NORMAL);
							SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
							return;
						}
					}
					// Only a name that passed every check reaches here. It is shown, saved, and
					// then sent through WebApi.main.RankingUpdate.
					NameLabel.text = keyboardPass.text;
					SoundManager.main.Play(SoundManager.SOUND_TYPE.cursorsoft);
					SaveLoad.MySystemData.setMyname(NameLabel.text);
					WebApi.main.RankingUpdate();
				}
			}
		}
	}

	//記号が使われていないかのチェック。
	public static bool IsKigou( string s, int index )
	{
		// A character counts as a sign unless one of the five Library checks accepts it.
		var ch = s[index];
		if ( Library.IsHiragana ( ch ) ) { return false; }
		if ( Library.IsKatakana ( ch ) ) { return false; }
		if ( Library.IsAsciiDigit ( ch ) ) { return false; }
		if ( Library.IsFullwidthDigit ( ch ) ) { return false; }
		if ( Library.IsUpperLatin ( ch ) ) { return false; }
		return true;
	}

	
	//メッセージ変更。
	void messageChange(string msg)
	{
		// Starts a three-second countdown that returnMessage decreases each frame while waiting
		// for input.
		timeMessageReturn = 3.0f;
	}
	
	//メッセージを消すまでの時間。
	void returnMessage()
	{
		// Once the countdown passes zero it is reset to 0 and then goes slightly negative again,
		// alternating between 0 and minus one frame's time.
		if (timeMessageReturn < 0.0f) {
			timeMessageReturn = 0.0f;
		} else {
			timeMessageReturn -= Time.deltaTime;
		}
	}
}
