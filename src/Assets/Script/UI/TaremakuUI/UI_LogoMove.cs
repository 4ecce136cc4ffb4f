/*
 * Plays a logo splash while the titleStart scene loads in the background with activation held
 * back. It then steps through a short wait, a fade of the sprite's alpha to 0, a pause, and a fade
 * to black. Each stage can be shortened by a mouse click. The scene activates when the last pause
 * ends or a click arrives.
 */
using UnityEngine;

public class UI_LogoMove : MonoBehaviour 
{
	//フェイドスプライト。
	public UISprite fead;

	//タイミングデータ。
	private int step = 0;

	//非同期処理変数。
	AsyncOperation asy;

	//タイマー。
	private float timer = 0.0f;

	void Start () 
	{
		fead.gameObject.SetActive(true);
		asy = Application.LoadLevelAsync ("titleStart");
		asy.allowSceneActivation = false;
	}
	
	void Update () 
	{
		timer += Time.deltaTime;

		switch (step) {
		case 0:
			if(timer >= 0.25f || Input.GetMouseButtonDown(0))
			{
				timer = 0.0f;
				step++;
			}
			break;

		case 1:
			Color tempColor = fead.color;
			// At 0.7 per second, a fade from alpha 1 takes about 1.4 s, and a click removes a
			// further 0.3.
			tempColor.a -= Time.deltaTime * 0.7f;
			if(Input.GetMouseButtonDown(0))
			{
				tempColor.a -= 0.3f;
			}

			if(tempColor.a <= 0.0f)
			{
				tempColor.a = 0.0f;
				step ++;
				timer = 0.0f;
			}

			fead.color = tempColor;
			break;

		case 2:
			if((timer >= 1.5f)  || Input.GetMouseButtonDown(0))
			{
				timer = 0.0f;
				step++;
			}
			break;

		case 3:
			Color temp = fead.color;
			temp.a += Time.deltaTime * 0.7f;
			// The colour is forced to black, so the final fade ends on black whatever the sprite's
			// colour was.
			temp.g = 0.0f;
			temp.b = 0.0f;
			temp.r = 0.0f;
			if(Input.GetMouseButtonDown(0))
			{
				temp.a += 0.3f;
			}
			
			if(temp.a >= 1.0f)
			{
				temp.a = 1.0f;
				step ++;
				timer = 0.0f;
			}
			
			fead.color = temp;
			break;

		case 4:
			if(timer >= 1.5f || Input.GetMouseButtonDown(0))
			{
				// Activation is only allowed here. Loading may still be running, so the switch
				// happens once it completes.
				asy.allowSceneActivation = true;
			}
			break;
		}
	}
}
