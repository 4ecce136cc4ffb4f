/*
 * Moves the object left at 30 units per second and destroys it after 15 seconds, about 450 units
 * of travel.
 */
using UnityEngine;

/// <summary>
/// 左へ走り抜けて一定時間で消える鶏のスクリプト
/// </summary>
public class ChickenMove : MonoBehaviour {

	//寿命
	private float LifeTime = 0.0f;

	void Start () {
		LifeTime = 15.0f;
	}

	void Update () {
		Vector3 pos = transform.localPosition;
		pos.x -= Time.deltaTime * 30;
		transform.localPosition = pos;

		LifeTime -= Time.deltaTime;
		if (LifeTime <= 0) {
			Destroy(gameObject);
		}
	}

}
