/*
 * Spawns, orders and resolves enemies for the battle scenes. It uses a fixed pool of
 * GameConst.MAX_ENEMY EnemyMove clones, made once in Start and later reactivated instead of
 * recreated. StageManager calls BattleMove each frame in BATTLE_SCENE and Special in
 * BATTLE_SPECIAL, and other scripts use the static main field to get the nearest enemy, the kill
 * count and the player. setPlayer must run before BattleInit or any spawn, since nearly every
 * method uses the player. After spawns and successful attacks, UpdateNowBattleIndex recomputes the
 * nearest and the targeted enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager : MonoBehaviour {
	[SerializeField] tk2dCamera GameCamera;
	private PlayerMove playerObj;
	private EnemyMove EnemyObj;
	[SerializeField] private EnemyMove enemyObjOriginal;
	[SerializeField] private ChickenMove chickenOriginal;
	/// <summary>
	/// Pool reused for every spawn; moveUpdate re-sorts it by x, so an index from getNowBattleIndex
	/// or getNowBattleTargetIndex only holds until the next sort.
	/// </summary>
	private EnemyMove[] EnemyObjHikae;
	private EnemyStatus.NOW_KAMAE NowGamekamae = EnemyStatus.NOW_KAMAE.ZAN;

	public static BattleManager main;

	bool PlayerAttack = false;
	float nowPoint = 0;
	float cameraBasePoint = 0;
	int nowStage = 0;
	private int nowEnemy = 0;	// 現在のエネミー
	private int deadEnemy = 0;	// 倒したエネミー

	private int kamaeTurn = 0;	// 型を変える間隔

	/// <summary>
	/// Starts at 100 and goes back to 100 whenever enemyCreate spawns an enemy whose kamae differs
	/// from the previous spawn's; deloldKamaePar lowers it by 0 to 99 with no floor.
	/// </summary>
	float oldKamaePar = 100;
	int oldRankIndex = 0;
	float battleTimer = 0;
	bool win = false;
	int hikae = 0;

	private void Start() {
		main = this;

		nowBattleIndex = 0;
		nowBattleTargetIndex = 0;

		EnemyObjHikae = new EnemyMove[GameConst.MAX_ENEMY];

		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			EnemyObjHikae[i] = Instantiate(enemyObjOriginal) as EnemyMove;
			EnemyObjHikae[i].transform.parent = this.transform;
			EnemyObjHikae[i].setRandomKamae();
			EnemyObjHikae[i].setKamaeWait(EnemyObjHikae[i].getkamae());

			EnemyObjHikae[i].name = "Enemy" + i;

			EnemyObjHikae[i].setDead(true);
			EnemyObjHikae[i].gameObject.SetActive(false);
		}
	}

	EnemyStatus.NOW_KAMAE oldKamae = EnemyStatus.NOW_KAMAE.ZAN;

	public void BattleInit() {
		nowPoint = 0;
		battleTimer = 0f;
		kamaeTurn = 0;
		NowGamekamae = EnemyStatus.NOW_KAMAE.ZAN;

		EnemyObj = EnemyObjHikae[0];
		EnemyObj.setKamae(EnemyStatus.NOW_KAMAE.ZAN);

		nowBattleIndex = 0;
		nowBattleTargetIndex = 0;

		kamaeUpdate();
		kamaeWait();
		kamaeWaitEnemy();

		UpdateNowBattleIndex();
	}

	private int nowBattleIndex = 0;
	private int nowBattleTargetIndex = 0;


	/// <summary>
	/// 現在戦う敵を更新する
	/// </summary>
	public void UpdateNowBattleIndex() {
		// Runs two nearest-enemy searches in one pass: the battle index skips dead and
		// special-dead enemies, and the target index also skips enemies with a death reservation;
		// -1 means none was found. Example: a reserved enemy at distance 120 and a free one at 200
		// give the battle index to the first and the target to the second. Only the target gets
		// setTarget(true).
		nowBattleIndex = -1;
		nowBattleTargetIndex = -1;
		var battleDistance = 999999f;
		var targetDistance = 999999f;

		var myPos = (Vector2)playerObj.transform.localPosition;
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			EnemyObjHikae[i].setTarget(false);

			if (EnemyObjHikae[i].getDeadSpecial() || EnemyObjHikae[i].getDead())
				continue;

			var distance = Vector2.Distance(myPos, EnemyObjHikae[i].transform.localPosition);
			if (distance < battleDistance) {
				battleDistance   = distance;
				nowBattleIndex   = i;
			}

			if (EnemyObjHikae[i].getDeadReservation())
				continue;

			if (distance < targetDistance) {
				targetDistance      = distance;
				nowBattleTargetIndex= i;
			}
		}
		if(nowBattleTargetIndex != -1){
			EnemyObjHikae[nowBattleTargetIndex].setTarget(true);
		}
	}


	public List<EnemyMove> getNearEnemys(bool shot = false) {
		List<EnemyMove> returnList = new List<EnemyMove>();
		for(int i = 0;i < EnemyObjHikae.Length;i++){
			if(EnemyObjHikae[i].getDeadSpecial() || 
			EnemyObjHikae[i].getDead())continue;
			
			//入るかどうかの判定はずべ抜けのビームがあるので、それに合わせる。
			float playerPointX = 0;
			// In shot mode an enemy is kept when its x is under shotX(0) + 100 or under shotX(1) +
			// 100, so shotX(0) = 300 keeps an enemy at x 350; otherwise its 3D distance to the
			// player must be under 250, or under 100 in RESULT.
			if(shot){
				for(int j = 0;j < 2;j++){
					playerPointX = playerObj.shotX(j);
					if(EnemyObjHikae[i].getX() < playerPointX + 100){
						returnList.Add(EnemyObjHikae[i]);
						break;
					}
				}
			}else{

				float clearPoint = 250;
				if(StageManager.main.getScene() == StageManager.STAGE_SCENE.RESULT){ clearPoint = 100; }

				if(Vector3.Distance(playerObj.transform.localPosition,
				EnemyObjHikae[i].transform.localPosition) < clearPoint){
					returnList.Add(EnemyObjHikae[i]);
				}
			}
		}
		return returnList;	
	}

	/// <summary>
	/// createNum counts the x slots used by normal spawning and only grows. While renzokuCreate is
	/// at least 1, passes come every 0.35 s instead of 0.5 s, with 45 units of spacing instead of
	/// 65.
	/// </summary>
	int createNum = 0;
	float EnemyCreateTimer = 0f;
	float EnemyCreateTimerAdd = 0f;
	int renzokuCreate = 0;

	private void moveUpdate() {

		EnemyCreateTimer -= Time.deltaTime;

		int specialCreateNum = 0;
		if (StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SPECIAL) {
			EnemyCreateTimer = 0;
			// Integer Random.Range excludes its max, so with under 25 kills this is always 2 and
			// with 100 kills it is 2 to 5; values above 15, which become possible from 375 kills,
			// are cut to 15.
			specialCreateNum = Random.Range(2, 2 + deadEnemy / 25);
			if (specialCreateNum >= 15)
				specialCreateNum = 15;
		}

		if (EnemyCreateTimer <= 0) {
			if (renzokuCreate >= 1) {
				EnemyCreateTimer = 0.35f;
			} else {
				EnemyCreateTimer = 0.5f;
			}

			for (int i = 0; i < EnemyObjHikae.Length; i++) {
				if (!EnemyObjHikae[i].gameObject.activeSelf) {

					float enemyInterval = 65;
					if (renzokuCreate >= 1) {
						enemyInterval = 45;
						KindFlag = true;
					} else {
						KindFlag = false;
					}

					// Normal spawning: if this candidate x is left of the player's x + 640, the
					// slot is skipped and createNum advances; otherwise the enemy is placed at 640
					// + createNum × spacing ± 10 and the pass ends. Example: createNum 10, spacing
					// 65 and player x 500 give a candidate near 1250, which is past 1140, so the
					// enemy spawns near 1290.
					float createPointX = 600 + createNum * enemyInterval + Random.Range(-20, 20);

					if (StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SPECIAL) {
						EnemyCreateTimer = 0;
						specialCreateNum--;
						// Special spawning fills inactive slots 740 to 1289 units right of the
						// player until specialCreateNum runs out, all within one call.
						enemyCreate(EnemyObjHikae[i], playerObj.getX() + 640 + Random.Range(100, 650));
						EnemyObjHikae[i].setKamaeWait(EnemyObjHikae[i].getkamae());
						if (specialCreateNum <= 0)
							break;
						continue;
					} else {
						if (createPointX < playerObj.getX() + 640) {
							createNum++;
							continue;
						} else {
							enemyCreate(EnemyObjHikae[i], (640 + createNum * enemyInterval) + Random.Range(-10, 10));
							createNum++;
							break;
						}
					}
				}

			}

			// Sorting puts the pool in left-to-right order, then each live enemy's z comes from
			// its index; with 10 slots, index 0 gets -120 and index 9 gets -102.
			System.Array.Sort(EnemyObjHikae, CellCompareToX);

			for (int i = 0; i < EnemyObjHikae.Length; i++) {
				if (EnemyObjHikae[i].getDead()) continue;
				var temp = EnemyObjHikae[i].transform.localPosition;
				temp.z = -100 + (i - EnemyObjHikae.Length) * 2;
				EnemyObjHikae[i].transform.localPosition = temp;
			}

			UpdateNowBattleIndex();
			UI_Game.main.UpdateKeyColor();

			// Counts down once per spawn pass; when it reaches 0, the next pass waits a full
			// second and KindFlag is cleared.
			if (renzokuCreate >= 1) {
				renzokuCreate--;
				if (renzokuCreate == 0) {
					EnemyCreateTimer = 1;
					KindFlag = false;
				}
			}
		}

		battleTimeSetting();

	}

	private static int CellCompareToX(EnemyMove x, EnemyMove y) {
		return (int)x.getX() - (int)y.getX();
	}

	/// <summary>
	/// Reactivates a pooled enemy at x on GROUND_Y and keeps its z; oldKamae then records this
	/// enemy's kamae for the next comparison.
	/// </summary>
	void enemyCreate(EnemyMove enemy, float x) {

		enemy.gameObject.SetActive(true);
		enemy.deadOff();
		if (oldKamae != enemy.getkamae())
			oldKamaePar = 100;
		oldKamae = enemy.getkamae();

		Vector3 EnemyPos = enemy.transform.localPosition;
		EnemyPos.x = x;
		EnemyPos.y = GameConst.GROUND_Y;
		enemy.transform.localPosition = EnemyPos;
	}


	private void battleTimeSetting() {
		Library.timeScaleChange(1 + deadEnemy * 0.01f);
	}

	//次勝負の入力関係
	private void kamaeWait() {
		playerObj.setKamaeWait(NowGamekamae);
	}

	//次勝負の入力関係
	private void kamaeWaitEnemy() {
		EnemyObj.setKamaeWait(NowGamekamae);
	}

	private void nowPointDel(float del) {
		nowPoint -= del;
		playerObj.setDamage(0.2f);
	}

	private float getNowPoint() {
		return nowPoint;
	}

	public void lifeUp(float val, float spVal) {
		playerObj.hpUp(val, spVal);
	}

	/// <summary>
	/// BATTLE_END makes StageManager freeze time for 2.5 unscaled seconds before the game-over
	/// screen; the player and every pooled enemy move to layer 9.
	/// </summary>
	public void BattleEnd() {
		StageManager.main.nextScene(StageManager.STAGE_SCENE.BATTLE_END);
		SoundBgm.main.StopBgm();
		playerObj.gameObject.layer = 9;
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			EnemyObjHikae[i].gameObject.layer = 9;
		}
	}

	private void kamaeUpdate() {
		if (NowGamekamae != playerObj.getkamae()) { NowGamekamae = playerObj.getkamae(); }
	}

	public void BattleMove() {
		moveUpdate();
		kamaeUpdate();
	}

	public void Special() {
		specialMove();
	}

	public int getNowBattleIndex() {
		return nowBattleIndex;
	}

	public int getNowBattleTargetIndex() {
		return nowBattleTargetIndex;
	}

	public EnemyMove getEnemy(int index) {
		return EnemyObjHikae[index];
	}
	public EnemyMove getEnemyNear() {
		int index = getNowBattleIndex();
		if (index == -1)
			return null;
		return EnemyObjHikae[getNowBattleIndex()];
	}

	public EnemyMove getTargetEnemyNear() {	//背向距離最短
		int index = getNowBattleTargetIndex();
		if (index == -1)
			return null;
		return EnemyObjHikae[getNowBattleTargetIndex()];
	}

	public PlayerMove getPlayer() {
		return playerObj;
	}

	/// <summary>
	/// 現在の敵が勝てているかを判定する
	/// </summary>
	/// <param name="plKamae">プレイヤーの型</param>
	/// <returns>勝っていたらtrue</returns>
	public bool BattleJud(EnemyStatus.NOW_KAMAE plKamae, bool press = false) {
		if(playerObj.AttackEnemy(plKamae, press)){
			UpdateNowBattleIndex();
			UI_Game.main.UpdateKeyColor();
			return true;
		}

		return false;
	}

	public EnemyStatus.NOW_KAMAE getNowKamae() {
		return playerObj.getkamae();
	}

	public void addEnemyDead() {
		deadEnemy++;
		// A chicken is spawned when the rank index changes, but only in BATTLE_SCENE; in other
		// scenes oldRankIndex is left as it is, so the change stays pending for a later kill.
		var s = samuraiLib.getRankName(deadEnemy);
		if (oldRankIndex != s.index) {
			if (StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SCENE) {
				ChickenCreate();
				oldRankIndex = s.index;
			}
		}
	}

	public int getEnemyDead() {
		return deadEnemy;
	}

	public bool GetPlayerAttack() {
		return PlayerAttack;
	}

	public void setPlayer(PlayerMove chara) {
		playerObj = chara;
	}

	public int getNowStage() {
		return nowStage;
	}

	public float getStageSizeBack() {
		return cameraBasePoint;
	}

	public float getCameraXPoint() {
		return GameCamera.transform.localPosition.x;
	}

	public void setDeadPlayer() {
		playerObj.setDead();
	}

	bool KindFlag = false;
	public bool getKamaeKindFlag() { return KindFlag; }

	public EnemyStatus.NOW_KAMAE getOldKamae() {
		return oldKamae;
	}

	public float getoldKamaePar() {
		return oldKamaePar;
	}
	public void deloldKamaePar() {
		oldKamaePar -= Random.Range(0, 100);
	}

	public void enemyAllDead() {
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			EnemyObjHikae[i].setErase();
		}
	}

	private void ChickenCreate() {

		//チキンでニワトリ
		ChickenMove chicken = Instantiate(chickenOriginal) as ChickenMove;

		//生成位置
		chicken.transform.localPosition = new Vector3(playerObj.transform.localPosition.x + 640, 750, 0);
	}

	public void playerStartResult() {
		playerObj.transform.localPosition = new Vector3(-100, GameConst.GROUND_RESURT_Y, 0);

		Vector3 cameraPos = GameCamera.transform.localPosition;
		cameraPos.x = 0;
		cameraPos.y = 0;
		GameCamera.transform.localPosition = cameraPos;

		playerObj.setKamae(EnemyStatus.NOW_KAMAE.NONE);
	}

	public void playerResultStartMove() {
		playerObj.setKamae(EnemyStatus.NOW_KAMAE.WALK);
		playerObj.setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
		playerObj.setMovePointX(320, 1f);
	}

	//前回の結果を呼ぶのに出現
	public int ResultEnemyCreate(int enemyNum) {
		// Fills inactive slots one at a time, stopping after enemyNum spawns or on a 50% chance
		// after each spawn, and returns how many it made. An enemyNum of 0 or less still spawns
		// one enemy if a slot is free; with no inactive slot the result is 0.
		int kaisu = 0;
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			if (!EnemyObjHikae[i].gameObject.activeSelf) {
				enemyCreate(EnemyObjHikae[i], 640 + Random.Range(-40, 40));
				float resultRandomX = 0;
				// Half come from the right near x 640 with scale -1, half from the left near x 0
				// with scale 1; this overwrites the x given to enemyCreate, and y is raised 0 to
				// 239 above GROUND_RESURT_Y.
				if (Random.Range(0, 2) == 0) {		//今回右から来るときで決まる
					resultRandomX = 640 + Random.Range(-40, 40);
					EnemyObjHikae[i].setResultLeft(false);
					EnemyObjHikae[i].transform.localScale = new Vector3(-1, 1, 1);
				} else {
					resultRandomX = Random.Range(-40, 40);
					EnemyObjHikae[i].setResultLeft(true);
					EnemyObjHikae[i].transform.localScale = new Vector3(1, 1, 1);
				}
				EnemyObjHikae[i].transform.localPosition = new Vector3(resultRandomX, GameConst.GROUND_RESURT_Y + Random.Range(0, 240), Random.Range(-20, 20));
				EnemyObjHikae[i].setKamaeWait(EnemyObjHikae[i].getkamae());
				main.UpdateNowBattleIndex();
				kaisu++;
				if (kaisu >= enemyNum) {
					break;
				}
				if (Random.Range(0, 2) == 0) { break; }
			}
		}
		return kaisu;
	}


	/// <summary>
	/// 気絶敵倒し
	/// </summary>
	private void specialInit() {
		specialStep = 0;
		specialTimer = 0;
	}

	/// <summary>
	/// The scene is switched before moveUpdate so this call takes the special branch and spawns the
	/// burst at once. Special stop is then set on every active enemy, new ones included, and
	/// specialInit restarts the step sequence.
	/// </summary>
	public void specialBattle() {

		specialKamae = EnemyStatus.NOW_KAMAE.TUKI;
		EnemyCreateTimerAdd = 0;
		playerObj.DamageAddClear();
		StageManager.main.nextScene(StageManager.STAGE_SCENE.BATTLE_SPECIAL);
		moveUpdate();
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			if (EnemyObjHikae[i].gameObject.activeSelf) {
				EnemyObjHikae[i].setSpecialStop(true);
			}
		}
		specialInit();
		UIManager.Instance.UI_Open(UIEnum.UI_TYPE.OUGI);
	}
	private int specialStep = 0;
	private float specialTimer = 0;
	private float CameraFirstX = 0;


	private void setSpecialPlayerMove() {
		playerObj.setKamae(EnemyStatus.NOW_KAMAE.WALK);
		playerObj.setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
		playerObj.setMovePointX(CameraFirstX + 640);
	}


	private EnemyStatus.NOW_KAMAE specialKamae;

	/// <summary>
	/// Step sequence on scaled time, each step resetting specialTimer: 0.4 s to the special pose, a
	/// 0.8 s hold, 0.5 s to the dash, 1.6 s of kills, a 0.6 s tuki fade followed by the ZAN shot,
	/// 0.4 s to the HARAI shot, and 1 s to return to BATTLE_SCENE, about 5.3 s in all. It does not
	/// advance while the player is dead.
	/// </summary>
	void specialMove() {
		if (playerObj.isDead())
			return;

		specialTimer += Time.deltaTime;

		switch (specialStep) {
			case 0:
				if (specialTimer >= 0.4f) {
					playerObj.setAfImage(true);
					playerObj.setKamae(EnemyStatus.NOW_KAMAE.SPECIAL);
					playerObj.setKamaeAnime(EnemyStatus.NOW_KAMAE.SPECIAL);
					specialTimer = 0;
					specialStep++;
				}
				break;

			case 1:
				if (specialTimer >= 0.8f) {
					specialTimer = 0;
					specialStep++;
				}
				break;
			case 2:
				if (specialTimer >= 0.5f) {
					specialTimer = 0;
					specialStep++;
					playerObj.setKamaeAnime(specialKamae);
					// The player tweens 896 units right over 1.5 s with the camera kept 200
					// behind; from x 1000 the targets are 1896 and 1696.
					float movePoint = playerObj.transform.localPosition.x + 640 + 256;
					float moveTime = 1.5f;
					iTween.MoveTo(playerObj.gameObject, iTween.Hash(
					"x", movePoint, "time", moveTime, "easetype", iTween.EaseType.linear, "islocal", true
					));

					iTween.MoveTo(GameCamera.gameObject, iTween.Hash(
					"x", movePoint - 200, "time", moveTime, "easetype", iTween.EaseType.linear, "islocal", true
					));

					playerObj.tukiOnOff(true);
					playerObj.tukiAlphe(1);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_special);
				}
				break;
			case 3:

				float moveTimer = 1.6f;
				deadSpecialEnemy();

				if (specialTimer >= moveTimer) {
					specialTimer = 0;
					specialStep++;
					playerObj.setKamae(EnemyStatus.NOW_KAMAE.ZAN);
					playerObj.setKamaeWait(EnemyStatus.NOW_KAMAE.ZAN);
				}
				break;
			case 4:
				float tukiTimer = 0.6f;

				playerObj.tukiAlphe(1 - specialTimer * 2);
				if (specialTimer >= tukiTimer) {
					playerObj.tukiOnOff(false);
					specialTimer = 0;
					specialStep++;

					playerObj.setKamaeAnime(EnemyStatus.NOW_KAMAE.ZAN);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_zan);
					playerObj.setSpecialShot(0, 0.25f, 600);
					for (int i = 0; i < EnemyObjHikae.Length; i++) {
						if (EnemyObjHikae[i].getDeadSpecial()) {
							EnemyObjHikae[i].setSpecialStop(false);
						}
					}
				}
				break;
			case 5:
				float haraiTimer = 0.4f;
				if (specialTimer >= haraiTimer) {
					specialTimer = 0;
					specialStep++;
					playerObj.setKamaeAnime(EnemyStatus.NOW_KAMAE.HARAI);
					SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_harai);
					playerObj.setSpecialShot(1, 1, 500);
				}
				break;
			case 6:
				if (specialTimer >= 1) {
					StageManager.main.nextScene(StageManager.STAGE_SCENE.BATTLE_SCENE);
					playerObj.setAfImage(false);
				}
				break;
		}
	}

	void deadSpecialEnemy() {
		for (int i = 0; i < EnemyObjHikae.Length; i++) {
			if (playerObj.transform.localPosition.x + 80 > EnemyObjHikae[i].transform.localPosition.x &&
			EnemyObjHikae[i].gameObject.activeSelf) {
				EnemyObjHikae[i].Godead();
			}
		}
	}


	float afImageTimer = 0;
}
