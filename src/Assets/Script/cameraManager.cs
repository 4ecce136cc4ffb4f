/*
 * Moves the tk2d camera toward the player's x minus 100 at up to 400 units per second, clamped so
 * it never overshoots, only in BATTLE_SCENE and BATTLE_SPECIAL; in RESULT it sets the camera depth
 * to 10 and does not move.
 */
using UnityEngine;

public class cameraManager : MonoBehaviour {

	public PlayerMove chara;

	tk2dCamera cameraMain;

	void Start() {
		cameraMain = GetComponent<tk2dCamera>();
	}

	// Update is called once per frame
	void Update() {

		var scene = StageManager.main.getScene();
		if (scene == StageManager.STAGE_SCENE.RESULT) {
			cameraMain.camera.depth = 10;
			return;
		} else if (scene == StageManager.STAGE_SCENE.BATTLE_SCENE || scene == StageManager.STAGE_SCENE.BATTLE_SPECIAL) {
			// do nothing
		} else {
			return;
		}

		Vector3 CameraPos = transform.localPosition;

		float cameraMovePoint = chara.transform.localPosition.x - 100;

		if (CameraPos.x > cameraMovePoint) {
			CameraPos.x -= Time.deltaTime * 400;
			if (CameraPos.x < cameraMovePoint) {
				CameraPos.x = cameraMovePoint;
			}
		} else if (CameraPos.x < cameraMovePoint) {
			CameraPos.x += Time.deltaTime * 400;
			if (CameraPos.x > cameraMovePoint) {
				CameraPos.x = cameraMovePoint;
			}
		}

		transform.localPosition = CameraPos;
	}
}
