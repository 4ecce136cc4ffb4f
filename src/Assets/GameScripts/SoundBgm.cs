/*
 * Loops one music clip using two AudioSources. Update watches the playing source and, when it
 * reaches its end or reports time 0, stops it and starts the other source at the loop start point.
 * StopBgm starts a fade of both volumes, then stop() halts playback. Awake stores this instance in
 * the static main, so the most recently awakened SoundBgm is the one reached through main.
 */
using UnityEngine;

public class SoundBgm : MonoBehaviour 
{
    public AudioSource[] audios;
    public static SoundBgm main; // シーンで勝手に変わってしまうので
     /// <summary>
     /// Indexed by (int)nawType, one entry per SOUND_TYPE_BGM value.
     /// </summary>
     private float[] loopStartTimer = { 3.472f }; // ループの始点設定

    public AudioClip[] clips;
    [SerializeField]
    float AudioVal = 0.5f;

    private float feadval;
    private int nawSound; //0か1  2nd filelement for audio
    private GameEnum.SOUND_TYPE_BGM nawType; //bgm type
    private bool play;//play起動
    private bool end;//end起動

    void Awake()
    {
        main = this;
    }

    void Update()
    {
        if (play)
        {
            if (end)
            {
                // Uses unscaledDeltaTime, so the fade still runs when Time.timeScale is 0.
                // Starting from 0.5, it reaches 0 after 1.5 seconds.
                feadval -= Time.unscaledDeltaTime / 3f;
                audios[0].volume = feadval;
                audios[1].volume = feadval;
                if (feadval <= 0) { stop(); return; }
            }
            float length = audios[nawSound].clip.length;
            float time = audios[nawSound].time;
            // A time of 0 is handled the same way as reaching the end, so the other source is
            // started.
            if (time >= length || time == 0)
            {
                if (nawSound == 0) { audios[0].Stop(); nawSound = 1; }
                else { audios[1].Stop(); nawSound = 0; }
                float timer = loopStartTimer[(int)nawType];
                audios[nawSound].time = timer;
                audios[nawSound].Play();
            }
        }
    }

	public void playBgm(GameEnum.SOUND_TYPE_BGM sound)
	{
		play = true;
		end = false;
		nawSound = 0;
		nawType = sound;
		for (int i = 0; i < clips.Length; i++)
		{
            // The clip is found by comparing its name with the enum name (for example "bgm"), and
            // the first match wins. If no clip matches, play stays true with the sources
            // unchanged.
            if (clips[i].name ==  sound.ToString())
			{
				audios[0].clip = clips[i];
				audios[1].clip = clips[i];
				audios[0].volume = AudioVal;
				audios[1].volume = AudioVal;
				feadval = AudioVal;
				audios[0].Play();
				return;
			}
		}
		Library.LogError("PlayBGMERR" + sound.ToString());
	}

	public void StopBgm()
	{
		// Resets the fade to full configured volume, so it always starts from AudioVal.
		feadval = AudioVal;
		end = true;
	}

	public void StopFirst() { stop(); }

	private void stop()
	{
		end = false;
		audios[0].Stop();
		audios[1].Stop();
		play = false;
	}
}
