/*
 * Runs an enemy on top of CharaMain; each enemy object is reused. deadOff revives it at the spawn
 * point with a random stance. Each frame move either plays the death scaling or the normal
 * movement for the current scene, and updates the speech bubble that shows the stance. Godead
 * starts the death tweens, sound, scaling and rewards, and setErase, invoked 3.1 s later, hides
 * the enemy and moves it away. During the special-move scene, setSpecialStop freezes the enemy and
 * setSpdeadOn starts a short random delay before Godead.
 */
using UnityEngine;

/**
 * 敵行動
 */
public class EnemyMove : CharaMain {

	/**
	 * 吹き出し
	 */
	[SerializeField]
	private tk2dSprite hukidasi;
	
	// 加速ペナルティ
	// 0 = 通常/それ以外は移動速度を上げる
	private int Penalty = 0;
	// 死亡予約中ならtrue
	private bool DeadReservation = false;
	// ターゲットにされているかどうか
	private bool nowTarget = false;

	/*
	 *　死亡時用設定　
	*/
	private bool deadFlag = true;		// 死亡だったらtrue=何もしない
	/// <summary>
	/// The size that deadScale grows or shrinks the absolute x scale toward; Godead sets it.
	/// </summary>
	private float deadScaleVal = 1.0f;		// 殺した際のスケール
	/// <summary>
	/// Set once deadScale reaches its target. hukidasiMove has a local of the same name, which
	/// leaves this field untouched.
	/// </summary>
	private bool scaleOff = false;		// スケール拡大終了

	
	/// <summary>
	/// Sets the walking direction in the result scene, and also flips the death throw direction and
	/// the facing in deadScale.
	/// </summary>
	private bool resultLefttoRight = false;		// リザルト用移動	

	/*
	 *　必殺技演出用
	*/
	private bool specialStop = false;	// 止まります
	/// <summary>
	/// Set by setSpdeadOn; deadSpecial only counts down while this is true.
	/// </summary>
	private bool specialDeadOn = false;	// 止まってから消滅ON
	private float deadSpecialTimer = 0.0f;	// 消滅までのタイマー

	//main
	public override void onAwake()
	{
		// setEnemy is called before base.onAwake, so the enemy flag is already set when the base
		// hook runs.
		nowTarget = false;

		// これはEnemyです
		setEnemy (true);

		base.onAwake ();
	}
	
	// 毎フレームの動き
	public override void move () {
		base.move ();

		// 死亡したら巨大化して消える
		if (getDead ()) {
			deadScale ();
		} else {
			normalMove ();

			// A new random stance is chosen only when the stance is WALK or NONE, so a real stance
			// stays until death or deadOff.
			if (getkamae () == EnemyStatus.NOW_KAMAE.WALK || getkamae () == EnemyStatus.NOW_KAMAE.NONE) {
				// ランダムで構えを決めます
				setRandomKamae ();
			}
		}

		hukidasiMove ();

		// 一定の位置を通り過ぎたら死亡
		if (BattleManager.main.getPlayer ().getX () >= getX() + 2500) {
			// Kills the enemy once the player is 2500 units or more to its right; Godead does
			// nothing if the enemy is already dead.
			Godead();
		}
	}

	/*
	 * ふきだし
	 */
	void hukidasiMove() {
		// The bubble is always hidden in the result scene.
		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.RESULT) {
			hukidasi.gameObject.SetActive (false);
			return;
		}

		// 非表示フラグ
		bool scaleOff = false;
		// 遠距離フラグ
		bool farOff = false;

		/*
		 * ふきだし表示しないようにする
		 */
		// 一定の位置以上なら
		float dist = Vector2.Distance ( BattleManager.main.getPlayer ().transform.localPosition, transform.localPosition);

		// Only enemies within Target_EnemyHukidasiRange of the player, measured in 2D, show a
		// bubble.
		if (dist >= GameConst.Target_EnemyHukidasiRange) {
			farOff = true;
		}
		// 遠い・死んだら処理キャンセル
		if  (farOff || deadFlag || specialStop || specialDeadOn || getDeadSpecial () || DeadReservation){
			// The bubble stays hidden while the enemy is far away, dead, frozen or dying in the
			// special move, or marked for death.
			scaleOff = true;

		} else {
			// フキダシを更新
			sethukidasi ();
		}

