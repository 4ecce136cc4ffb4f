/*
 * Loads the scene named title asynchronously and holds its activation until nextWindow releases
 * it. The first Update initialises save data, opens the title UI, sets the wind flag and requests
 * a ranking update; the state then stays at 1.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour {

	public static TitleManager main;

	private AsyncOperation asy;
	int scene = 0;
	bool windFlag;
	float timerKaze = 2;

	void Start() {
		asy = Application.LoadLevelAsync("title");
		asy.allowSceneActivation = false;
		main = this;
	}

	// Update is called once per frame
	void Update() {
		switch (scene) {
			case 0:
				scene++;
				SaveLoad.InitializeAuto();
				UIManager.Instance.UI_Open(UIEnum.UI_TYPE.TITLE_UI);
				setWindOnOff(true);
				Library.FirstBendOpen();
				WebApi.main.RankingUpdate();
				break;
			case 1:
				break;
		}
	}

	public void nextWindow() {
		asy.allowSceneActivation = true;
	}

	public void setWindOnOff(bool flag) {
		windFlag = flag;
	}
}
