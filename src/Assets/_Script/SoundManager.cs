/*
 * Plays sounds chosen by enum name through a fixed pool of AudioSources, moving to the next source
 * after each play so consecutive sounds go to different sources when the pool holds more than one.
 */
using UnityEngine;


/// <summary>
/// サウンドマネージャ
/// サウンドの再生を管理する
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// サウンドタイプ
    /// </summary>
    public enum SOUND_TYPE
    {
        ori_damage,     //ダメージ
        ori_special,     //スペシャル
        ori_zan,
        ori_tuki,
        ori_harai,
        Buzzer,         
        button5,
        ori_gameover,   //ゲームオーバー
        title,        //タイトルBGM
        cursorsoft,
        point,            
        kaze,                 //風
    }


    /// <summary>
    /// sounds
    /// </summary>
    [SerializeField]
    AudioSource[] audioSources;
    /// <summary>
    /// Points to the next source to use and wraps to 0 after the last; with 4 sources, the fifth
    /// Play reuses source 0.
    /// </summary>
    int audioIndex;

    public AudioClip[] audioClips;
    /// <summary>
    /// Volumes per clip, matched by index to audioClips, so this array needs at least as many
    /// entries.
    /// </summary>
    public float[] audioVol;

    public static SoundManager main;
    // Use this for initialization
	void Start ()
	{
	    // main is set in Start, so code running in other objects' Awake still sees it unassigned.
	    main = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}



    /// <summary>
    /// 音の再生
    /// </summary>
    /// <param name="sound"></param>
    public void Play(SOUND_TYPE sound)
    {

        bool bPlayed = false;
        for (int i = 0; i < audioClips.Length; i++)
        {

            // A clip matches only if its asset name equals the enum member's name exactly, and the
            // first match plays.
            if (audioClips[i].name == sound.ToString()) //サウンドの内容が一致したら再生開始
            {
                audioSources[audioIndex].clip = audioClips[i];
                audioSources[audioIndex].volume = audioVol[i];
                audioSources[audioIndex].Play();
                bPlayed = true;
                audioIndex++;
                if (audioIndex >= audioSources.Length)
                {
                    audioIndex = 0;
                }
                break;
            }

        }

        // An unmatched type only logs an error; no source is used and audioIndex is unchanged.
        if (!bPlayed)
        {
            Debug.LogError("NOTSOUND!!!" + sound.ToString());
        }
    }


    public void allStop()
    {
        for (int i = 0; i < audioSources.Length;i++ )
        {
            audioSources[i].Stop();
        }


    }


}//class
