/*
 * Central table of gameplay constants that other classes read as GameConst.X: stage and screen
 * geometry, character and effect counts, engagement ranges, game-timer adjustments, SP and damage
 * rates, and ranking sizes. It also holds the DEAD_VOICES string table. The class derives from
 * MonoBehaviour but has only const and static members, so it never needs to be placed in a scene
 * to be used.
 */
using UnityEngine;

public class GameConst : MonoBehaviour
{
    public const int MAX_ENEMY = 60;
    /// <summary>
    /// Static but not readonly, so any code can replace the array or its entries at runtime.
    /// </summary>
    public static string[] DEAD_VOICES = {"あうっ","あーめん","あかん","あばよっ","あべしぃ","いぎぃい","いげげぇ",
		"いてぇー","いくぜっ","いぃどきょ","うぐっ","うわらは","うぎゃあ","うぼぁ","うんぽぅ","えべっ","えぽあ",
		"えひゃい","えんまぁ","えれきっ","おうのう","おのれ","おぼああ","おげぇえ","おゆるし","かんべん","かんべぇ",
		"がふっ","がっきー","がぁぁぁ","きるみー","きぇぇぇ","きいたぜ","きさまは","ぎゃああ","くまーっ","ぐふっ",
		"ぐぎぎぎ","くっそー","ぐわぁぁ","けぇぇい","げげげぇ","けびぃ","けふぃあ","けんごぉ","こっぷ","こうほお",
		"こて","こじろぉ","ころされ","さらば","さっかぁ","さもはん","さらだ","さぃたま","しぬぅ","しにたわ","しけい",
		"しんだ","じぅべぇ","するめ","すげぇえ","すぅぷ","すたばぁ","すちるっ","せがぁる","せっぷく","せぇぇい"
		,"せった","せんべい","そると","そこだ","そんなあ","そりゃ","そぅめん","たすけて","たらこ","たかり","たらちゃ",
		"たわば","ちぎれる","ちょんぱ","ちるど","ちゃーん","ちっぷ","つるべ","つんどら","つんでれ","つえええ","つべたぃ",
		"であえぇ","てらにあ","てれびぃ","てめっぷ","てやんで","とらえぃ","どう","とんちん","とろろ","とんぼ","なんだと",
		"なにやつ","なんじゃ","なんと","なむあみ","にとろ","にんにん","にんじゃ","にげろ","にんにく","ぬぬぬぅ","ぬるぬる","ぬーどる",
		"ぬぐっ","ぬわああ","ねたみ","ねぃまー","ねんごろ","ねえぇぇ","ねむい","のぶとら","のぶし","のべっ","のぶなが","のこっち",
		"はわわっ","ばかな","はらきり","ばんざい","ばわっ","ひえええ","ひいぃぃ","ひときり","ひでぇぶ","ひかえぉ","ふざけろ","ふべら",
		"ふげぇ","ふるふる","ふんっ","へろへろ","へぶぅん","ぺいっ","へんなの","へるにあ","ほほう","ほべぇ","ほご","ほげえぇ","ほんこん",
		"まばらぁ","まんせー","まらりあ","まぎゃあ","まぬぬぬ","みなごろ","みんな","みく","みえん","みきった","むむねん","むさしぃ","むぐぐ",
		"むぐああ","むうぅん","めると","めめしい","めだま","めぇーん","めっしっ","もぽあっ","もももん","もっか","もるるん","もげぇえ","ややや",
		"やられた","やんきぃ","やるきか","やべぇえ","ゆるして","ゆべっぇ","ゆうやけ","ゆるさん","ゆぃがは","よろしく","よよよい","よぅよぅ",
		"よぅと","よこやり","らんぼぅ","らぁぁぁ","らべんだ","らめぇー","らんらん","りぃちぃ","りりしい","りぎるど","りんぼぅ","りがらち","るぅべり",
		"るべりあ","るぅず","るっくす","るぁああ","れんごく","れぇぇべ","れっちり","れごぉぉ","れんだ","ろこつ","ろぼろぼ","ろうそん","ろんか",
		"ろいほぉ","わわわ","わたなべ","わらば","わっはは","わんわん","をぅをを","をした","をっか","をかし","をそどり","んー？","んまぁい",
		"んべぇぇ","んったあ","んっくう"
	};

    public const float STAGE_SIZE = 640.0f; // 全てのリソースはここをベースに作られている
    /// <summary>
    /// LOSE_POINT is a quarter of STAGE_SIZE (640 / 4 = 160).
    /// </summary>
    public const float LOSE_POINT = 160.0f;     // 右壁ライン
    /// <summary>
    /// Negative, so this line sits left of the x origin, unlike LOSE_POINT.
    /// </summary>
    public const float DEAD_POINT = -300.0f;// 左壁ライン

