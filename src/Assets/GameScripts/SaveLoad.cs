/*
 * Owns the one shared SaveSystemData, MySystemData, which ASerialize saves to and loads from the
 * key SaveSystemData.THIS_TAG. InitializeAuto must run before any accessor is used: it loads the
 * stored data or builds defaults, and the arrays are null until then. Because SaveSystemData is a
 * struct, calls like SaveLoad.MySystemData.addPlayNum() change the static field in place, while a
 * copy in a local variable would not write back. Nothing is persisted until SaveAll or SaveSystem
 * runs.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public static class SaveLoad
{
    public const string TagPrefix = "samurai?tag=";

    // UPDATE
    public const string FileName = "samurai";


    /// <summary>
    /// これからいれるキー
    /// </summary>
    public enum SAVE_KIND
    {
        /// <summary>
        /// Each value is used as an index into saveDataVal. Reordering the values moves stored data
        /// to other slots, and the count must stay below MAX_SAVE_VAL (100).
        /// </summary>
        KIND_DEAD_NUM,  // 倒した数 敵も含めて
        KIND_PLAY_HOUR,		// 開始Subtitle時 
        KIND_PLAY_MINUTE,		// 開始Subtitle時 
        KIND_ID, //userであるID
        KIND_RANKING, // ランキングの順位を記憶できると素敵
        KIND_HELP,	// ヘルプ見た数
        KIND_HIGH_SCORE, // 全プレイの中で一番高いスコア
        KIND_PLAYNUM,
        KIND_TITLE_NUM,

        /// <summary>
        /// Read by SaveSystemData.isIosTrader.
        /// </summary>
        KIND_SAVER_VAR, //　セーバーバージョン
    };


    /// <summary>
    /// これからいれる文字系キー
    /// </summary>
    public enum SAVE_MSG_KIND
    {
        KIND_MSG_NAME,  // 自分の名前
    };

    /// <summary>
    /// これからいれる文字系キー  Long型であります
    /// </summary>
    public enum SAVE_LONG_KIND
    {
        /// <summary>
        /// Used as index 0 into saveDataValLong.
        /// </summary>
        KIND_LONG_TIME_TICK,		// get TIME
    };


    public enum SaveDataType
    {
        System,     // データベースID
    }


    // アクセス用のセーブデータ
    public static SaveSystemData MySystemData;

    // Awake
    static SaveLoad()
    {
    }

    /// <summary>
    /// Makes InitializeAuto run its load-or-create step once per process.
    /// </summary>
    static bool Initialized = false;
    /// <summary>
    /// ちゃんとロードして入っているかチェック
    /// </summary>
    public static void InitializeAuto()
    {
        Library.LogNumber("InitializeAuto", 3);
        if (!Initialized)
        {
            // Checks only that the key exists, not that its contents can be read; LoadAll handles
            // read failures.
            if (HasSaveData())
            {
                LoadAll();
            }
            else
            {
                _InitializeSaveData();
            }

            Initialized = true;
        }
        Library.LogNumber("InitializeAutoEnd", 3);
    }

    public static bool HasSaveData()
    {
        return PlayerPrefs.HasKey(SaveSystemData.THIS_TAG);
    }


    static void _SaveSystemData()
    {
        // Stamps the current version on every save, whatever version was loaded.
        MySystemData.varsion = SaveSystemData.NOW_VERSION;
        ASerialize.Save(SaveSystemData.THIS_TAG, MySystemData);
    }

    public static void SaveSystem()
    {
        _SaveSystemData();
    }

    public static void SaveAll()
    {
        Library.LogNumber("SaveAll", 3);
        SaveSystem();

        Library.LogNumber("SaveAllEnd", 3);
    }


    static void _LoadSystemData()
    {
        Library.LogNumber("_LoadSystemData", 3);
        // Replaces the whole struct with the loaded value; an exception here is caught by LoadAll.
        MySystemData = ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG);

        Library.LogNumber("_LoadSystemData End ", 3);
    }

    public static void LoadSystem()
    {
        Library.LogNumber("LoadSystem", 3);
        _LoadSystemData();
    }

    /// <summary>
    /// これからはるでーた
    /// </summary>
    public static void _InitializeSaveData()
    {
        Library.LogNumber("_InitializeSaveData", 3);

        MySystemData = new SaveSystemData();
        MySystemData.varsion = SaveSystemData.NOW_VERSION;
        // データの中身
        // 保存用のIDを生成　
        MySystemData.name = string.Empty;

        // Every int slot starts at 0 except KIND_ID, which is -1 until setID stores an ID.
        MySystemData.saveDataVal = new int[SaveSystemData.MAX_SAVE_VAL];
        MySystemData.saveDataVal[(int)SAVE_KIND.KIND_ID] = -1;

        MySystemData.msgVal = new string[SaveSystemData.MAX_SAVE_MSG_VAL];
        MySystemData.msgVal[(int)SAVE_MSG_KIND.KIND_MSG_NAME] = Library.getRandomName();

        // Sized MAX_SAVE_VAL (100), though only KIND_LONG_TIME_TICK is defined for it.
        MySystemData.saveDataValLong = new long[SaveSystemData.MAX_SAVE_VAL];
        MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_TIME_TICK] = -1;

        // One flag per voice. This length is the denominator in getDeadVoicePar.
        MySystemData.deadVoiceFlag = new bool[samuraiLib.getDeadVoiceNum()];

        // 最初は３０人分のNullの歯抜けランキングを用意しておく
        MySystemData.Ranking_Top_Id = new int[GameConst.MAX_TOP_RANKING];
        // Ranking names stay null until setTopRanking or setMyRanking fills them.
        MySystemData.Ranking_Top_Name = new string[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_Score = new long[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_rank = new int[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_Slash = new int[GameConst.MAX_TOP_RANKING];

        MySystemData.Ranking_My_Id = new int[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Name = new string[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Score = new long[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_rank = new int[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Slash = new int[GameConst.MAX_RANKING_MY];
        Library.LogNumber("_InitializeSaveData End ", 3);
    }

    public static void LoadAll()
    {
        try
        {
            LoadSystem();
        }
        catch (Exception e)
        {
            // Any exception during loading falls back to fresh defaults, and the next SaveAll then
            // overwrites the stored data.
            _InitializeSaveData();
        }
    }
}
