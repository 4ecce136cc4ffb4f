/*
 * Drives the stage as a scene state machine polled in Update. After a 0.4 s start, the player
 * walks in during MOVE_SCENE, BATTLE_START opens the game UI and initialises BattleManager, and
 * BATTLE_SCENE and BATTLE_SPECIAL pass each frame to it. Game over runs through BATTLE_END,
 * BATTLE_END2 and RESULT on timers. nextScene resets the shared timer, so each timed step counts
 * from entering its scene, and other scripts read the current scene through the static main field.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	public static StageManager main;

	public enum STAGE_SCENE {
		START_SCENE,
		MOVE_SCENE,
		BATTLE_START,
		BATTLE_SCENE,
		BATTLE_END,
		BATTLE_SPECIAL,
		BATTLE_END2,
		RESULT,
		MENU_END,
	}

	private int BeforDeadPar = 0;

	public PlayerMove Player;
	public BattleManager battle;
	private STAGE_SCENE scene;
	private float timer = 0;
	private float battleEndTime = 0;

	private void Awake() {
		main = this;
		// Handing over the player in Awake means BattleManager has it before BattleInit runs.
		battle.setPlayer(Player);
	}

	void Start() {
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.bgm);
		Library.timeScaleChange(1.0f);
		Library.settargetFrameRate();
	}

	// Update is called once per frame
	void Update() {
		timer += Time.deltaTime;

		switch (scene) {

			//スタートシーン
			case STAGE_SCENE.START_SCENE:
				if (timer >= 0.4f) {
					startScene();
					SaveLoad.InitializeAuto();
					BeforDeadPar = SaveLoad.MySystemData.getDeadVoicePar(true);
					timer = 0;
					TaremakuMove.main.setOpenFlag();
				}
				break;

			//武者を着水した後、バトルまで動く
			case STAGE_SCENE.MOVE_SCENE:
				moveScene();
				break;

			case STAGE_SCENE.BATTLE_START:
				BattleStartScene();
				break;

			//戦い中の処理
			case STAGE_SCENE.BATTLE_SCENE:
				BattleScene();
				break;
			
			//ゲームオーバー前の処理
			case STAGE_SCENE.BATTLE_END:
				battleEndMove();
				break;

			case STAGE_SCENE.BATTLE_SPECIAL:
				SpecialSceneMove();
				break;

			//ゲームオーバー前の処理
			case STAGE_SCENE.BATTLE_END2:
				gotoResult();
				break;

			//リザルトの処理
			case STAGE_SCENE.RESULT:
				break;

			//メニューのテキスト処理
			case STAGE_SCENE.MENU_END:
				break;

		}
	}
	//初期化周り
	void startScene() {
		//ステージ用の初期化
		stageSet();
	}

	void stageSet() {

		nextScene(STAGE_SCENE.MOVE_SCENE);

		Player.setKamae(EnemyStatus.NOW_KAMAE.WALK);
		Player.setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
		Player.setMovePointX(100, 2.5f);


	}

	void moveScene() {
		if (timer >= 2.5f) {
			nextScene(STAGE_SCENE.BATTLE_START);
			Player.setKamaeWait(EnemyStatus.NOW_KAMAE.WALK);
			UIManager.Instance.UI_Open(UIEnum.UI_TYPE.START_UI);
		}
	}

	void BattleStartScene() {
		UIManager.Instance.UI_Open(UIEnum.UI_TYPE.START_UI);
		nextScene(STAGE_SCENE.BATTLE_SCENE);
		battle.BattleInit();
		UIManager.Instance.UI_Open(UIEnum.UI_TYPE.GAME_UI);
	}

	void UI_Start() {
	}

	void BattleScene() {
		battle.BattleMove();
	}

	void SpecialSceneMove() {
		battle.Special();
	}

	void battleEndMove() {

		// Unscaled time is needed because the time scale is held at 0 here, where scaled time
		// would never reach 2.5 s.
		battleEndTime += Time.unscaledDeltaTime;
		Library.timeScaleChange(0);

		if (battleEndTime >= 2.5f) {
			Library.timeScaleChange(1);
			scene = STAGE_SCENE.BATTLE_END2;
			SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover);
			UIManager.Instance.UI_Open(UIEnum.UI_TYPE.END_UI);
			BattleManager.main.setDeadPlayer();
			GameFeatObserver.CloseTopIcon = true;
			timer = 0;
		}
	}

	void gotoResult() {
		Library.timeScaleChange(1);

		// Curtains start closing at 2.5 s and the result UI opens at 3.8 s; closing from fully
		// open takes about 0.89 s at 450 units per second.
		if (timer >= 2.5f) {
			TaremakuMove.main.setCloseFlag();

			if (timer >= 3.8f) {
				UIManager.Instance.UI_Clear();
				BackGroundManager.main.delete();
				BattleManager.main.enemyAllDead();
				UIManager.Instance.UI_Open(UIEnum.UI_TYPE.RESULT_UI);
				scene = STAGE_SCENE.RESULT;
			}
		}
	}

	public STAGE_SCENE getScene() {
		return scene;
	}

	public void nextScene(STAGE_SCENE next) {
		scene = next;
		timer = 0;
	}

	public int getBeforDeadPar() {
		return BeforDeadPar;
	}
}
