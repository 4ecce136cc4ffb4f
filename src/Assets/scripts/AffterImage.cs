/*
 * Shows one fading copy of a sprite frame taken from the effect pool. setPosition copies the frame
 * id, position and scale, shifts the copy and sets it to 60% opacity. OnMove then lowers alpha by
 * 2 per second, so the copy lasts about 0.3 seconds before InitEffect returns it to the pool.
 */
using UnityEngine;

public class AffterImage : EffectMain{

    float timer;

    [SerializeField]
    tk2dSprite Image;

    public static AffterImage main;

    public override void OnAwake() {
        main = this;
        base.OnAwake();
    }

    public override void OnStart(EffectMain main) {
        base.OnStart(main);
    }

    /// <summary>
    /// 位置等を決定
    /// </summary>
    /// <param name="point">位置</param>
    /// <param name="scale">画像大きさ</param>
    /// <param name="id">画像番号</param>
    public void setPosition(Vector3 point, Vector3 scale, int id) {
        Image.SetSprite(id);        
        transform.position = point;
        transform.localScale = scale;
        //画像の向きで位置をずらす
        if (scale.x >= 1) {
            transform.position = new Vector3(transform.position.x + 30, transform.position.y + 10, transform.position.z + 10);
        } else {
            transform.position = new Vector3(transform.position.x - 30, transform.position.y + 10, transform.position.z + 10);
        }
        Image.color = new Color(1, 1, 1, 0.6f);
    }

    public override void OnMove() {
        Color color = Image.color;
        color.a -= Time.deltaTime * 2;
        Image.color = new Color(1, 1, 1, color.a);
        if (Image.color.a <= 0) {
            InitEffect();
        }
        base.OnMove();
    }
}