		/*
		 * 位置指定
		 */
		float pos_y = 100;
		float scale = 1.0f;

		Vector3 hukiPos = hukidasi.transform.localPosition;
		Vector3 hukiScale = hukidasi.transform.localScale;

		// ターゲット近くなら拡大
		if (nowTarget) {
			// The targeted enemy gets a bubble that is 1.4 times larger and 40 units higher.
			pos_y = 140;
			scale = 1.4f;
		}

		hukiPos.y = pos_y;
		// The x scale is negated, so the bubble is drawn mirrored compared with its y scale.
		hukiScale.x = -scale;
		hukiScale.y = scale;

		hukidasi.transform.localPosition = hukiPos;
		hukidasi.transform.localScale = hukiScale;

		/*
		 * 設定
		 */
		// なければ処理キャンセル
		if (scaleOff) {
			hukidasi.gameObject.SetActive(false);
		
		// それ以外なら処理
		} else {
			hukidasi.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Marks the enemy to die. normalMove then speeds it up to 350 and stops it attacking. The
	/// bubble is replaced by a slash text effect for the current stance.
	/// </summary>
	public void setDeadReservation() {
		DeadReservation = true;
		
		hukidasi.gameObject.SetActive (false);
		
		EffectMain effect = EffectManager.Instance.effectAdd (EffectConst.EFFECT_TYPE.Slash_Moji);
		effect.transform.localPosition = hukidasi.transform.position;
		
		// 構えに合わせた文字を設定
		SlashMoji script = effect.GetComponent<SlashMoji> ();
		script.setKamae (getkamae ());
	}

	/// <summary>
	/// Resets this object so it can be spawned again: clears the death, penalty, reservation,
	/// special-move and attack state, picks a stance, faces left and sets the spawn position.
	/// </summary>
	public void deadOff() {
		// いったんふきだし消す
		hukidasi.gameObject.SetActive (false);
		
		iTween.Init(gameObject);

		// 死んでるかどうか判定を戻す
		deadFlag = false;

		// 加速ペナルティ
		Penalty = 0;
		
		// 死亡予約
		DeadReservation = false;

		initSpecial ();

		setAttack (false);

		// ランダムで構えを決めます
		setRandomKamae ();

		// 移動関係
		transform.localScale = new Vector3 (-1, 1, 1);

		// The spawn x is 704 past getStageSizeBack, on the ground line, at z of -5.
		transform.localPosition = new Vector3 (704.0f + BattleManager.main.getStageSizeBack(), GameConst.GROUND_Y, -5.0f);
	}
	
	/// <summary>
	/// Any value of 1 or more speeds up walking in normalMove; attackDamage resets it to 0.
	/// </summary>
	public void setPenaltyMove(int num) {
		Penalty = num;
	}
	
	public void setDead(bool flag) {
		deadFlag = flag;
	}
	public bool getDead() {
		return deadFlag;
	}

	public bool getDeadReservation() {
		return DeadReservation;
	}

	public void Godead () {
		// すでに死んでたら何もしない
		if (deadFlag == true) {
			return;
		}
		
		// 死亡
		deadFlag = true;
		
		// 散る位置
		float f_y = 0.0f;
		
		// 吹き飛ぶ位置
		float blow = 0.0f;
		
		// ===吹き飛ぶかの判定
		// 払いの場合
		if (getkamae () == EnemyStatus.NOW_KAMAE.HARAI) {

			// Each stance picks its own sound, end height and throw distance. If the stance is
			// none of the three, f_y and blow stay 0 and the tween heads for local (0, 0).
			SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_zan);
			
			f_y = Random.Range (1315.0f, 1715.0f);			// 散る位置
			if (resultLefttoRight == true) {
				// The integer Random.Range leaves out its upper bound, so the throw is 600 to 1299
				// units in the facing direction.
				blow = gameObject.transform.localPosition.x - Random.Range(600, 1300);	// 吹き飛ぶ量
			} else {
				blow = gameObject.transform.localPosition.x + Random.Range(600, 1300);	// 吹き飛ぶ量
			}
			// 斬の場合
		} else if ((getkamae () == EnemyStatus.NOW_KAMAE.ZAN)) {

			SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_tuki);

			f_y = Random.Range (-385.0f, -735.0f);			// 散る位置
			if (resultLefttoRight == true) {
				blow = gameObject.transform.localPosition.x - Random.Range(-200, 300);	// 吹き飛ぶ量
			} else {
				blow = gameObject.transform.localPosition.x + Random.Range(-200, 300);	// 吹き飛ぶ量
			}
				
		// 突きの場合
		} else if (getkamae () == EnemyStatus.NOW_KAMAE.TUKI) {

			SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_harai);

