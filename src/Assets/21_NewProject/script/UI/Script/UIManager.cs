/*
 * Keeps the scene's UI panels behind the static Instance, which Awake sets. Awake runs each
 * panel's OnStart once and then hides the panel. UI_Open shows the first panel of a type and
 * starts its opening move. UI_Clear closes every panel that is active.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    //---------------------------------------------------------------
    //変数
    //---------------------------------------------------------------
    public static UIManager Instance;

    //シーンにあるUI
    [SerializeField] private UIBase[] uis;

    //---------------------------------------------------------------
    //Unity関数
    //---------------------------------------------------------------
    private void Awake()
    {
        Instance = this;

        //開く前に一回だけ初期化して隠す
        for (int i = 0; i < uis.Length; i++)
        {
            uis[i].OnStart();
            uis[i].gameObject.SetActive(false);
        }
    }

    //---------------------------------------------------------------
    //指定関数
    //---------------------------------------------------------------

    //-----
    //UIを開く 先に表示してから開く動き
    //-----
    public void UI_Open(UIEnum.UI_TYPE type)
    {
        for (int i = 0; i < uis.Length; i++)
        {
            // The type is compared after OnStart has run in Awake, and UI_MenuConfig, for one,
            // sets its type there; only the first matching panel opens, and a type that no panel
            // has does nothing.
            if (uis[i].type == type)
            {
                uis[i].gameObject.SetActive(true);
                uis[i].OpenMove();
                return;
            }
        }
    }

    //-----
    //開いているUIを全部閉じる
    //-----
    public void UI_Clear()
    {
        for (int i = 0; i < uis.Length; i++)
        {
            if (uis[i].gameObject.activeSelf)
            {
                uis[i].close();
            }
        }
    }
}
