/*
 * Plays a per-character animation as a step machine driven from Move. Steps 0–3 each fade in one
 * sprite over 0.25 s while shrinking it from 6 to 1. Step 4 waits 0.5 s, and steps 5–8 fade and
 * shrink each sprite to zero over 0.5 s. Any later step closes the panel. OpenMove must reset the
 * sprites, timer and step before Move runs.
 */
using UnityEngine;

public class UI_Ougi : UIBase {

	//「奥義」の文字。
	[SerializeField]
	private UISprite[] mojis;

	//タイマー。
	private float timer = 0.0f;

	//ステップ数。
	private int step = 0;

	public override void OnStart(){
		base.OnStart ();
		type = UIEnum.UI_TYPE.OUGI;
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

		//文字の拡大率と表示の設定。
		for(int i = 0;i<mojis.Length;i++)
		{
			mojis[i].color = new Color(1,1,1,0);
			mojis[i].transform.localScale = new Vector3(5.0f,5.0f,5.0f);
		}

		timer = 0.0f;
		step = 0;

		SoundManager.main.Play (SoundManager.SOUND_TYPE.button5);
	}
	
	//更新の動き。
	void moveUpdate()
	{
		timer += Time.deltaTime;

		if (step < 4) {
			if(timer >= 0.25f){
				// The timer is clamped first, so alpha (timer × 4) and scale both reach their end
				// values exactly at 0.25 s.
				timer = 0.25f;
			}
			//一文字表示して、文字を小さくしていく。
			mojis [step].color = new Color (1, 1, 1, timer * 4.0f);
			// At timer 0 the scale is 1 + 5 = 6; at 0.25 it is 1 + (5 − 5) = 1.
			float temp = 1.0f + (5.0f - timer * 20.0f);
			mojis [step].transform.localScale = new Vector3 (temp, temp, temp);
			if (timer >= 0.25f) {
				// The sound plays after steps 0–2 only. Together with the sound in OpenMove, it
				// sounds once as each of the four characters starts.
				if(step <= 2){
					SoundManager.main.Play (SoundManager.SOUND_TYPE.button5);
				}
				timer = 0.0f;
				step++;
			}
		} else if (step == 4) {
			//すべての文字を表示し終えたら、少し待つ。
			if(timer >= 0.5f){
				timer = 0.0f;
				step++;
			}
		} else if (step < 9) {
			if(timer >= 0.5f){
				timer = 0.5f;
			}
			//今度は一文字ずつ、縮小しながら消して行く。
			int index = step -5;
			mojis [index].color = new Color (1, 1, 1, 1.0f - timer * 2.0f);
			float temp = 1.0f - timer * 2.0f;
			mojis [index].transform.localScale = new Vector3 (temp, temp, temp);
			if (timer >= 0.5f) {
				timer = 0.0f;
				step++;
			}
		} else {
			//終了して初期化。
			close();
		}
	}
}
