/*
 * Static utility hub: debug switches and leveled logging, time scale and frame rate, launch and
 * result counters that decide when to set display flags on other classes, share and review links,
 * random player names, Japanese and Latin character tests, and decimal truncation. FirstBendOpen
 * and ResultBendOpen read and write SaveLoad.MySystemData, so SaveLoad.InitializeAuto must have
 * run first, or the saveDataVal lookups fail. Every link-opening method builds its URL and passes
 * it to openWebSite, which goes through an Android intent on Android and through
 * Application.OpenURL elsewhere.
 */
using UnityEngine;
using System;

public class Library : MonoBehaviour 
{
	public static bool AD_Release = false;


    public static bool DEBUG = false;
    public static bool DEBUG_LOG = false;
    public static bool DEBUG_LOG_LV2 = false;
    /// <summary>
    /// LogNumber prints only when DEBUG is true and the call's number is at least this value, so
    /// SaveLoad's level-3 calls stay silent at 11.
    /// </summary>
    public static int DEBUG_LOG_NUMBER = 11;

    public static bool FirstOpenOk = false;
    public static string WEB_URL = "http://swordgame.example/";
	public static string ANDROID_URL = "https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER";
	public static string IPHONE_URL = "http://goo.gl/SHORT_LINK_PLACEHOLDER";



    /// <summary>
    /// 60 * 60 * 4 = 14400 seconds.
    /// </summary>
    public const int pushTimer = 60 * 60 * 4; // データが更新されてから、４時間経過しないと通信出来ない

    /// <summary>
    /// AD初期登録で使われる武将名
    /// </summary>
    #region 武将名
    public static string[] RandamName = { "Chanbara", "Samurai", "Ronin", "Daikon", "Katana", "Iemon", "Uemon", "Oda", "Daisuke", "Okada", "Tyon", "Kiri",
		"Ninja","Chicken","Musya","Nobuo","Mon", "KanKurou", "ZenKurou", "Kansuke","Isuke","Usui","Zansuke","Kensuke", "Asyura","Ieyasu",
		"Nobunaga","Singen","Dousan","Musasi","Nukesaku","Sanshita","Uma", "Shihan","Kojirou","Geitasya","Kanbei","Hiyoshi",
		"Hanbe","Hanzou","Hattori","Shinbei","RanTaro","Kagemaru","Oboro","Tararan","Dango","Niwa","Eiraku","Asai",
		"SanSichi","Yoshi","Yori","Toki","Masa","Ittou","IchiMon","ZyuMon",
		"Kotetu","Osahune","Nagamitu","Nosada",
		"Jon","Bob","Tom","Sam","Taro","ziro","Jonson","jxeen"};

    #endregion

