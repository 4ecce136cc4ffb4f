/*
 * Holds inspector data for one enemy: its CHARACTER, an array of NOW_KAMAE actions, and speed,
 * power and Gard values that default to 1.
 */
using UnityEngine;


/// <summary>
/// enemyのデータをアサインさせる
/// </summary>
public class EnemyStatus : MonoBehaviour
{
    #region enum
     public enum CHARACTER
        {
            ROUNIN,     //浪人
            BURAIKAN,   //武蔵
        };

        public enum NOW_KAMAE
        {
            NONE,
            ZAN,
            HARAI,
            TUKI,
            WALK,
            DAMAGE,
            SPECIAL,
        };
    #endregion

    /// <summary>
    /// 行動定義
    /// </summary>
    public NOW_KAMAE[] kamaes;




        public CHARACTER animeName;//キャラクター名
	    public float speed = 1.0f;//移動
	    public float power = 1.0f;//攻撃力
	    public float Gard = 1.0f;//防架対象
}
