using UnityEngine;

public class GameEnum : MonoBehaviour {
    /// <summary>
    /// Each member name must equal an AudioClip name in SoundBgm.clips, and its value indexes
    /// SoundBgm.loopStartTimer.
    /// </summary>
    public enum SOUND_TYPE_BGM
    {
        bgm,
    }

    public enum TITLE_FLOW
    {
        START_WAIT,         // アニメ終わり
        START,				// アニメ開始

        GO_GAME_WAIT,		// ゲームモードが選択されて、一定時間ブレードボタン処理動かないように

        WAIT_PUSH,			// プレスアニメーション

        GAME,				// ゲーム中

        GAME_END,				// ゲーム後の輝くTimerStart fade
        GAME_END_WAIT,				// ゲーム後の輝く
        GAME_RESULT,				// ゲーム後の表示
        GAME_OVER,				// 使うかわからない

        UP_GRADE,

        /// <summary>
        /// Kept last so its value equals the number of flow states.
        /// </summary>
        Num
    };
}
