/*
 * Holds shared static debug state that is used without any instance.
 */
using UnityEngine;

public class debugScore : MonoBehaviour
{
    public static string log = string.Empty;    // デバッグ表示用のログ
    public static bool mutekiFlag = false;      // 無敵フラグ デバッグ用
}
