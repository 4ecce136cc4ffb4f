/*
 * Exchanges ranking data with a server and stores the results in the save data, alongside static
 * helpers for death voices, rank titles and a PlayerPrefs serializer. RankingUpdate is the entry
 * point: without a player ID it runs FirstCreate, which registers the score, name and slash count,
 * stores the returned ID and calls RankingUpdate again; with an ID it runs RankingUpdateService,
 * which posts the score, stores the returned rank and then has RankingGetterService download the
 * top list and the list around the player. That last step sets the static updateRank flag, which
 * callers poll with getUpdateRank and clear with InitUpdateRank. Network errors end a coroutine
 * silently, and parse failures are caught and logged only when Library.DEBUG is set.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// サーバAPIクラス
/// </summary>
public class WebApi : MonoBehaviour
{
    #region 変数
    #region  private
    /// <summary>
    /// Static, so every WebApi instance shares this flag and it keeps its value across scene
    /// changes.
    /// </summary>
    private static bool updateRank;
    #endregion
    #region public
    #endregion
    #endregion

    #region initialize
    /// <summary>
    /// The coroutines run on this MonoBehaviour, so requests in progress stop if its object is
    /// destroyed or deactivated.
    /// </summary>
    public static WebApi main = null;
    void Awake()
    {
        main = this;
    }
    #endregion

    /// <summary>
    /// IDの代理登録
    /// </summary>
    /// <returns></returns>
    IEnumerator FirstCreate()
    {
		string url1 = "http://game-server.example/kaihatu/samurai/Samurai_idCreate.php";

        Library.LogNumber("FirstCreate 1 ", 10);
        WWWForm form = new WWWForm();
        Library.LogNumber("FirstCreate 1 ", 10);
        // The server receives the score, name and slash count but no ID; the reply body is read as
        // a plain integer, either the new ID or -1.
        form.AddField("score", "" + SaveLoad.MySystemData.scoreCreate());
        form.AddField("name", SaveLoad.MySystemData.getMyname());
        form.AddField("slash", SaveLoad.MySystemData.getHighScore());

        Library.LogNumber("FirstCreate 2 ", 10);
        WWW www = new WWW(url1, form);

        // Waits for the request to finish; a set error string ends the coroutine without a retry.
        yield return www;
        try
        {
            if (www == null)
            {
                yield break;
            }
            if (www.error != null)
            {
                yield break;
            }
            Library.LogNumber("FirstCreate 3 ", 10);
            // Reply bytes are decoded as UTF-8; int.Parse throws on anything but an integer, and
            // the catch only logs it.
            string json = Encoding.GetEncoding("utf-8").GetString(www.bytes);

            Library.LogNumber("get_text" + json, 10);

            // A -1 reply starts a fresh FirstCreate at once, so registration repeats until the
            // server returns an ID or a request fails.
            if (int.Parse(json) == -1)
            {
            Library.LogNumber("dame", 10);
                //もし送信失敗したら送信を起動する
                StartCoroutine(FirstCreate());
            }
            else
            {
            Library.LogNumber("OK", 10);
                //通常のランキング内容
                SaveLoad.MySystemData.setID(int.Parse(json));
                // The ID is saved before RankingUpdate runs, so that call now takes the posting
                // branch.
                SaveLoad.SaveAll();

                //つぎのランキング取得
                RankingUpdate();
            }
        }
        catch (Exception e)
        {
            if (Library.DEBUG) Debug.LogError(e != null ? e.Message : "<null>");
        }

    }

    /// <summary>
    /// ランキング内容の更新
    /// </summary>
    public void RankingUpdate()
    {
        // -1 means no ID has been issued yet.
        if (SaveLoad.MySystemData.getID() == -1)
        {
            StartCoroutine(FirstCreate());
        }
        else
        {
            StartCoroutine(RankingUpdateService());
        }
    }

    /// <summary>
    /// ランキング内容の更新
    /// </summary>
    /// <returns></returns>

    IEnumerator RankingUpdateService()
    {

        // Posts the score, name, ID and slash count; the reply is the player's rank as an integer,
        // or -1 when the server rejects the ID.
        Library.LogNumber("RankingUpdateService", 10);
        Library.LogNumber("RankingUpdateService", 4);

		string url1 = "http://game-server.example/kaihatu/samurai/Samurai_postRanking.php";
        WWWForm form = new WWWForm();
        form.AddField("score", "" + SaveLoad.MySystemData.scoreCreate());
        form.AddField("name", SaveLoad.MySystemData.getMyname());
        form.AddField("id", SaveLoad.MySystemData.getID());
        form.AddField("slash", SaveLoad.MySystemData.getHighScore());

        WWW www = new WWW(url1, form);

        yield return www;
        try
        {
            if (www == null)
            {
                yield break;
            }
            if (www.error != null)
            {
                yield break;
            }

            string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);


            // On -1 the ID is cleared and registration starts again; FirstCreate does not send the
            // ID, so clearing it after StartCoroutine does not change that request.
            if (int.Parse(get_text) == -1)
            {
                //もし送信失敗したら送信を起動する
                StartCoroutine(FirstCreate());
                SaveLoad.MySystemData.setID(-1);
            }
            else
            {

                int rank = int.Parse(get_text);



                // The rank is stored and saved before the lists are fetched.
                SaveLoad.MySystemData.setRank(rank);
                SaveLoad.SaveAll();

                RankingGetter();





            }
        }
        catch (Exception e)
        {
            if (Library.DEBUG) Debug.LogError(e != null ? e.Message : "<null>");
        }
    }

    /// <summary>
    /// ランキングの取得
    /// </summary>
    void RankingGetter()
    {

        // Reads the ID slot of saveDataVal directly; any value at or below -1 sends the flow back
        // to registration.
        if (SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] <= -1)
        {
            StartCoroutine(FirstCreate());
        }
        else
        {

            StartCoroutine(RankingGetterService());
        }
    }

    /// <summary>
    /// ランキングの取得
    /// </summary>
    /// <returns></returns>
    IEnumerator RankingGetterService()
    {

        // Sends two requests in sequence: the top list, then the list around this player. A
        // network error in the first ends the coroutine before the second request, while a parse
        // exception is caught and the second request still runs.
        Library.LogNumber("RankingGetterService", 10);
		string url1 = "http://game-server.example/kaihatu/samurai/Samurai_getRanking.php";
        WWW www = new WWW(url1);
        yield return www;

        try
        {
            if (www == null)
            {
                yield break;
            }
            if (www.error != null)
            {
                yield break;
            }

            // Expects a JSON array of objects whose id, Name, Score and Slash values are strings;
            // a numeric JSON value fails the string cast and throws.
            IList jsonList = (IList)Json.Deserialize(www.text);
            if (jsonList == null) yield break;


            List<SaveSystemData.RANKING> rankingData = new List<SaveSystemData.RANKING>();

            int index = 0;
            foreach (IDictionary param in jsonList)
            {

                SaveSystemData.RANKING data = new SaveSystemData.RANKING();
                
                string ID = (string)param["id"];
                data.id = int.Parse(ID);

                string Name = (string)param["Name"];
                data.name = Name;

                string Score = (string)param["Score"];
                data.score = long.Parse(Score);

                string Slash = (string)param["Slash"];
                data.Slash = int.Parse(Slash);

                // Ranks here are 1 plus the position in the reply, so the server's order decides
                // them.
                data.rank = index+1;

                rankingData.Add(data);

                index++;
            }
            // Every slot starts as a placeholder with id -1 and an empty name; a reply shorter
            // than MAX_TOP_RANKING leaves the remaining slots as placeholders, and a longer one is
            // cut to that size.
            SaveSystemData.RANKING[] ranking = new SaveSystemData.RANKING[GameConst.MAX_TOP_RANKING];
            for (int i = 0; i < GameConst.MAX_TOP_RANKING; i++)
            {
                ranking[i] = new SaveSystemData.RANKING();
                ranking[i].id = -1;
                ranking[i].name = string.Empty;
                ranking[i].score = 0;
                ranking[i].rank = 0;
                ranking[i].Slash = 0;
            }
            for (int i = 0; i < GameConst.MAX_TOP_RANKING;i++ )
            {
                if (i >= rankingData.Count) break;
                ranking[i] = rankingData[i];
            }
            
            // Not saved yet; the SaveAll after the second request writes both lists.
            SaveLoad.MySystemData.setTopRanking(ranking);
            
        }
        catch (Exception e)
        {
            if (Library.DEBUG) Debug.LogError(e != null ? e.Message : "<null>");
        }



        // Posts only the player's ID and expects the same array format as the top list.
        url1 = "http://game-server.example/kaihatu/samurai/Samurai_getRankingMy.php";
        WWWForm form = new WWWForm();
        form.AddField("id", SaveLoad.MySystemData.getID());

        www = new WWW(url1, form);
        yield return www;


        try
        {
            if (www == null)
            {
                yield break;
            }
            if (www.error != null)
            {
                yield break;
            }

            IList jsonList = (IList)Json.Deserialize(www.text);
            if (jsonList == null) yield break;


            List<SaveSystemData.RANKING> rankingData = new List<SaveSystemData.RANKING>();

            int index = 0;
            // Stays 0 when the player's ID is absent from the reply, so the list is then numbered
            // as if the first entry were the player.
            int myrankIndex = 0;
            foreach (IDictionary param in jsonList)
            {

                SaveSystemData.RANKING data = new SaveSystemData.RANKING();


                string ID = (string)param["id"];
                data.id = int.Parse(ID);

                string Name = (string)param["Name"];
                data.name = Name;

                string Score = (string)param["Score"];
                data.score = long.Parse(Score);

                string Slash = (string)param["Slash"];
                data.Slash = int.Parse(Slash);

                if (SaveLoad.MySystemData.getID() == data.id)
                {
                    myrankIndex = index;
                }

                rankingData.Add(data);

                index++;
            }
            
            // Renumbers relative to the player's stored rank: rank = i - myrankIndex +
            // getRanking(). Example: a stored rank of 57 and five entries with the player at index
            // 2 give ranks 55, 56, 57, 58 and 59.
            for (int i = 0; i < rankingData.Count; i++)
            {
                                                                    //index補正  + 自分のランク
                rankingData[i].rank =(i - myrankIndex + SaveLoad.MySystemData.getRanking());

            }
           
            
            
            // Uses the same padding and truncation as the top list, sized by MAX_RANKING_MY.
            SaveSystemData.RANKING[] ranking = new SaveSystemData.RANKING[GameConst.MAX_RANKING_MY];
            for (int i = 0; i < GameConst.MAX_RANKING_MY; i++)
            {
                ranking[i] = new SaveSystemData.RANKING();
                ranking[i].id = -1;
                ranking[i].name = string.Empty;
                ranking[i].score = 0;
                ranking[i].rank = 0;
                ranking[i].Slash = 0;
            }

            for (int i = 0; i < GameConst.MAX_RANKING_MY; i++)
            {
                if (i >= rankingData.Count) break;
                ranking[i] = rankingData[i];
            }

            SaveLoad.MySystemData.setMyRanking(ranking);

            SaveLoad.SaveAll();
            
            // Set only after both lists are stored and saved, so a reader that sees true can
            // display them at once.
            updateRank = true;

        }
        catch (Exception e)
        {
            if (Library.DEBUG) Debug.LogError(e != null ? e.Message : "<null>");
        }

       

    }


    public bool getUpdateRank()
    {
        return updateRank;
    }
    /// <summary>
    /// After this reset, the flag becomes true again only when a later RankingGetterService run
    /// gets through its second request.
    /// </summary>
    public void InitUpdateRank()
    {
        updateRank = false;
    }


    /// <summary>
    /// Fetches one integer from the server, stores it in the KIND_SAVER_VAR slot of the save data
    /// and saves; errors end it the same way as the other requests.
    /// </summary>
    IEnumerator getVarsion()
    {
		string url1 = "http://game-server.example/kaihatu/samurai/Samurai_VarSendEng.php";
        WWW www = new WWW(url1);
        yield return www;

        try
        {
            if (www == null)
            {
                yield break;
            }
            if (www.error != null)
            {
                yield break;
            }

            string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);
            Library.LogNumber("get_text " + get_text, 3);
            SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] = int.Parse(get_text);
            SaveLoad.SaveAll();

        }
        catch (Exception e)
        {
            if (Library.DEBUG) Debug.LogError(e != null ? e.Message : "<null>");
        }
    }
}

/// <summary>
/// Static helpers with no instance state: death voice selection, rank titles from a slash count, a
/// VoiceFeaver flag and the button click effect.
/// </summary>
public class samuraiLib
{
    #region var//bool
    static bool VoiceFeaver;//ボリュームフィーバー
    #endregion
    #region class

    /// <summary>
    /// ランクデータ
    /// </summary>
    public class RankStatus
    {
        public string name = string.Empty;
        public int ScoreBairitu;
        public int index;
    };

    #endregion

    #region voice

    /// <summary>
    /// Holds the result of the most recent addDeadVoice call, which getDeadVoiceNew reads back.
    /// </summary>
    static bool newVoice = false;
    /// <summary>
    /// ランダムで死亡データの帰還
    /// </summary>
    /// <returns>音声データ</returns>
    public static string getRandomDeadVoice()
    {
        // Random.Range with int arguments excludes the maximum, so rnd is always a valid index
        // into DEAD_VOICES here.
        int rnd = UnityEngine.Random.Range(0,GameConst.DEAD_VOICES.Length);
        // The result of addDeadVoice is kept so getDeadVoiceNew can still report it after the
        // voice string is returned.
        newVoice = SaveLoad.MySystemData.addDeadVoice(rnd);
        return GameConst.DEAD_VOICES[rnd];
    }
    /// <summary>
    /// 死亡音声取得
    /// </summary>
    /// <returns></returns>
    public static int getDeadVoiceNum()
    {
        return GameConst.DEAD_VOICES.Length;
    }

    /// <summary>
    /// 死亡音声取得
    /// </summary>
    /// <returns></returns>
    public static bool getDeadVoiceNew()
    {
        return newVoice;
    }

    #endregion

    /// <summary>
    /// rankstatusのgetter
    /// </summary>
    /// <param name="slash"></param>
    /// <returns></returns>
    public static RankStatus getRankName(int slash)
    {
        // Walks 12 tiers in order and stops at the first whose upper bound is at least slash;
        // index is the tier number, and ScoreBairitu is the tier plus 1 for tiers 0 to 4 and a
        // fixed value from 10 to 50 above that. Example: slash 260 fails tiers 0 to 5 (bounds up
        // to 200) and matches tier 6 (bound 270), giving index 6 and ScoreBairitu 12.
        RankStatus RTN = new RankStatus();
        
        int rankNUM = 12;

        for (int i=0;i<rankNUM;i++)
        {
            RTN.index = i;
            RTN.ScoreBairitu = i+1;

            bool returnFlag = false;
            switch (i)
            {
                case 0:
                    // Zero or negative counts also land here, since each bound is only an upper
                    // one.
                    if (slash <= 10) { RTN.name = "論外"; returnFlag =true; } break;
                case 1:
                    if (slash <= 25) { RTN.name = "たわけ"; returnFlag =true; } break;
                case 2:
                    if (slash <= 50) { RTN.name = "ヌケサク"; returnFlag =true; } break;
                case 3:
                    if (slash <= 90) { RTN.name = "馬の骨"; returnFlag =true; } break;
                case 4:
                    if (slash <= 140) { RTN.name = "一般侍"; returnFlag =true; } break;
                case 5:
                    if (slash <= 200) { RTN.name = "師範"; RTN.ScoreBairitu = 10; returnFlag =true; } break;
                case 6:
                    if (slash <= 270) { RTN.name = "剣豪"; RTN.ScoreBairitu = 12; returnFlag =true; } break;
                case 7:
                    if (slash <= 350) { RTN.name = "免許皆伝"; RTN.ScoreBairitu = 20;returnFlag =true; } break;
                case 8:
                    if (slash <= 400) { RTN.name = "修羅"; RTN.ScoreBairitu = 25; returnFlag =true; } break;
                case 9:
                    if (slash <= 420) { RTN.name = "小次郎級"; RTN.ScoreBairitu = 30; returnFlag =true; } break;
                case 10:
                    if (slash <= 450) { RTN.name = "武蔵級"; RTN.ScoreBairitu =40; returnFlag =true; } break;
                case 11:
                    // Tier 11 has no bound, so any slash above 450 ends here with ScoreBairitu 50.
                    RTN.name = "天下無双";RTN.ScoreBairitu =50; returnFlag =true;break;
            }
            if (returnFlag) break;
        }

        return RTN;
    }

    /// <summary>
    /// ボリュームフィーバーフラグの切り替え
    /// </summary>
    /// <param name="flag">フラグ</param>
    public static void setVoiceFeaver(bool flag)
    {
        VoiceFeaver = flag;
    }
    /// <summary>
    /// ボリュームフィーバーフラグ取得
    /// </summary>
    /// <returns>フラグ</returns>
    public static bool getVoiceFeaver()
    {
        return VoiceFeaver;
    }

    /// <summary>
    /// ボタンをクリックしたときに出すエフェクト
    /// </summary>
    /// <param name="trans">オブジェクト情報</param>
    /// <returns>該当オブジェクト</returns>
    public static GameObject ButtonEffect(Transform trans)
    {
        //ボタンエフェクトのPrefabを読み込んでツリーに置く
        var obj = (GameObject)Resources.Load("Effect/ButtonEffect");
        // Loads the ButtonEffect prefab from Resources on every call and creates it without a
        // parent; the prefab needs a ButtonEffectMove component, which receives the button's
        // transform. The caller owns the returned object.
        GameObject effect = (GameObject)UnityEngine.Object.Instantiate(obj);

        effect.GetComponent<ButtonEffectMove>().setPoint(trans);

        return effect;
    }
}

/// <summary>
/// シリアル化用
/// </summary>
public class ASerialize
{

    /// <summary>
    /// 復元できる型を制限する
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Runs on load only: it resolves each type name recorded in the stream and allows only
        /// types from this assembly, primitives, enums, arrays, string, DateTime, decimal and types
        /// in System.Collections.Generic. Any other type, or a name that does not resolve, throws
        /// SerializationException and stops the load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null &&
                (type.Assembly == typeof(ASerialize).Assembly || type.IsPrimitive || type.IsEnum || type.IsArray
                 || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal)
                 || type.Namespace == "System.Collections.Generic"))
            {
                return type;
            }
            throw new SerializationException("許可されていない型です: " + typeName);
        }
    }

    /// <summary>
    /// シリアル化
    /// </summary>
    /// <typeparam name="T">使用するクラス</typeparam>
    /// <param name="prefKey">保存プレフィックス</param>
    /// <param name="serializableObject">シリアルセット</param>
    public static void Save<T>(string prefKey, T serializableObject)
    {
        // Serializes with BinaryFormatter, so T and everything it references must be marked
        // Serializable; the bytes go into PlayerPrefs as a Base64 string under prefKey, replacing
        // any earlier value.
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter
        = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        binaryFormatter.Serialize(memoryStream, serializableObject);
        string result = System.Convert.ToBase64String(memoryStream.ToArray());
        PlayerPrefs.SetString(prefKey, result);
    }

    /// <summary>
    /// シリアル描写
    /// </summary>
    /// <typeparam name="T">描写クラス</typeparam>
    /// <param name="prefKey">保存KEY</param>
    /// <returns>クラス情報</returns>
    public static T Load<T>(string prefKey)
    {

        // A missing key returns default(T), which is null for class types, instead of throwing.
        if (!PlayerPrefs.HasKey(prefKey)) return default(T);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter
            = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        binaryFormatter.Binder = new SaveDataBinder();
        // The stored string is Base64 binary data.
        string json = PlayerPrefs.GetString(prefKey);
        System.IO.MemoryStream memoryStream
            = new System.IO.MemoryStream(System.Convert.FromBase64String(json));

        // The cast throws if the stored object is not a T, for example when the key was saved with
        // another type.
        T result = (T)binaryFormatter.Deserialize(memoryStream);

        return result;
    }


    /// <summary>
    /// 存在確認NULLをかえす場合がある
    /// </summary>
    /// <param name="prefkey"></param>
    /// <returns></returns>
    public static bool Exist(string prefkey)
    {
        // Returns true only if PlayerPrefs holds a value for the key; it does not check that the
        // value can be loaded.
        return PlayerPrefs.HasKey(prefkey);
    }

}
