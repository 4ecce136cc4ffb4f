using UnityEngine;

public class HelpManager : MonoBehaviour {

	/// <summary>
	/// Starts at scale 0, so it stays invisible until something scales it up.
	/// </summary>
	void Awake()
	{
		//スケールを0にする。
		transform.localScale = new Vector3(0,0,0);

	}

	// Update is called once per frame
	void Update () {

	}
}
