using UnityEngine;

public class shakeManager : MonoBehaviour {

    public static shakeManager main;

    public GameObject backShake;
    public GameObject NGUIShake;

    // Use this for initialization
	void Start () {
        // main is assigned in Start, not Awake, so it stays null until this object's Start has
        // run.
        main = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// 画面をシェイク
    /// </summary>
    /// <param name="power">強さ</param>
    public void setShake(float power) {
        // Background and NGUI layers shake by the same amount for 0.1 s.
        iTween.ShakePosition(backShake, iTween.Hash("x", power, "y", power, "time", 0.1f));
        iTween.ShakePosition(NGUIShake, iTween.Hash("x", power, "y", power, "time", 0.1f));
    }
}
