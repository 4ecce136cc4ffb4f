/*
 * Keeps a fixed pool of effect objects for each effect type. EffectManager.Awake loads each type's
 * prefab from Resources, creates EffectMax[i] copies and parks them with InitEffect. effectAdd
 * hands out slots round-robin, resetting and starting the chosen one. EffectMain is the base class
 * for pooled effects: it calls the OnAwake, OnStart and OnMove hooks that subclasses override, and
 * subclasses call InitEffect on themselves to return to the pool.
 */
using UnityEngine;

public class EffectConst {
    /// <summary>
    /// Pool size for each EFFECT_TYPE value, in enum order; None gets 0, and no entry may exceed
    /// Effect_MAX_One, the second dimension of EffectData.
    /// </summary>
    public static int[] EffectMax = { 0, 15, 1, 15 };
    public static int Effect_MAX_One = 15;

    
   public enum EFFECT_TYPE {
       None,
       Dead_Voice,
       Slash_Moji,
       Afterimage,
       Num
   }
}


public class EffectMain : MonoBehaviour {

    [SerializeField]
    ParticleSystem particle;

    private void Awake() {
        this.transform.eulerAngles = new Vector3(0, 0, 0);
        OnAwake();
    }
    /// <summary>
    /// 初期化時に呼ばれるメソッド
    /// </summary>
    public virtual void OnAwake() { }

    /// <summary>
    /// Unity only calls Update on active objects, so OnMove runs only between effectAdd and the
    /// next InitEffect.
    /// </summary>
    private void Update() {
        effectMove();
    }

    /// <summary>
    /// エフェクト開始
    /// </summary>
    public void EffectStart() {
        OnStart(this);
        if (particle != null) {
            // Advancing the particle system a tiny step and emitting one particle makes the effect
            // visible on its first frame.
            particle.Simulate(0.005f);
            particle.Emit(1);
            particle.Play();
        }
    }

    /// <summary>
    /// エフェクト初期化
    /// </summary>
    public void InitEffect() {
        // Parks the object deactivated under the manager, at x -500 with unit scale, so the next
        // effectAdd starts from the same state.
        this.gameObject.active = false;
        this.transform.parent = EffectManager.Instance.transform;
        this.transform.localScale = new Vector3(1, 1, 1);
        this.transform.localPosition = new Vector3(-500, 0, 0);
        if (particle != null) {
            particle.Stop();
        }
    }

    /// <summary>
    /// パーティクルを止める
    /// </summary>
    public void stopEffect() {
        if (particle != null) {
            particle.Stop();
        }
    }

    void effectMove() {
        normalMove();
    }

    void normalMove() {
        OnMove();
    }
    /// <summary>
    /// 動くエフェクトのメソッド
    /// </summary>
    public virtual void OnMove() { }

    /// <summary>
    /// エフェクト開始時に呼ばれるメソッド
    /// </summary>
    /// <param name="main">EffectMainのクラス</param>
    public virtual void OnStart(EffectMain main) { }

}

[System.Serializable]
public class EffectStatus{
    public int id;
}

public class EffectManager : MonoBehaviour {

    public EffectMain[,] EffectData; 

    public static EffectManager Instance;

   public int[] createIndex;

   void Awake() {
       Instance = this;

       EffectData = new EffectMain[(int)EffectConst.EFFECT_TYPE.Num,EffectConst.Effect_MAX_One];
       createIndex = new int[(int)EffectConst.EFFECT_TYPE.Num];
       
       // Starts at 1 to skip None. Enum.Parse on the number string yields the enum value with that
       // number, and its name serves as both the prefab path and the object name prefix.
       for (int i = 1; i < (int)EffectConst.EFFECT_TYPE.Num; i++) {
            EffectConst.EFFECT_TYPE kind = (EffectConst.EFFECT_TYPE) System.Enum.Parse(typeof(EffectConst.EFFECT_TYPE),i.ToString());
            
            GameObject base_obj = (GameObject)Resources.Load("Effect/" + kind.ToString());

            // For example, Dead_Voice creates Dead_Voice0 through Dead_Voice14.
            for (int j = EffectConst.EffectMax[i], cnt = 0; cnt < j; cnt++) {
                GameObject obj = (GameObject)Instantiate(base_obj);
                obj.transform.parent = transform;
                obj.name = kind.ToString() + cnt.ToString();
                EffectData[i, cnt] = obj.GetComponent<EffectMain>();
                EffectData[i, cnt].InitEffect();
            }
        }

   }

    
   
   void Update() {

        
   }

   /// <summary>
   /// エフェクト追加
   /// </summary>
   /// <param name="type">エフェクトの番号</param>
   /// <returns>EffectMainスクリプト</returns>
   public EffectMain effectAdd(EffectConst.EFFECT_TYPE type) {
       // Slots are handed out round-robin: with a pool of 15, the 16th call reuses slot 0 even if
       // that effect is still showing, and Slash_Moji, with 1 slot, always restarts the same
       // object.
       int no = 0;
       int max = EffectConst.EffectMax[(int)type];
       no = createIndex[(int)type];
       createIndex[(int)type]++;
       if (createIndex[(int)type] >= max) {
           createIndex[(int)type] = 0;
       }

       // Resetting before activation pulls a reused instance back under the manager before OnStart
       // runs through EffectStart; callers position the effect afterwards.
       EffectData[(int)type, no].InitEffect();
       EffectData[(int)type, no].gameObject.active = true;
       EffectData[(int)type, no].EffectStart();

        return EffectData[(int)type, no];
   }

    /// <summary>
    /// 削除
    /// </summary>
    /// <param name="index">エフェクトの番号</param>
    /// <param name="id">位置</param>
   public void EffectDataDel(int index, int id) {
       EffectData[index, id].gameObject.SetActive(false);      
   }

    /// <summary>
    /// 全部削除
    /// </summary>
    public void EffectDataClear() {
        for (int i = 0; i < EffectData.GetLength(0); i++) {
            for (int num = 0; num < EffectData.GetLength(1); num++) {
                // Slots beyond each type's pool size are never filled, so null entries are
                // skipped.
                if (EffectData[i, num] == null) continue;
                EffectDataDel(i, num);
            }
        }
    }




}