			f_y = Random.Range (45+420.0f, 45+420.0f+100.0f);			// 散る位置
			if (resultLefttoRight == true) {
				blow = gameObject.transform.localPosition.x - Random.Range(1500, 1800);	// 吹き飛ぶ量
			} else {
				blow = gameObject.transform.localPosition.x + Random.Range(1500, 1800);	// 吹き飛ぶ量
			}
		}
		
		// ふきだしクリア
		if (hukidasi.gameObject.activeSelf == true) {
			
			// A slash text effect is spawned only if the bubble was showing, at the bubble's
			// position.
			hukidasi.gameObject.SetActive (false);
				
			EffectMain effect = EffectManager.Instance.effectAdd (EffectConst.EFFECT_TYPE.Slash_Moji);
			effect.transform.localPosition = hukidasi.transform.position;
			
			// 構えに合わせた文字を設定
			SlashMoji script = effect.GetComponent<SlashMoji> ();
			script.setKamae(getkamae());
		}
		
		// 死亡移動
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", blow, 
			"y", f_y, 
			"time", 2.5f,
			"easetype",iTween.EaseType.linear,
			"islocal",true
			));
		
		// The death clip uses the stance the enemy had when it died.
		setKamaeEnemyDead ();
		
		// 回転消去
		iTween.RotateTo(gameObject, iTween.Hash(
			"z", 360 * 4,
			"time", 2.2f,
			"easetype",iTween.EaseType.linear
			));
		
		// スケール調整
		int num = Random.Range (0, 5);
		// num is 0 to 4. 0 gives a small end size and 1 a large one, 20% each. 2 to 4 stay close
		// to normal size, 60% of deaths.
		if (num == 0) {
			deadScaleVal = Random.Range (0.5f, 0.8f);
		} else if (num == 1) {
			deadScaleVal = Random.Range (1.5f, 2.5f);
		} else {
			deadScaleVal = Random.Range (0.8f, 1.5f);
		}

		// スケール操作したかどうか
		scaleOff = false;

		/*
		 * 必殺技演出じは強化する
		 */
		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.BATTLE_SPECIAL
			|| StageManager.main.getScene () == StageManager.STAGE_SCENE.RESULT) {

			// In the special-move and result scenes the same num picks wider ranges, up to 5.5
			// times size.
			if (num == 0) {
				deadScaleVal = Random.Range (0.2f, 0.5f);
			} else if (num == 1) {
				deadScaleVal = Random.Range (2.5f, 5.5f);
			} else {
				deadScaleVal = Random.Range (0.6f, 2.0f);
			}
		}

		// 3.1秒後に消去
		Invoke ("setErase", 3.1f);

		// リザルトの場合は実行しない

		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.RESULT) {
			// In the result scene the kill is not counted and gives no voice or gauge.
			return;
		}

		// 敵の登録
		BattleManager.main.addEnemyDead ();

		// The death voice plays with a chance of 1 in 20 when getVoiceFeaver is true, and 1 in 50
		// otherwise.
		var dice = false;
		if (samuraiLib.getVoiceFeaver ()) {
			if (Random.Range(0, 20)==0) {
				dice = true;
			}
		} else if (Random.Range(0, 50)==0) {
			dice = true;
		}

	
		if (dice) {
			EffectMain effect = EffectManager.Instance.effectAdd(EffectConst.EFFECT_TYPE.Dead_Voice);
			effect.GetComponent<deadVoice>().setPosition(transform.localPosition);
		}
		

		// 必殺技演出のときはゲージの上がり方を変えておく
		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.BATTLE_SPECIAL) {
			// Special-move kills restore life but add nothing to the special gauge.
			BattleManager.main.lifeUp (GameConst.ENEMY_ATTACK_HEAL_SP, 0);
		} else {
			BattleManager.main.lifeUp(GameConst.ENEMY_ATTACK_HEAL , GameConst.ENEMY_ATTACK_SP_UP);
		}


	}
	// 非表示にして画面外に移動する
	public void setErase() {
		// 移動関連リセット
		iTween.Init(gameObject);
		
		// 非表示
		gameObject.SetActive (false);
		// Moves the hidden object far outside the play area until deadOff places it again.
		transform.localPosition = new Vector3 (40000, -40000, 0.0f);
	}
	
	// ランダムで構えを決めます
	public void setRandomKamae() {

		// 前の構えを参照する
		EnemyStatus.NOW_KAMAE oldKamae = BattleManager.main.getOldKamae ();

		// num is 0 to 99. With getoldKamaePar at 70, a new stance is drawn for 71 to 99 (29%).
		// Otherwise the last stance is kept and that percentage is lowered. A new draw can still
		// give the same stance again.
		int num = Random.Range (0, 100);

		// 前と違う構えにするか
		if (num > BattleManager.main.getoldKamaePar () || oldKamae == EnemyStatus.NOW_KAMAE.NONE ) {

			int rnd = Random.Range (0, 3);
		
			switch (rnd) {
			case 0:
				oldKamae = EnemyStatus.NOW_KAMAE.ZAN;
				break;
			case 1:
				oldKamae = EnemyStatus.NOW_KAMAE.TUKI;
				break;
			case 2:
				oldKamae = EnemyStatus.NOW_KAMAE.HARAI;
				break;
			}	

		} else {
			// 次の構えを減らしておく
			BattleManager.main.deloldKamaePar ();
		}

		// 構え更新
		setKamae (oldKamae);
		// setKamaeWait stores the stance too and plays its wait or walk clip.
		setKamaeWait (oldKamae);

		sethukidasi ();
	}

	/**
	 * フキダシ設定
	 */
	private void sethukidasi()
	{
		// Builds "fukidasi_zan", "fukidasi_tuki" or "fukidasi_harai"; any other stance leaves the
		// sprite as it was.
		string kind = "fukidasi_";
		
		switch (getkamae ()) {
		case EnemyStatus.NOW_KAMAE.ZAN:
			kind += "zan";
			break;
		case EnemyStatus.NOW_KAMAE.TUKI:
			kind += "tuki";
			break;
		case EnemyStatus.NOW_KAMAE.HARAI:
			kind += "harai";
			break;
		default:
			// マークが見つからなかったらおわり
			return;
		}
		
		hukidasi.SetSprite(kind);		
	}

	/**
	 * 普通の動き
	 */
	private void normalMove() {

		// リザルトの場合はリザルト用移動
		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.RESULT) {
			// Scenes and states are checked in order: result walk, special-move death wait,
			// special death freeze, special-move walk, then normal battle only.
			moveResult();
			return;
		}

		if (specialStop || specialDeadOn) {
			deadSpecial();
			return;
		}
		// 必殺技死亡中ならなにもしない
		if (getDeadSpecial ()) {
			return;
		}

		// 必殺技中なら必殺技用移動
		if (StageManager.main.getScene () == StageManager.STAGE_SCENE.BATTLE_SPECIAL) {

			specialMove();

			return;
		}
		// バトル状態でない場合は実行しない
		if (StageManager.main.getScene () != StageManager.STAGE_SCENE.BATTLE_SCENE) {
			return;
		}

		// 降下状態なら対象外
		if (fallMove() == true) {
			// While still falling to the ground the enemy neither attacks nor walks.
			return;
		}
		
		// =================== 停止判定
		// プレイヤー位置と自分が一定距離になったら停止
		PlayerMove player = BattleManager.main.getPlayer ();
		
		// 予測地点に来たら
		if (transform.localPosition.x - 60.0f < player.transform.localPosition.x) {

			// まだ攻撃してないなら攻撃する
			if (getAttack() == false) {

				// 死亡予約した場合は攻撃しない
				if (DeadReservation == false && player.isMuteki() == false) {
					// アニメ再生開始
					setKamaeAnime (getkamae ());
					
					// ダメージ判定はアニメ決定後すぐ
					Invoke ("attackDamage", 0.45f);
					
					// 構えキャンセル
					Invoke ("attackRelece", 0.85f);
					
					// 攻撃中設定
					setAttack (true);
				}
			}
			// 予測に来ていない場合は立っているだけ
		} else {
			// Until its x minus 60 is below the player's x, an idle enemy only plays its wait or
			// walk clip. Inside that zone, an idle enemy that is not marked for death, against a
			// player who is not invincible, plays its attack, calls attackDamage after 0.45 s and
			// attackRelece after 0.85 s.
			if (getAttack() == false) {
				setKamaeWait (getkamae ());
			}
		}


		// **************************** 移動量
		// スピード判定指定
		float moveSpeed = 80.0f;

		// 攻撃中は移動しない
		if (getAttack () == true) {
			// The speed stays 0 while attacking until attackRelece clears the flag.
			moveSpeed = 0.0f;

		} else if (DeadReservation == true) {
			// 死亡予約した場合は死亡ディレイ値にはやく到達する必要がある
			moveSpeed = 350.0f;

		} else if (Penalty >= 1) {
			// Each penalty step adds 40, so a penalty of 2 walks at 160 units per second. An
			// invincible player gives the same 80 as the default.
			moveSpeed = 80 + (Penalty*40);

		} else if(player.isMuteki() == true ) {
			moveSpeed = 80.0f;
		}
		
		// 左に動いて行く
		Vector3 newPos = transform.localPosition;
		
		// 移動させる
		newPos.x -= moveSpeed * Time.deltaTime;
		
		// 位置を設定する
		transform.localPosition = newPos;
	}

	
	/**
	 * 敵がプレイヤーに攻撃したらダメージを与える
	 */
	void attackDamage () {
		// 死んだ場合は無視する
		if (getDead () == true || getDeadSpecial () ==true) {
			// Checked again because state can change in the 0.45 s after the Invoke, such as a
			// death or a reservation.
			return;
		}
		// 死亡予約した場合は攻撃しないのでココの処理に入ってはいけない
		if (DeadReservation == true) {
			return;
		}
		
		PlayerMove player = BattleManager.main.getPlayer ();
	
		// 加速ペナルティを戻しておく
		Penalty = 0;

		// Hitting the player also clears any speed penalty.
		player.Damage(true);
	}
	
	public void setTarget(bool flag) {
		nowTarget = flag;
	}
	public bool getTarget() {
		return nowTarget;
	}

	/**
	 * 退場
	 */
	void deadScale() {
		// For a larger target the scale grows by deadScaleVal per second, so reaching 2.0 from 1.0
		// takes 0.5 s, and z moves to -250. For a smaller target it shrinks by 0.5 per second, so
		// reaching 0.6 from 1.0 takes 0.8 s, and z moves to -100.
		Vector3 scale = gameObject.transform.localScale;
		Vector3 newPos = gameObject.transform.localPosition;
		
		// 死亡スケールですでに終了してるならおわり
		if (scaleOff == true) {
			return;
		}
		// 拡大処理をする
		if (scale.x < 0) {
			// Uses the absolute x scale, because facing is stored as the sign of x.
			scale.x *= -1.0f;
		}
		
		// 等倍じゃない場合は拡大縮小する
		if (deadScaleVal > scale.x) {
			
			float newScale = Time.deltaTime * deadScaleVal;
			
			scale.x += newScale;
			
			if (deadScaleVal <= scale.x) {
				scale.x = deadScaleVal;
				scaleOff = true;
			}
			newPos.z = -5.0f - 45.0f - 200.0f;
			
		} else if (deadScaleVal < scale.x) {
			
			float newScale = Time.deltaTime / 2.0f;
			
			scale.x -= newScale;
			
			if (deadScaleVal >= scale.x) {
				scale.x = deadScaleVal;
				scaleOff = true;
			}
			
			newPos.z = -5.0f - 45.0f - 50.0f;
		}

		// スケール変更はココでやる
		if (resultLefttoRight == true) {
			// The sign of x follows resultLefttoRight, so the enemy faces right when that flag is
			// set and left otherwise.
			gameObject.transform.localScale = new Vector3 (scale.x , scale.x , 1);
		} else {
			gameObject.transform.localScale = new Vector3 (-scale.x , scale.x , 1);
		}

		// 位置調整
		gameObject.transform.localPosition = newPos;
	}

	public void setResultLeft(bool flag) {
		resultLefttoRight = flag;
	}

	/**
	 * リザルトの移動
	 */
	void moveResult() {
		// 死んだら何もしない
		if (deadFlag == true) {
			return;
		}
		// Walks at 300 per second on the result ground line and at 150 while descending at 150 per
		// second. It turns around at x 426 and x 213.
		float resultWalk = 300.0f;
		
		Vector3 pos = transform.localPosition;

		// 位置調整.
		if (pos.y > GameConst.GROUND_RESURT_Y) {
			resultWalk = 150.0f;
			pos.y -= Time.deltaTime * 150.0f;

		} else {
			pos.y = GameConst.GROUND_RESURT_Y;	
		}
		
		// 右に行ったり左に行ったり
		if (resultLefttoRight == true) {
			pos.x += resultWalk * Time.deltaTime;;
			if (pos.x >= 426.0f) {
				resultLefttoRight = false;
			}
		} else {
			pos.x -= resultWalk * Time.deltaTime;;
			if (pos.x <= 213.0f) {
				resultLefttoRight = true;
			}
		}
		
		// 位置設定
		transform.localPosition = pos;
		
		
		// 常に歩き状態
		setKamaeWait(getkamae());
	}

	/**
	 * 必殺中の死亡
	 */
	public bool getDeadSpecial() {
		// Reports the special-move freeze flag, which marks an enemy waiting to die in the special
		// move.
		return specialStop;
	}	
	private void initSpecial () {
		specialStop = false;	// 停止フラグ
		specialDeadOn = false;	// 少々開けて死亡
		deadSpecialTimer = 0.0f;
	}	
	/// <summary>
	/// Freezing stops the animation; releasing the freeze puts back the wait or walk clip for the
	/// current stance.
	/// </summary>
	public void setSpecialStop (bool flag=true) {
		specialStop = flag;

		if (flag==false) {
			setKamaeWait (getkamae ());
		} else {
			animeStop ();
		}
	}
	public void setSpdeadOn () {
		specialDeadOn = true;
		// Staggers special-move deaths by 0 to 0.5 s, so the enemies do not all die on the same
		// frame.
		deadSpecialTimer = Random.Range(0.0f,0.5f);
	}

	/**
	 * 必殺中の動き
	 */
	private void specialMove() {
		// 死んだら何もしない.
		if (deadFlag == true) {
			return;
		}

		// 必殺中の死亡モードのはちょっと少々開けて死亡スタート
		if (specialStop == true) {
			// Enemies that are not frozen walk left at 45 units per second during the special
			// move.
			deadSpecial ();
		} else {
			// 敵の歩くスピード
			float resultWalk = 45.0f;
			
			Vector3 pos = transform.localPosition;
			
			// 移動量
			pos.x -= resultWalk * Time.deltaTime;
			
			// 位置設定
			transform.localPosition = pos;
		}
	}
	
	/**
	 * 必殺中の死亡待ち
	 */
	private void deadSpecial() {
		// 死亡スタートしてるなら
		if (specialDeadOn == true) {
			// When the delay ends Godead sets deadFlag, and move switches to deadScale on the next
			// frame.
			deadSpecialTimer -= Time.deltaTime;
			if (deadSpecialTimer <= 0.0f) {
				// 死亡状態に設定する
				Godead();
			}
		}
	}

}
