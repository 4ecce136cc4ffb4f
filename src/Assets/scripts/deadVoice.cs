/*
 * Shows a speech bubble with a randomly chosen death line. OnStart fills the text and picks the
 * bubble style, setPosition places the bubble high above the given point, and OnMove returns it to
 * the pool after 2.5 seconds. The static PlayerDead flag switches the bubble to the player-death
 * style, and each pooled instance clears that flag as it wakes.
 */
using UnityEngine;

public class deadVoice : EffectMain {

    public static deadVoice main = null;
    
    float timer;
    tk2dTextMesh[] EfText;
    tk2dSprite SpriteFukidasi;
    public static bool PlayerDead;

    public override void OnAwake() {
       deadVoice.main = this;
       deadVoice.PlayerDead = false;
       base.OnAwake();
 }

    public override void OnStart(EffectMain main) {
        base.OnStart(main);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        string text = samuraiLib.getRandomDeadVoice();
        bool rareFlag = samuraiLib.getDeadVoiceNew();

        // The five text meshes and the bubble sprite are looked up only once, on the first start
        // of each pooled instance.
        if (EfText == null) {
            EfText = new tk2dTextMesh[5];
            for (int i = 0; i < EfText.Length; i++) {
                EfText[i] = transform.FindChild("EfText" + (1 + i)).GetComponent<tk2dTextMesh>();
            }

            SpriteFukidasi = transform.FindChild("Fukidashi").GetComponent<tk2dSprite>();
        }

        // All five text meshes receive the same line.
        for (int i = 0; i < EfText.Length ; i++) {
            EfText[i].text = text;
        }
        timer = 2.5f;

        // A rare line gets a sound, orange text and the second bubble. The player-death bubble
        // below overrides the sprite but keeps the text colour.
        if (rareFlag) {            
            SoundManager.main.Play(SoundManager.SOUND_TYPE.point);
            SpriteFukidasi.SetSprite("fukidashi_2");
            for (int i = 0; i < EfText.Length; i++) {
                EfText[i].color = new Color(1, 0.5f, 0, 1);
            }
        } else {
            SpriteFukidasi.SetSprite("fukidashi_1");
            for (int i = 0; i < EfText.Length; i++) {
                EfText[i].color = new Color(0, 0, 0, 1);
            }
        }

        if (PlayerDead) {
            SpriteFukidasi.SetSprite("fukidashi_3");
        }
    }

    /// <summary>
    /// 位置発生位置
    /// </summary>
    /// <param name="point"></param>
    public void setPosition(Vector3 point) {
        // Random.Range with ints puts y in 600..699 and shifts x right by 50..199; the result sets
        // the world position.
        point.y = Random.Range(600, 700);
        point.x += Random.Range(50, 200);
        point.z = Random.Range(-250, -350);
        transform.position = point;
    }


    public override void OnMove() {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            InitEffect();
        }
        base.OnMove();
    }
	

}
