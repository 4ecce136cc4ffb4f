/*
 * Serializable struct holding every persisted value: int slots indexed by SaveLoad.SAVE_KIND,
 * string slots, long slots, one flag per death voice, and two rankings stored as five parallel
 * arrays each. Accessors index straight into these arrays, so they must first be allocated by
 * SaveLoad._InitializeSaveData or by a load. Because this is a struct, mutating methods change
 * only the copy they are called on, and SaveLoad.MySystemData is the shared instance. scoreCreate
 * combines the high score, a rank multiplier, the voice percentage and the lifetime kill count
 * into one score.
 */
using UnityEngine;

[System.Serializable]
public struct SaveSystemData
{
    // Root: "SSD"
    public const string THIS_TAG = "SSD";
    // 保存できる最大の数
    public const int MAX_SAVE_VAL = 100;

    // 現行バージョン
    public const int NOW_VERSION = 2;


    // 保存できる自分ネムのMAX
    public const int MAX_SAVE_MSG_VAL = 20;

    //        KEY: "RT"
    public int[] Ranking_Top_Id;
    /// <summary>
    /// The five Top arrays are parallel: index i in each array describes the same entry.
    /// </summary>
    public string[] Ranking_Top_Name;
    public long[] Ranking_Top_Score;
    public int[] Ranking_Top_rank;
    public int[] Ranking_Top_Slash;


    //        KEY: "RM"
    public int[] Ranking_My_Id;
    /// <summary>
    /// The five My arrays are parallel in the same way.
    /// </summary>
    public string[] Ranking_My_Name;
    public long[] Ranking_My_Score;
    public int[] Ranking_My_rank;
    public int[] Ranking_My_Slash;


    // バージョン
    public int varsion;

    // 保存できる数      // データを増やすときはMAXをあげること
    public int[] saveDataVal;    
    // データを増やすときはMAXをあげること

    public string name;

    // 保存できる自分ネム        // データを増やすときはMAXをあげること
    public string[] msgVal;

    // 保存できるLong型 おそらくidをいれるかも
    // データを増やすときはMAXをあげること
    public long[] saveDataValLong;

    // 声ははきんフラグ
    public bool[] deadVoiceFlag;

    /// <summary>
    /// その場所のない声フラグにかえる
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool addDeadVoice(int index)
    {
        // Returns true only the first time a voice is marked. An index outside deadVoiceFlag
        // throws.
        if (deadVoiceFlag[index]) return false;

        deadVoiceFlag[index] = true;
        return true;
    }

    // 声をはいた数のパーセンテージを返す
    public int getDeadVoicePar(bool numFlag = false)
    {
        int count = 0;
        for (int i = 0; i < deadVoiceFlag.Length; i++)
        {
            if (deadVoiceFlag[i] == true) count++;
        }

        if (numFlag) return count;

        // With numFlag false, the percentage is truncated: 3 of 250 flags gives 1.2, returned as
        // 1.
        float par = (float)count / deadVoiceFlag.Length * 100.0f;
        return (int)par;
    }

    // 無いオアズワカルカナ
    public bool getDeadVoiceOK(int index)
    {
        return deadVoiceFlag[index];
    }

    // スコア２乗は前のバージョンであった
    // スコア計算　Total切り
    public int scoreCreate()
    {
        int total = getHighScore();
        // The multiplier is the ScoreBairitu of the rank that samuraiLib.getRankName returns for
        // SaveLoad.MySystemData's high score.
        total *= samuraiLib.getRankName(SaveLoad.MySystemData.getHighScore()).ScoreBairitu; // 勲章の倍率 

        // The +1 makes 0% a factor of 1; 50% multiplies the score by 51.
        total *= (getDeadVoicePar() + 1); // 声率も上乗せ

        // 斬ったる数によるスコア追加　1000kil + 100%になる
        float killRate = ((float)getDeadNum() / GameConst.DEAD_ENEMY_BAI);
        // Worked example: high score 1000, ScoreBairitu 2 and 10% voices give 1000 * 2 * 11 =
        // 22000. With 2500 kills, killRate is 0.5, so the result is 33000. The multiplications are
        // int, so products past int.MaxValue wrap in the default unchecked context.
        total = (int)(total * (1 + killRate));

        return total;
    }





    // getSetSaveData
    public void setSaveData(SaveLoad.SAVE_KIND index, int val)
    {
        saveDataVal[(int)index] = val;
    }
    public int getSaveData(SaveLoad.SAVE_KIND index)
    {
        return saveDataVal[(int)index];
    }



