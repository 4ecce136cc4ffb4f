/*
 * Fades a logo sprite in, holds it, fades it out and then loads the "play" scene, with mouse
 * presses shortening the stages.
 */
using UnityEngine;

public class LogoStart : MonoBehaviour {

	private tk2dSprite sprite;

	private float alphe;
	private float timer;
	private int step;
	/// <summary>
	/// Set after the stage logic, so a press affects the next frame.
	/// </summary>
	private bool buttonDown;

	void Start () {
		sprite = gameObject.GetComponent<tk2dSprite>();
	}

	void Update () {
		if(step == 0){
			// Without input, the fade-in takes about 3.3 s (1 / 0.3), and the audio plays once as
			// it completes.
			alphe += Time.deltaTime * 0.3f;
			if(buttonDown){
				alphe += 1;
			}
			if(alphe > 1){
                audio.Play();
				alphe = 1;
				step = 1;
			}
		}else if(step == 1){
			timer += Time.deltaTime;
			if(buttonDown){
				timer = 2;
			}
			if(timer > 2){
				step = 2;
			}
		}else if(step == 2){
			alphe -= Time.deltaTime*2;
			if(buttonDown){
				alphe = 0;
			}
			if(alphe < 0){
				sprite.gameObject.active = false;
                Application.LoadLevel("play");
			}
		}
		sprite.color = new Color(1,1,1,alphe);

		if (Input.GetMouseButtonDown(0)) {
			buttonDown = true;
		}
		else if (Input.GetMouseButtonUp(0)) {
			buttonDown = false;
		}   


		}
}
