using UnityEngine;

public class FeadManager : MonoBehaviour {

	public static FeadManager main;
	public UISprite Backsprite;
	public UISprite FeadUnder;

	private void Awake() {
		main = this;
		// Overwrites any inspector value with the sprite on this object.
		Backsprite = GetComponent<UISprite>();
	}

	// Update is called once per frame
	void Update() {

	}
}
