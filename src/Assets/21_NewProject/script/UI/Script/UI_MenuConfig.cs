/*
 * A menu panel that, on opening, moves the stage to its menu state and sets its return button to
 * go back to battle and close the panel.
 */
using UnityEngine;

public class UI_MenuConfig : UIBase
{
    //-------------
    //変数
    //-------------
    //ゲームに戻るボタン
    [SerializeField] private UIButton ReturnButton;

    //--------------
    //初期化処理
    //--------------
    public override void OnStart()
    {
        base.OnStart();
        type = UIEnum.UI_TYPE.MENU_CONFIG;
    }

    //--------------
    //開くとき バトルを止める
    //--------------
    public override void OpenMove()
    {
        base.OpenMove();
        StageManager.main.nextScene(StageManager.STAGE_SCENE.MENU_END);

        // Clearing before adding stops repeated openings from stacking handlers on the button.
        ReturnButton.onClick.Clear();
        ReturnButton.onClick.Add(new EventDelegate(() =>
        {
            //バトルに戻る
            StageManager.main.nextScene(StageManager.STAGE_SCENE.BATTLE_SCENE);
            close();
        }));
    }
}
