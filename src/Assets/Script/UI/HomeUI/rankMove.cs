/*
 * Shows a rank title built from up to four sprites and makes a scale object pop when the rank
 * changes. checkRank turns a count into a rank index through samuraiLib.getRankName. Only when
 * that index differs from the last one does it set a pop scale, play a sound and swap sprite names
 * and visibility. Update then shrinks the pop back to 1 each frame.
 */
using UnityEngine;

public class rankMove : MonoBehaviour {

	[SerializeField]
	private UISprite[] rankObjs;		//ランクのみ。数字以外。

	[SerializeField]
	private GameObject ScaleObj;		//拡大縮小するオブジェクト。

	/// <summary>
	/// Start sets this to 0, so a first checkRank that yields index 0 changes nothing. The -1 only
	/// matters if checkRank runs before Start.
	/// </summary>
	private int oldRank = -1;			//古いランク。

	/// <summary>
	/// Holds 1 when idle; numScaleMove does work only while this differs from 1.
	/// </summary>
	private float NumScaleUp = 1.0f;	//新ランクになったときの拡大率。

	// Use this for initialization
	void Start () {
		oldRank = 0;
	}
	
	// Update is called once per frame
	void Update () {
		numScaleMove ();
	}

	// 引数渡して狩ったランクに合わせて変更する。
	public void checkRank(int num)
	{
		// Only the index of the looked-up rank is used. It decides both the pop size and which
		// case of the switch below runs.
		int nowRank = samuraiLib.getRankName (num).index;

		// 状態が違えば。
		if(oldRank != nowRank)
		{
			// 数字の跳ね上がりを設定。
			NumScaleUp = 1.5f;
			// Index 5 and above get the bigger pop. For example, a move from 4 to 5 starts at 2.5
			// and decays at 3 per second, so it settles after (2.5 − 1) / 3 = 0.5 s.
			if(nowRank >= 5)
			{
				NumScaleUp = 2.5f;
			}

			// ランクが変わったら古いランクを変更。
			oldRank = nowRank;

			// Dropping back to index 0 plays no sound and cancels the pop, but the sprites are
			// still reset by the switch.
			if(nowRank >= 1)
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
			}
			else
			{
				NumScaleUp = 1.0f;
			}

		}
		else
		{
			// An unchanged index returns before the switch, so sprite names are rewritten only on
			// a change.
			return;
		}

		// Each case sets the names and visibility for one index, and rankObjs needs four entries.
		// An index outside 0–11 leaves the sprites as they were, though the pop and sound above
		// still apply.
		switch(nowRank)
		{
		case 0:
			rankObjs[0].gameObject.SetActive(false);
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_011";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_012";
			rankObjs[0].gameObject.SetActive(false);
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 1:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_021";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_022";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_023";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 2:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_031";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_032";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_033";
			rankObjs[3].gameObject.SetActive(true);
			rankObjs[3].spriteName = "rankname_034";
			break;
		case 3:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_041";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_042";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_043";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 4:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_051";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_052";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_053";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 5:
			rankObjs[0].gameObject.SetActive(false);
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_061";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_062";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 6:
			rankObjs[0].gameObject.SetActive(false);
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_071";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_072";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 7:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_081";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_082";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_083";
			rankObjs[3].gameObject.SetActive(true);
			rankObjs[3].spriteName = "rankname_084";
			break;
		case 8:
			rankObjs[0].gameObject.SetActive(false);
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_091";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_092";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 9:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_101";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_102";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_103";
			rankObjs[3].gameObject.SetActive(true);
			rankObjs[3].spriteName = "rankname_104";
			break;
		case 10:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_111";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_112";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_113";
			rankObjs[3].gameObject.SetActive(false);
			break;
		case 11:
			rankObjs[0].gameObject.SetActive(true);
			rankObjs[0].spriteName = "rankname_121";
			rankObjs[1].gameObject.SetActive(true);
			rankObjs[1].spriteName = "rankname_122";
			rankObjs[2].gameObject.SetActive(true);
			rankObjs[2].spriteName = "rankname_123";
			rankObjs[3].gameObject.SetActive(true);
			rankObjs[3].spriteName = "rankname_124";
			break;
		}
	}

	// 数字の拡大移動を行う。
	void numScaleMove()
	{
		if(NumScaleUp != 1.0f)
		{
			// At 3 units per second, a pop of 1.5 takes about 0.17 s to decay. The clamp stops it
			// at exactly 1 so the check above ends the decay.
			NumScaleUp -= Time.deltaTime * 3.0f;

			if(NumScaleUp <= 1.0f)
			{
				NumScaleUp = 1.0f;
			}

			// 拡大処理を加える。
			if(ScaleObj != null)
				ScaleObj.transform.localScale = new Vector3(NumScaleUp, NumScaleUp, NumScaleUp);
		}
	}
}
