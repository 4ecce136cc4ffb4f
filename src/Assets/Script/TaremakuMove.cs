/*
 * Animates two curtain sprites: setOpenFlag slides them apart and then hides them, and
 * setCloseFlag slides them back and then snaps their anchors to fixed values. Update calls
 * OpenMove only while a move is pending, and both anchor offsets of a sprite shift by the same
 * amount, so the sprite moves without resizing.
 */
using UnityEngine;

public class TaremakuMove : MonoBehaviour {

	public static TaremakuMove main;

	[SerializeField] UISprite RightTare;
	[SerializeField] UISprite LeftTare;

	float nowPointRight = 0;	//ちゃんとした表示位置
	float nowPointLeft = 0;		//ちゃんとした表示位置

	int openMoveFlag = 0;

	private void Awake() {
		RightTare.gameObject.SetActive(true);
		LeftTare.gameObject.SetActive(true);
	}

	void Start() {
		main = this;
	}

	// Update is called once per frame
	void Update() {
		if (openMoveFlag >= 1) {
			OpenMove();
		}
	}

	public void getOpenFlag() {

	}

	public void setOpenFlag() {
		RightTare.gameObject.SetActive(true);
		LeftTare.gameObject.SetActive(true);
		openMoveFlag = 1;
	}

	public void setCloseFlag() {
		RightTare.gameObject.SetActive(true);
		LeftTare.gameObject.SetActive(true);
		openMoveFlag = 2;
	}

	void OpenMove() {

		// Opening moves 400 units per second until the right offset reaches 400, about one second
		// from zero; closing moves 450 per second back to zero.
		float movePoint = 400;
		if (openMoveFlag == 1) {
			nowPointRight += Time.deltaTime * movePoint;
			nowPointLeft -= Time.deltaTime * movePoint;

			if (nowPointRight >= movePoint) {
				openMoveFlag = 0;
				RightTare.gameObject.SetActive(false);
				LeftTare.gameObject.SetActive(false);
			}
		} else if (openMoveFlag == 2) {
			nowPointRight -= Time.deltaTime * (movePoint + 50);
			nowPointLeft += Time.deltaTime * (movePoint + 50);
			if (nowPointRight <= 0) {
				openMoveFlag = 0;
				nowPointRight = 0;
				nowPointLeft = 0;

				LeftTare.leftAnchor.absolute = -2;
				LeftTare.rightAnchor.absolute = 1;
				LeftTare.ResetAnchors();

				RightTare.leftAnchor.absolute = -1;
				RightTare.rightAnchor.absolute = 2;
				RightTare.ResetAnchors();
				
				
				return;
			}
		}

		LeftTare.leftAnchor.absolute = (int)nowPointLeft;
		LeftTare.rightAnchor.absolute = (int)nowPointLeft;
		LeftTare.ResetAnchors();

		RightTare.leftAnchor.absolute = (int)nowPointRight;
		RightTare.rightAnchor.absolute = (int)nowPointRight;
		RightTare.ResetAnchors();

	}
}
