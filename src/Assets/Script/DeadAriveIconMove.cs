/*
 * Moves a marker icon over the field: each frame its x follows the player's DeadPoint or
 * SpecialPoint, chosen by the serialized icon type, while its y bobs between 565 and 615. Outside
 * BATTLE_SCENE it is scaled to zero and not moved.
 */
using UnityEngine;

public class DeadAriveIconMove : MonoBehaviour {

	public enum ICON_TYPE {
		ICON_DEAD,
		ICON_SPECIAL,
	}
	[SerializeField] private ICON_TYPE icon_Type;

	void Start() {

	}

	// Update is called once per frame
	void Update() {
		moveIcon();
	}

	/// <summary>
	/// 死に点まで移動
	/// </summary>
	private void moveIcon() {
		if (StageManager.main.getScene() == StageManager.STAGE_SCENE.BATTLE_SCENE) {
			gameObject.transform.localScale = new Vector3(1, 1, 1);
		} else {	//これで消える
			gameObject.transform.localScale = new Vector3(0, 0, 0);
			return;
		}
		PlayerMove player = BattleManager.main.getPlayer();
		float moveX = 0;
		switch (icon_Type) {
			case ICON_TYPE.ICON_DEAD:
				moveX = player.DeadPoint();
				break;
			case ICON_TYPE.ICON_SPECIAL:
				moveX = player.SpecialPoint();
				break;
		}
		float moveY = transform.localPosition.y;
		if (yTurn) {
			// At 70 units per second, one 50-unit sweep takes about 0.71 s of scaled time.
			moveY += Time.deltaTime * 70;
			if (moveY >= 615) {
				moveY = 615;
				yTurn = false;
			}
		} else {
			moveY -= Time.deltaTime * 70;
			if (moveY <= 565) {
				moveY = 565;
				yTurn = true;
			}
		}


		transform.localPosition = (new Vector3(moveX, moveY, transform.localPosition.z));
	}

	private bool yTurn = false;


}
