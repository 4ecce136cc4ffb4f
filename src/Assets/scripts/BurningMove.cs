/*
 * Drives a drifting flame burst on an object that also carries an EffectMain. setStartBurning
 * resets the state, sizes the flame and picks a velocity scaled by power. Update counts down the
 * burn time, then spends one second shrinking the flame before handing the object back to the pool
 * through InitEffect.
 */
using UnityEngine;

public class BurningMove : MonoBehaviour {
    public const float FLAME_MAX_SIZE = 250;
    public const float FLAME_MAX_TIME = 3f;

    float moveTime;
    bool erase;
    float eraseTime;
    public ParticleSystem flame;
    float xPluse;
    float yPluse;
    EffectMain mainEf;
    bool onMove = false;

	// Use this for initialization
	void Start () {
        mainEf = this.GetComponent<EffectMain>();
        
	}
	
	// Update is called once per frame
	void Update () {
        if (moveTime > 0) {
            moveTime -= Time.deltaTime;
        } else {
            if (!erase) {
                erase = true;
                eraseTime = 1;
            }
        }

        //火花を消して戻す
        if (erase) {
            eraseTime -= Time.deltaTime;

            if (flame.startSize >= 0) {
                // The flame shrinks at 500 per second, so a full 250 flame reaches zero halfway
                // through the one-second erase phase.
                flame.startSize -= Time.deltaTime * FLAME_MAX_SIZE*2;
            }           

            if (eraseTime <= 0) {
                erase = false;
                moveTime = 0;
                flame.startSize = 0;
                mainEf.InitEffect();
            }
        }
        //移動
        Vector3 pos = transform.localPosition;
        pos.x += xPluse * Time.deltaTime;
        pos.y += yPluse * Time.deltaTime;
        transform.localPosition = pos;
	}

    public void setStartBurning(float power) {
        moveTime = 0;
        erase = false;
        eraseTime = 0;
        onMove = true;
        flame.Clear(true);
        // Burn time scales with power; for example, power 0.5 gives 1.5 seconds before erasing
        // starts.
        moveTime = FLAME_MAX_TIME * power;

        flame.startSize = FLAME_MAX_SIZE;
        transform.localPosition = new Vector3(300, 450, 0);
        // Random.Range with ints excludes the upper bound, so x speed lies in -40..179 and y speed
        // in 80..279 units per second, each multiplied by power.
        xPluse = Random.Range(-40, 180) * power;
        yPluse = Random.Range(80, 280) * power;
    }
}