    // 本名用にゲットセッタ
    public int getRanking()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING];
    }
    public void setRank(int rank)
    {
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING] = rank;
    }
    // 過去の最高得点をゲットセッタ
    public int getHighScore()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE];
    }
    // 新しい最高得点を比べて登録するか
    public bool setHighScore(int rank)
    {
        // Only a strictly greater score replaces the stored one. An equal score returns false, and
        // because the slot starts at 0, a negative score is never stored.
        if ( rank > saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE])
        {
            saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE] = rank;
            return true;
        }
        return false;
    }

    // 敵を殺した数をゲットセッタ
    public int getDeadNum()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_DEAD_NUM];
    }
    public void addDeadNum(int dead)
    {
        // Adds to the stored total; a negative argument lowers it.
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_DEAD_NUM] += dead;
    }


    // プレイ回数
    public int getPlayNum()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_PLAYNUM];
    }

    // プレイ回数
    public int getPlayTitleNum()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TITLE_NUM];
    }

    public void addPlayNum()
    {
        // Like addPlayTitleNum, this changes only memory; SaveLoad.SaveAll persists it.
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_PLAYNUM] ++;
    }
    public void addPlayTitleNum()
    {
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TITLE_NUM]++;
    }


    public int getID()
    {
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID];
    }

    // 最初にIDが作られていない時に動く ので-1入ってるので見る。最初にリザルトに降りてきたときにIDを作る // 必ず作られている
    public void setID(int id)
    {
        // KIND_ID holds -1 from initialization until this is called.
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] = id;
    }



    // ランキング取得
    public void setTopRanking(RANKING[] ranking)
    {
        // All five arrays are reallocated to the input's length, so a shorter list shrinks them
        // from their initial 30 entries. A null argument throws.
        Ranking_Top_Id = new int[ranking.Length];
        Ranking_Top_Name = new string[ranking.Length];
        Ranking_Top_Score = new long[ranking.Length];
        Ranking_Top_rank = new int[ranking.Length];
        Ranking_Top_Slash = new int[ranking.Length];

        for (int i = 0; i < ranking.Length; i++)
        {
            Ranking_Top_Id[i] = ranking[i].id;
            Ranking_Top_Name[i] = ranking[i].name;
            Ranking_Top_Score[i] = ranking[i].score;
            Ranking_Top_rank[i] = ranking[i].rank;
            Ranking_Top_Slash[i] = ranking[i].Slash;
        }
    }

    public RANKING[] getTopRanking()
    {
        // The length comes from Ranking_Top_Id. New objects are built on each call, so editing the
        // result does not change the stored arrays.
        RANKING[] ranking = new RANKING[Ranking_Top_Id.Length];

        for (int i = 0; i < ranking.Length; i++)
        {
            ranking[i] = new RANKING();
            ranking[i].id = Ranking_Top_Id[i];
            ranking[i].name = Ranking_Top_Name[i];
            ranking[i].score = Ranking_Top_Score[i];
            ranking[i].rank = Ranking_Top_rank[i];
            ranking[i].Slash = Ranking_Top_Slash[i];
        }

        return ranking;
    }


    // 自分ランキング
    public void setMyRanking(RANKING[] ranking)
    {
        // Same reallocation as setTopRanking, applied to the five My arrays.
        Ranking_My_Id = new int[ranking.Length];
        Ranking_My_Name = new string[ranking.Length];
        Ranking_My_Score = new long[ranking.Length];
        Ranking_My_rank = new int[ranking.Length];
        Ranking_My_Slash = new int[ranking.Length];

        for (int i = 0; i < ranking.Length; i++)
        {
            Ranking_My_Id[i] = ranking[i].id;
            Ranking_My_Name[i] = ranking[i].name;
            Ranking_My_Score[i] = ranking[i].score;
            Ranking_My_rank[i] = ranking[i].rank;
            Ranking_My_Slash[i] = ranking[i].Slash;
        }
    }

    public RANKING[] getMyRanking()
    {
        // Built fresh from the My arrays, sized by Ranking_My_Id.
        RANKING[] ranking = new RANKING[Ranking_My_Id.Length];

        for (int i = 0; i < ranking.Length; i++)
        {
            ranking[i] = new RANKING();
            ranking[i].id = Ranking_My_Id[i];
            ranking[i].name = Ranking_My_Name[i];
            ranking[i].score = Ranking_My_Score[i];
            ranking[i].rank = Ranking_My_rank[i];
            ranking[i].Slash = Ranking_My_Slash[i];
        }

        return ranking;
    }




    // Dedガ変わるのは・・・
    public string getMyname()
    {
        // The name is stored in msgVal slot KIND_MSG_NAME (index 0), not in the name field.
        return msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME];
    }
    public void setMyname(string name)
    {
        msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME] = name;
    }


    /* -------------------------------------------------- クレーマー
     * クレーマーだったら・・・true
     * クレーマーじゃなかったら・・・false
     * 
     * Anroid = 1
     * IOS = 2
     * 
    */
    public bool isIosTrader()
    {
        // A stored 0 returns false. Any value up to 2, including negatives, returns true, and
        // values above 2 return false.
        if (saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] == 0) return false;

        if (saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] <= 2) return true;

        return false;
    }
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------

    public class RANKING
    {
        // ランキング順番
        public int rank;

        // IDは▲１０桁の数字
        public int id;

        //　名前自由に変更は文字制限かけよう
        public string name;

        // スコア
        public long score;

        // 斬った数
        public int Slash;

    };
}
