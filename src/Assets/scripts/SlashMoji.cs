/*
 * Shows slash text that flies apart after a strike, with one sprite group per stance: ZAN, TUKI
 * and HARAI. OnStart, run by the pool's EffectStart, returns every piece to its group's origin at
 * full opacity and hides all three groups. setKamae then shows the group for the given stance and
 * picks a random velocity for each piece. OnMove moves and fades only that group's pieces and
 * returns the effect to the pool once they are transparent. setKamae must follow effectAdd,
 * because OnStart hides everything again.
 */
using UnityEngine;

public class SlashMoji : EffectMain {

    float timer;
    [SerializeField]
    GameObject ZanObjBase;
    [SerializeField]
    tk2dClippedSprite[] ZanObj;

    [SerializeField]
    GameObject TukibObjBase;
    [SerializeField]
    tk2dClippedSprite[] TukibObj;

    [SerializeField]
    GameObject HaraiObjBase;
    [SerializeField]
    tk2dClippedSprite[] HaraiObj;

    /// <summary>
    /// Selects both the visible group and the sprite array that OnMove animates.
    /// </summary>
    EnemyStatus.NOW_KAMAE nowKamae;
    /// <summary>
    /// Per-piece velocities in units per second, indexed like the sprite arrays. Each array has
    /// four entries, so a group can animate at most four pieces.
    /// </summary>
    float[] moveX = new float[4];
    float[] moveY = new float[4];
    


    public override void OnAwake() {
        base.OnAwake();
  }

    public override void OnStart(EffectMain main) {
        for (int i = 0; i < ZanObj.Length; i++) {
            ZanObj[i].gameObject.transform.localPosition = new Vector3(0, 0, 0);
            ZanObj[i].color = (new Color(1, 1, 1, 1));
        }
        for (int i = 0; i < TukibObj.Length; i++) {
            TukibObj[i].gameObject.transform.localPosition = new Vector3(0, 0, 0);
            TukibObj[i].color = (new Color(1, 1, 1, 1));
        }
        for (int i = 0; i < HaraiObj.Length; i++) {
            HaraiObj[i].gameObject.transform.localPosition = new Vector3(0, 0, 0);
            HaraiObj[i].color = (new Color(1, 1, 1, 1));
        }
        HaraiObjBase.SetActive(false);
        ZanObjBase.SetActive(false);
        TukibObjBase.SetActive(false);
    }

    /// <summary>
    /// エフェクトを構えで変える
    /// </summary>
    /// <param name="kamae"></param>
    public void setKamae(EnemyStatus.NOW_KAMAE kamae) {
        nowKamae = kamae;
        switch (kamae) {
            // Two pieces split vertically: the first drifts left and up, the second right and
            // down.
            case EnemyStatus.NOW_KAMAE.ZAN:
                ZanObjBase.SetActive(true);
                moveX[0] = Random.Range(-5, -50);
                moveX[1] = Random.Range(5, 50);
                moveY[0] = Random.Range(400, 60);
                moveY[1] = Random.Range(-400, -60);
                break;
            // Both pieces push right, one rising and one falling.
            case EnemyStatus.NOW_KAMAE.TUKI:
                TukibObjBase.SetActive(true);
                moveX[0] = Random.Range(100, 300);
                moveX[1] = Random.Range(100, 300);
                moveY[0] = Random.Range(200, 60);
                moveY[1] = Random.Range(-200, -60);
                break;
            // Four pieces: two go left and two go right, and each pair splits into one rising and
            // one falling.
            case EnemyStatus.NOW_KAMAE.HARAI:
                HaraiObjBase.SetActive(true);
                moveX[0] = Random.Range(-100, -300);
                moveX[1] = Random.Range(-100, -300);
                moveX[2] = Random.Range(100, 300);
                moveX[3] = Random.Range(100, 300);

                moveY[0] = Random.Range(200, 60);
                moveY[1] = Random.Range(-200, -60);
                moveY[2] = Random.Range(200, 60);
                moveY[3] = Random.Range(-200, -60);
                break;
        }
    }


    public override void OnMove() {

        // Alpha drops by 2 per second, so pieces that OnStart reset to alpha 1 vanish after 0.5
        // seconds.
        float alpha = 2.0f;
        switch (nowKamae) {
            case EnemyStatus.NOW_KAMAE.ZAN:
                for (int i = 0; i < ZanObj.Length; i++) {
                    Vector3 pos = ZanObj[i].gameObject.transform.localPosition;
                    pos.x += Time.deltaTime * moveX[i];
                    pos.y += Time.deltaTime * moveY[i];

                    ZanObj[i].gameObject.transform.localPosition = pos;
                    Color color = ZanObj[i].color;
                    color.a -= Time.deltaTime * alpha;
                    ZanObj[i].color = color;
                    // Every piece starts at alpha 1 and fades at the same rate, so all of them
                    // reach 0 on the same frame, when InitEffect parks the effect.
                    if (color.a <= 0) {
                        InitEffect();
                    }
                }
               break;
            case EnemyStatus.NOW_KAMAE.TUKI:
                for (int i = 0; i < TukibObj.Length; i++) {
                    Vector3 pos = TukibObj[i].gameObject.transform.localPosition;
                    pos.x += Time.deltaTime * moveX[i];
                    pos.y += Time.deltaTime * moveY[i];

                    TukibObj[i].gameObject.transform.localPosition = pos;
                    Color color = TukibObj[i].color;
                    color.a -= Time.deltaTime * alpha;
                    TukibObj[i].color = color;
                    if (color.a <= 0) {
                        InitEffect();
                    }
                }
                break;
            case EnemyStatus.NOW_KAMAE.HARAI:
                for (int i = 0; i < HaraiObj.Length; i++) {
                    Vector3 pos = HaraiObj[i].gameObject.transform.localPosition;
                    pos.x += Time.deltaTime * moveX[i];
                    pos.y += Time.deltaTime * moveY[i];

                    HaraiObj[i].gameObject.transform.localPosition = pos;
                    Color color = HaraiObj[i].color;
                    color.a -= Time.deltaTime * alpha;
                    HaraiObj[i].color = color;
                    if (color.a <= 0) {
                        InitEffect();
                    }
                }
                break;
        }
        base.OnMove();
    }


}
