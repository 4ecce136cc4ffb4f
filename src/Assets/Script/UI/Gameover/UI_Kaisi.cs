/*
 * Grows a text object from nothing to full size in half a second, holds it for one second, then
 * slides the whole panel up and closes it. Move drives each stage, and OpenMove resets the text,
 * timer and step so every opening replays it.
 */
using UnityEngine;

public class UI_Kaisi : UIBase {

	//「回司」の文字。
	[SerializeField]
	private GameObject moji;

	//タイマー。
	private float timer = 0.0f;

	//ステップ数。
	private int step = 0;

	public override void OnStart(){
		base.OnStart ();
	}

	// Update is called once per frame
	public override void Move()
	{
		base.Move ();
		moveUpdate ();
	}


	//開くときの動き。
	public override void OpenMove()
	{
		base.OpenMove ();

		//文字の位置と拡大率の設定。
		moji.transform.localScale = new Vector3 (0, 0, 0);
		moji.transform.localPosition = new Vector3(0.0f, 200, 0.0f);
		timer = 0.0f;
		step = 0;
	}

	//更新の動き。
	void moveUpdate()
	{
		timer += Time.deltaTime;

		if (step == 0) {
			// The scale is timer × 2, so it reaches 1 at 0.5 s (at 0.25 s it is 0.5). The clamp
			// below removes any overshoot from the last frame.
			moji.transform.localScale = new Vector3(timer * 2.0f, timer * 2.0f, timer * 2.0f);
			if (timer >= 0.5f) {
				moji.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				step++;
				timer = 0.0f;
			}
		} else if (step == 1) {
			if(timer >= 1.0f){
				iTween.MoveTo (gameObject, iTween.Hash ("y", 1000, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true));
				// The 1.2 s delay outlasts the 1.0 s tween, so the panel finishes moving before it
				// closes. Step 2 matches no branch, so nothing more happens.
				Invoke ("close", 1.2f);
				step++;
				timer = 0.0f;
			}
		}
	}
}
