/*
 * Plays a short tap mark. Start picks a random rotation and one of four tap sprites, and setPoint
 * attaches the mark at the tapped transform with zero scale. Update then grows it to full size,
 * shrinks it away and destroys the object.
 */
using UnityEngine;

public class ButtonEffectMove : MonoBehaviour {

    int scene;
    /// <summary>
    /// Shared by all instances, so consecutive taps anywhere never show the same sprite twice in a
    /// row.
    /// </summary>
    static int oldTap = -1;
	// Use this for initialization
	void Start () {
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0,360));

        UISprite sprite = GetComponent<UISprite>();
        //前回と同じ画像は出さない
        while (true) {
            // Redraws until the value differs from the last one; with four choices and only one
            // excluded, the loop ends quickly.
            int rand = Random.Range(0, 4);
            if (rand == oldTap) {
            }
            else {
                oldTap = rand;
                break;
            }
        }
        switch (oldTap) {
            case 0:
                sprite.spriteName = "effect_tap1";
                break;
            case 1:
                sprite.spriteName = "effect_tap2";
                break;
            case 2:
                sprite.spriteName = "effect_tap3";
                break;
            case 3:
                sprite.spriteName = "effect_tap4";
                break;
        }
	}

    public void setPoint(Transform tra) {
        transform.parent = tra;
        transform.localScale = new Vector3(0,0,0);
        transform.localPosition = new Vector3(0, 0, 0);
    }

	// Update is called once per frame
	void Update () {
        if (scene == 0) {
            // Unscaled time keeps the animation running while the game's time scale is 0. At 6 per
            // second, each half of the animation takes about a sixth of a second.
            float step = Time.unscaledDeltaTime * 6;
            Vector3 scale = transform.localScale;
            // Scale is exactly 0 only on the first frame after setPoint, so the sound plays once
            // per tap.
            if (scale.x == 0) {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
            }
            scale.x += step;
            scale.y += step;
            scale.z += step;
            transform.localScale = scale;
            
            if (transform.localScale.x > 1) {
                scene = 1;
                return;
            }
        } else if (scene == 1) {
            float step = Time.unscaledDeltaTime * 6;
            Vector3 scale = transform.localScale;

            scale.x -= step;
            scale.y -= step;
            scale.z -= step;

            transform.localScale = scale;

            if (transform.localScale.x < 0) {
                Destroy(this.gameObject);
            }
        }
	}
}
