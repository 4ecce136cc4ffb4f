/*
 * Base component for characters. Awake adds a CharaStatus, finds the AnimeBase on the same
 * GameObject and then calls the onAwake hook. Each frame it runs the overridable move and then the
 * damage flicker. It holds the current stance and the attack and enemy flags, passes stance
 * changes to AnimeBase, and moves the object with iTween or by falling to the ground line.
 */
using UnityEngine;

/**
 * キャラクタの親 
 */
public class CharaMain : MonoBehaviour {
	
	//main
	// 自分のキャラクタステータス管理クラス
	private CharaStatus status;
	// 自分の適切なアニメーションを表示させるクラス
	private AnimeBase anime;

	/*
	 * 移動関連 
	 */
	// 外部から目的地を指定したら移動する
	private float movePointX = 0.0f;		// 移動目的地
	private float damageTimer = 0.0f;		// ダメージ用タイマー

	// 敵共通設定
	private float blow = 0.0f;		// 吹き飛ぶ量
	/// <summary>
	/// setKamae stores the stance without touching the animation; setKamaeWait stores it and also
	/// plays the wait or walk clip.
	/// </summary>
	private EnemyStatus.NOW_KAMAE nowkamae = EnemyStatus.NOW_KAMAE.NONE;		// 現在の構え状態

	private bool attack = false;		// 攻撃中はtrue

	private bool isEnemy = false;		// 敵にする時はtrueにしてください

	private float DMInterTime = 0.0f;		// ダメージ持続タイマー
	/// <summary>
	/// Flips every frame while damage lasts, so the sprite alternates between full and half alpha.
	/// </summary>
	private bool DMAlphe = false;

	void Awake () {

		// 自分のクラスを作る
		status = gameObject.AddComponent<CharaStatus> ();

		anime = GetComponent <AnimeBase> ();

		// Runs after status and anime are set, so overrides can use both.
		onAwake ();
	}

	public virtual void onAwake()
	{ }
	
	// 更新
	void Update () {
		move ();
		DamageMove ();
	}
	
	// セリフ設定
	public void setSerifu(string name)
	{
	}

	// ステータスクラスを返す
	public CharaStatus getCharaStatus() {
		return status;
	}

	public void setKamae(EnemyStatus.NOW_KAMAE kamae) {
		nowkamae = kamae;
	}

	public void animeStop() {
		anime.stop ();
	}

	/// <summary>
	/// Builds the same name that AnimeBase.setNowAnime would, such as "Enemy_HARAI", and skips the
	/// call if that clip is already playing.
	/// </summary>
	public void setKamaeAnime(EnemyStatus.NOW_KAMAE kamae) {
		// 同じアニメならスルーする
		if (anime.charaAnime.IsPlaying ((isEnemy ? "Enemy_" : status.kind + "_") + kamae)) {
			return;
		}

		anime.setNowAnime (kamae);
	}

	/**
	 * 構えとアニメを更新します
	 */
	public void setKamaeWait(EnemyStatus.NOW_KAMAE kamae) {
		// 構えも更新しておく
		nowkamae = kamae;

		// Enemies play the "_Walk" clip set and other characters the "_Wait" set.
		if (isEnemy) {
			anime.setNowAnimeWalk (kamae);
			
		} else {
			anime.setNowAnimeWait (kamae);
		}
	}

	/**
	 * アニメクラスを返します
	 */
	public AnimeBase getAnimeBase() {
		return anime;
	}

	/**
	 * 死亡の場合
	 */
	public void setKamaeEnemyDead() {
		anime.setNowAnimeDead (nowkamae);
	}

	// ============ 操作関連
	// 目標地点にMoveする
	public void setMovePointX(float x) {
		// Defaults to a linear 1.5 second tween of local x.
		setMovePointX (x, 1.5f);
	}
	// 目標地点にMoveする
	public void setMovePointX(float x, float timer) {

		iTween.Init(gameObject);

		// 移動
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", x, 
			"time", timer,
			"easetype",iTween.EaseType.linear,
			"islocal",true
			));

	}
	/// <summary>
	/// ダメージモーション再生時間を設定する
	/// </summary>
	/// <param name="time">Time.</param>
	public void setDamage(float time) {
		damageTimer = time;
	}

	/// <summary>
	/// ダメージ再生.
	/// </summary>
	void DamageMove() {

		// The timer only counts down while it is above zero. On the frame it runs out the sprite
		// goes back to opaque white. Until then alpha toggles between 1 and 0.5 each frame, so the
		// flicker speed follows the frame rate.
		if (damageTimer <= 0) {
			return;
		}

		damageTimer -= Time.deltaTime;

		if (damageTimer <= 0) {
			Color col = new Color (1, 1, 1, 1);

			anime.setColor (col);

			return;
		}

		// 画像点滅
		if (DMAlphe == true) {
			Color col = new Color (1, 1, 1, 1);
			anime.setColor (col);
			DMAlphe = false;

		} else {
			Color col = new Color (1, 1, 1, 0.5f);
			anime.setColor (col);
			DMAlphe = true;				
		}
	}

	/**
	 * 現在の構えを返す
	 */
	public EnemyStatus.NOW_KAMAE getkamae()
	{
		return nowkamae;
	}

	// 敵共通設定**************************************
	/**
	 * 各移動などを組み込む
	 */
	public virtual void move()
	{}

	// 攻撃中設定
	public void setAttack(bool flag) {
		attack = flag;
	}
	public bool getAttack() {
		return attack;
	}
	/// <summary>
	/// EnemyMove also calls this by name through Invoke. It clears the attack flag and puts the
	/// character back in its wait or walk clip for the current stance.
	/// </summary>
	public void attackRelece() {
		attack = false;

		setKamaeWait (getkamae());
	}
	/**
	 * 落下移動します
	 * 落下中ならtrueを返します
	 */
	public bool fallMove() {
			
		bool ret = false;
			
		Vector3 pos = transform.localPosition;
			
		// 高いなら下に移動
		if (pos.y > GameConst.GROUND_Y) {
				
			// Falls at 150 units per second, so starting 30 units above GROUND_Y takes about 0.2
			// s. Once y is at or below the line it is set to GROUND_Y and false is returned.
			float moveSpeed = 150.0f;
			
			pos.y -= moveSpeed * Time.deltaTime;
				
			ret = true;
				
		} else {
			// 下限なら位置固定
			pos.y = GameConst.GROUND_Y;
		}
			
		// 位置設定
		transform.localPosition = pos;
			
		return ret;
	}
	
	/**
	 * 自分の座標を渡します
	 */
	public float getX () {
		return transform.localPosition.x;
	}
	
	/**
	 * 敵かどうか返します
	 */
	public bool getEnemy () {
		return isEnemy;
	}
	/**
	 * 敵かどうか設定します
	 */
	public void setEnemy(bool flag) {
		isEnemy = flag;
	}
	
}