    public const float SP_POINT = 21500.0f;

    // キャラクターが移動するときに１フレームで移動できる値が決定する時に使う
    public const float FIRST_POINT = 100.0f;    // キャラクター初期配置ライン
    /// <summary>
    /// Half of STAGE_SIZE (640 / 2 = 320).
    /// </summary>
    public const float BASE_POINT = 320.0f;     // キャラクター基礎Y配置ライン
    public const float INTERVAL_POINT = 30.0f;  // キャラクターの間隔距離
    public const float KAMAE_POINT = 150.0f;	// キャラクター構えライン	// 右画面揺れ戻る距離
    public const float GROUND_Y = 515;          // 地面のライン

    public const float GROUND_RESURT_Y = 280;          // リザルト地面のライン

    public const int MAX_KAMAE_NUM = 30;	// 最大キャラ数

    public const float ATTACK_WAIT = 0.3f;  // 攻撃同士の間隔
    public const int POINT_X_MAX = 5;	// １エフェクト分 1s
    public const int POINT_Y_MAX = 5;	// 1エフェクト分 1iss



    public const int EnchantSkillMax = 10;
    public const int CharacterMax = 15;
    public const int ShotMax = 40;
    public const int EffectMax = 25;

    public const int PLAYER_NUM = 6;

    /// <summary>
    /// Same width as STAGE_SIZE; with ScreenSizeY this is a 2:3 portrait layout (640 x 960).
    /// </summary>
    public const int ScreenSizeX = 640;
    public const int ScreenSizeY = 960;

    /// <summary>
    /// The three enemy ranges nest from widest to narrowest: 700 for pushing, 520 for attacking,
    /// 400.
    /// </summary>
    public const int Target_EnemyRangePush = 700; // 敵が押しのけられる範囲
    public const int Target_EnemyRange = 520;     // 敵がこの距離に来たら攻撃に行く
    public const int Target_EnemyHukidasiRange = 400;     // 敵がこの距離に来たら攻撃に行く
    /// <summary>
    /// Evaluates to 1026 (640 + 64 + 64 + 256 + 2).
    /// </summary>
    public const int BACK_GROUND_SORA_SIZE = 640 + 64 + 64 + 256 + 2; // 背景の大きさ
    /// <summary>
    /// Evaluates to 1535 (1023 + 512).
    /// </summary>
    public const int BACK_GROUND_SORA_SIZE_TITLE = 1023+512; // 背景の大きさ
    public const int BACK_GROUND_SIZE = 513; // 背景の大きさ
    public const float DEAD_TIME = 1.0f;       // 死んでから次に兵士が出てくるまで時間

    /// <summary>
    /// SaveSystemData.scoreCreate divides the lifetime kill count by this value, so 2500 kills add
    /// 50% to the score and 5000 kills double it.
    /// </summary>
    public const int DEAD_ENEMY_BAI = 5000;    // 1000倍して表示する
    public const float Max_GameTimer = 25.0f;    // 攻撃したら時間追加して時間追加


    // 上記の追加秒数

    public const float hitAddTimer = 0.75f;
    /// <summary>
    /// Timer deltas are signed: two hits add 1.5 s, which is less than the 2.5 s one miss removes.
    /// </summary>
    public const float deadAddTimer = 2.0f;    // 一人殺した時加算
    public const float MissAddTimer = -2.5f;   // ミスしたときの減算

    /// <summary>
    /// Sizes the five top-ranking arrays that SaveLoad._InitializeSaveData allocates.
    /// </summary>
    public const int MAX_TOP_RANKING = 30; // ３０位までのランキングを記録　　ネット用処理でそのまま使う
    /// <summary>
    /// Sizes the five personal-ranking arrays that SaveLoad._InitializeSaveData allocates.
    /// </summary>
    public const int MAX_RANKING_MY = 30;  // 自分のランキングを３０人分保存しておく

    public const int MAX_DEAD_LINE = 46;  // 降伏話数の上限

	public const float AD_OPENTIME = 1.4f; // 教学人数表示時間


    /// <summary>
    /// Expressed as a fraction: 1.2 means 120%.
    /// </summary>
    public const float ENEMY_ATTACK_DAMAGE = 1.2f; // 通常攻撃で殺されるダメージは 120%
    public const float ENEMY_ATTACK_SP_UP = 0.065f; // 通常攻撃でSP側に多く加算
    public const float DAMAGE_SP_UP = 0.1f;     // ダメージ食らうとSP増える
    public const float SP_DOWN = 0.025f;        // SPの減り具合

    public const float ENEMY_ATTACK_HEAL = 0.05f; // をとなしい見物人が殺されたらPに回復がある
    public const float ENEMY_ATTACK_HEAL_SP = 0.025f;
}