    /// <summary>
    /// The int overload of Random.Range excludes max: (0, 3) yields 0, 1 or 2.
    /// </summary>
    public static int getRandomInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }



    public static void LogError(string text)
    {
        if (DEBUG_LOG) {
        }
    }
    public static void LogNumber(string text, int number)
    {
        if (!DEBUG) return;

        if(DEBUG_LOG_NUMBER <= number)
        {
            debugScore.log += text + "\n";
            Debug.Log("DEBUG@@@@@@@@@@@@@@@@@@@@" + text);
        }
    }
    public static void timeScaleChange(float timeScale)
    {
        // The value is written only when it differs from the current time scale.
        if (Time.timeScale != timeScale)
            Time.timeScale = timeScale;
    }
    public static void settargetFrameRate()
    {
        Application.targetFrameRate = 60; // 60frameのみ
    }
    // 最初の起動関数
    public static void FirstBendOpen()
    {
        // A static guard, so the counting below runs at most once per process launch.
        if (FirstOpenOk) return;
        FirstOpenOk = true;

        // タイトルが３回したらバトる開く
        // ３回たったら、３回ごとに飛ぶ終了
        int titleNum = SaveLoad.MySystemData.getPlayTitleNum();
        // Checks the count stored before this launch: launches with 0, 1 or 2 stored set nothing,
        // then stored values 3, 6, 9 set BeadOpen.
        if (titleNum >= 3)
        {
            if (SaveLoad.MySystemData.getPlayTitleNum() % 3 == 0)
            {
                BeadSDKDemo.BeadOpen = true;
            }
        }

        // The increment is not saved here; it persists only when SaveLoad.SaveAll runs, for
        // example in ResultBendOpen.
        SaveLoad.MySystemData.addPlayTitleNum();
    }
    // リザルトが始まったらバナーOpen
    public static bool ResultBendOpen()
    {
        // ６回たったら、４回ごとに飛ぶ終了
        SaveLoad.MySystemData.addPlayNum();
        // Increments and saves before reading, so the check sees the new count. Since 6 is not a
        // multiple of 4, the first true result comes at count 8, then at 12, 16 and so on.
        SaveLoad.SaveAll();
        int PlayNum = SaveLoad.MySystemData.getPlayNum();
        if (PlayNum >= 6)
        {
            if (PlayNum % 4 == 0)
            {
                BeadSDKDemo.BeadOpen = true;
                return true;
            }
        }
        return false;
    }
    // リザルトが終わったらバナーClose
    public static void BeandCloseOnOff(bool flag)
    {
        BeadSDKDemo.BeadCloseOk = flag;
    }

    // リザルトAppCマーク 　表示したら押すと連動する
    public static void OpenAppcIcon()
    {
        appCPlayer.OpenMoveIconTopFlag = true;
    }

    // リザルトGameFeatマーク 　表示したら押すと連動する
    public static void OpenGameFeatIcon()
    {
        GameFeatObserver.openTopIcon = true;
    }
    public static void AppCGo()
    {
        appCPlayer.OpenApcFlag = true;
    }
    public static void GameFeatGo()
    {
        GameFeatObserver.openListView = true;
    }


    /// <summary>
    /// UnityWebPlayer用 Facebook
    /// </summary>
    public static void facebookForWebPlayer()
    {
        // EscapeURL encodes the store link so it survives as the value of the u query parameter.
        openWebSite("http://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL(ANDROID_URL));
    }

    // ツイッター
    public static void openTwitter(int moneyNow)
    {
        // The Twitter text gets the hashtag; the LINE text does not (tw is false in openLine).
        string s = defComment(moneyNow, true);

        openWebSite("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(s));
    }

    // LINE
    public static void openLine(int moneyNow)
    {
        string s = defComment(moneyNow, false);

        s = WWW.EscapeURL(s);
        openWebSite("http://line.me/R/msg/text/?" + s);
    }

    public static void openReview()
    {
        openWebSite(ANDROID_URL);
    }


    /// <summary>
    /// 共通で・・・
    /// </summary>
    static string defComment(int en, bool tw = true)
    {
        // For en = 12 this gives "Sword Battle Samurai ! 12 Kill Enemy！". ANDROID_URL is appended
        // with no separating space, then the hashtag when tw is true.
        string comment = "Sword Battle Samurai ! " + en + " Kill Enemy！";
        comment += ANDROID_URL;
        if (tw) comment += " #Sword_Battle_Samurai ";
            return comment;
    }


    public static void openWebSite(string url)
    {
        //Androidで開く

        if (SystemInfo.operatingSystem.Contains("Android"))
        {
            // Defining all the objects that are needed
            AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // On Android, the URL is parsed into an android.net.Uri and wrapped in an ACTION_VIEW
            // intent, which is started from Unity's current activity through JNI.
            AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

            //Just for completeness
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", url);

            //Just for completeness
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[2] { "android.intent.action.VIEW", uriObject });
            unityActivity.Call("startActivity", intentObject);
           

            // Each Java proxy is disposed once startActivity has returned, releasing its JNI
            // reference.
            intentObject.Dispose();
            uriObject.Dispose();
            uriClass.Dispose();
            unityActivity.Dispose();
            unityClass.Dispose();
        }
        else
        {
            //それ以外で開く
            Application.OpenURL(url);
        }
    }


    // ランダムの名前を生成して返す
    public static string getRandomName()
    {
        // Because max is exclusive, every index of RandamName can be chosen. An empty array would
        // make the index 0 out of range.
        return RandamName[UnityEngine.Random.Range(0, RandamName.Length)];
    }

    #region 文字数指定



    /// <summary>
    /// 判定
    /// </summary>
    /// <param name="s">s.</param>
    /// <param name="index">Index.</param>
    public static bool IsKanji(string s, int index)
    {
        // Throws when index is outside s. A high surrogate at the last position returns false.
        // Otherwise the surrogate pair must fall in the CJK Extension B range; non-surrogate
        // characters are checked against the CJK Unified, Compatibility and Extension A blocks.
        char c = s[index];
        if (char.IsHighSurrogate(c))
        {
            if (s.Length - 1 <= index) return false;

            char c2 = s[index + 1];
            return ('\uD840' <= c && c < '\uD869' && char.IsLowSurrogate(c2)) ||
                c == '\uD869' && ('\uDC00' <= c2 && c2 <= '\uDEDF');
        }
        else
        {
            return ('\u4E00' <= c && c <= '\u9FCF') ||
                ('\uF900' <= c && c <= '\uFAFF') ||
                ('\u3400' <= c && c <= '\u4DBF');
        }
    }


    public static bool IsHiragana(char c)
    {
        // Covers the Hiragana block plus U+30FC and U+30A0. IsKatakana also accepts U+30A0, so
        // that character passes both tests.
        return ('\u3041' <= c && c <= '\u309F') || (c == '\u30FC') || (c == '\u30A0');
    }

    public static bool IsKatakana(char c)
    {
        // Covers the Katakana block, the phonetic extensions, the combining voiced marks U+3099 to
        // U+309C (also accepted by IsHiragana) and the halfwidth forms.
        return ('\u30A0' <= c && c <= '\u30FF') ||
            ('\u31F0' <= c && c <= '\u31FF') ||
            ('\u3099' <= c && c <= '\u309C') ||
            ('\uFF65' <= c && c <= '\uFF9F');
    }

    public static bool IsAsciiDigit(char c)
    {
        return '0' <= c && c <= '9';
    }

    public static bool IsFullwidthDigit(char c)
    {
        return '\uFF10' <= c && c <= '\uFF19';
    }

    public static bool IsUpperLatin(char c)
    {
        // Despite the name, lowercase letters also pass: ASCII and fullwidth, upper and lower
        // case, so 'a' returns true.
        return ('A' <= c && c <= 'Z') ||
            ('\uFF21' <= c && c <= '\uFF3A') ||
            ('a' <= c && c <= 'z') ||
            ('\uFF41' <= c && c <= '\uFF5A');
    }

    #endregion


        #region 小数点指定
    /// <summary>
    /// 小数点切り捨て
    /// </summary>
    /// <param name="dValue"></param>
    /// <param name="iDigits"></param>
    /// <returns></returns>
    public static double ToRoundDown(double dValue, int iDigits)
    {
        // Truncates toward zero at iDigits decimal places: (1.239, 2) gives 1.23, and (-1.239, 2)
        // gives -1.23. A negative iDigits truncates to tens, hundreds and so on.
        double dCoef = System.Math.Pow(10, iDigits);

        return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef : 
            System.Math.Ceiling(dValue * dCoef) / dCoef;
    }
    #endregion
}
