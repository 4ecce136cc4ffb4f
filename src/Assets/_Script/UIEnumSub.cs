using UnityEngine;

public class UIEnumSub : MonoBehaviour
{


    /// <summary>
    /// UI閉じ方
    /// </summary>
    public enum UI_CLOSE_MOVE
    {
        /// <summary>
        /// Close and open members are declared in matching order, so each shares its counterpart's
        /// value.
        /// </summary>
        CLOSE_NORMAL, //close通常
        CLOSE_L_R,
        CLOSE_R_L,
    }

    /// <summary>
    /// open系
    /// </summary>
    public enum UI_OPEN_MOVE
    {
        OPEN_NORMAL,  //通常の入場
        OPEN_L_R,
        OPEN_R_L,
    }
}
