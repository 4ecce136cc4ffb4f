using UnityEngine;

public class UIEnum : MonoBehaviour
{
    /// <summary>
    /// オプション系
    /// 
    /// </summary>
    public enum UI_TYPE
    {
        TITLE_START_MENU,    //titleでのメニュー選択
        TITLE_GAME_START_WAIT,    //titleからゲーム

        START_UI,     //スタートカウント
        GAME_UI,      //ゲーム
        END_UI,       //ゲーム終了
        RESULT_UI,    //リザルトUI
        TITLE_UI,     //タイトルUI
        DEAD_VIUCE_UI, //死亡ボイス
        RANKING_UI,    //ランキングUI
        OUGI,     //書道


        /// <summary>
        /// OUGI is 9, so values 10 to 13 belong to no member. Integer casts into this enum must
        /// allow for the gap.
        /// </summary>
        MENU_CONFIG = 14,//初期設定用
    }

    /// <summary>
    /// メニュー画面用
    /// </summary>
    public enum MenuScene
    {
        MAIN_MENU

    }


}
