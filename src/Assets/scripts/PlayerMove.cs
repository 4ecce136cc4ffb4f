/*
 * Controls the player character in battle and on the result screen. Each frame, move walks toward
 * enemies outside the result scene, dashes at and strikes those marked for death, applies
 * knockback, drains sp and moves the special-attack hitboxes. AttackEnemy is the input path: a
 * stance matching the targeted enemy marks it for death, while a wrong stance adds a miss penalty.
 * hpUp is the one place where hp and sp change; it ends the battle at zero hp and starts the
 * special battle when sp fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMove : CharaMain {

    const float MAX_HP = 1;
    const float MAX_SP = 1;

    const float missLVTimer = 3;        //ミス最大
    
    bool dead;            //死亡フラグ
    bool damageFlag;            //回避のダメージフラグ

    /// <summary>
    /// Knockback duration in seconds, set by Damage to 0.3 plus damageTimerAdd and counted down in
    /// DamageMove.
    /// </summary>
    float DamageTimer;            //回避して飛ぶダメージ
    float damageTimerAdd;       //飛ぶ距離調整
    bool animeAt;               //攻撃中フラグ
    float specialMutekiTimer;   //必殺後無敵
    bool goSpecial;             //決定攻撃フラグ

    float sp = 0;                //sp
    float spDownTimer;           //sp減算タイマー
    float AttackMutekiTimer;    //攻撃の無敵時間
    float damagePar = MAX_HP;   //減算時の倍率

    /// <summary>
    /// Entries 0 and 1 are two special-attack hitboxes, each with its own timer and speed in the
    /// arrays below.
    /// </summary>
    GameObject[] specialObj = new GameObject[2];        //必殺の攻撃判定
    float[] shotTimer = new float[2];                   //必殺攻撃時の飛ぶ時間タイマー
    float[] shotSpeed = new float[2];                   //必殺攻撃時の飛ぶスピード

    /// <summary>
    /// Each miss lengthens the lockout, and missNum drops by one every missLVTimer seconds.
    /// missTimer is the current lockout, during which even a correct stance cannot attack.
    /// </summary>
    int missNum;                //プレイヤーが間違えた数
    float missTimer;            //間違えた時の移動を止めるタイマー
    float missTimerWait;        //間違えたペナルティを消すタイマー

    bool aftterImageFlag;       //残像フラグ
    float afImageTimer;         //残像タイマー

    float timerResult;           //リザルト用タイマー
    float hp = MAX_HP;

    // 月ちゃん
    GameObject tukiObj;
    tk2dSprite tukiSprite;

    /// <summary>
    /// 初期化
    /// </summary>
    public override void onAwake() {
        // tukiOnOff also caches the sprite that tukiAlphe uses, so it must run before any
        // tukiAlphe call.
        tukiObj = transform.FindChild("AnimatedSprite/tuki").gameObject;
        tukiOnOff(false);

        specialObj[0] = GameObject.Find("Special").gameObject;
        specialObj[0].SetActive(false);
        specialObj[1] = GameObject.Find("Special2").gameObject;
        specialObj[1].SetActive(false);
        base.onAwake();
    }

    /// <summary>
    /// 移動
    /// </summary>
    public override void move() {
        base.move();
        // In the result scene only the afterimages and the result choreography run, even after
        // death.
        if (StageManager.main.getScene() == StageManager.STAGE_SCENE.RESULT) {
            AfImageMove();
            ResultMove();
            return;
        }
        //死亡時止まる
        if (dead) return;

        AfImageMove();
        frontMove();            //前方移動
        DamageMove();           //ダメージ移動
        fallMove();             //落下移動
        spDown();              //spが時間で下がる

        if (AttackMutekiTimer>0) AttackMutekiTimer -= Time.deltaTime;
        else AttackMutekiTimer = 0;

        for (int i = 0; i < specialObj.Length;i++ ) {
            specialMoveShot(i);
        }
        missTimerMove();
    }

    void AfImageMove() {
        if (!aftterImageFlag) return;

        afImageTimer += Time.deltaTime;
        // Drops one afterimage every 0.1 seconds, using the current animation frame, position and
        // scale.
        if (afImageTimer >= 0.1f) {
            EffectMain effect = EffectManager.Instance.effectAdd(EffectConst.EFFECT_TYPE.Afterimage);
            AffterImage afEffect = effect.GetComponent<AffterImage>();
            int id = getAnimeBase().charaAnime.GetComponent<tk2dSprite>().spriteId;
            afEffect.setPosition(transform.localPosition, transform.localScale, id);
            afImageTimer = 0;
        }
    }

    void missTimerMove() {
        if (missTimer>0) missTimer -= Time.deltaTime;
        else missTimer = 0;
        
        // Penalties decay over time: with missNum 2, three seconds without further misses bring it
        // to 1, and three more bring it to 0.
        if (missNum>=1) {
            if (missTimerWait > 0) missTimerWait-= Time.deltaTime;
            else {
                missTimerWait = missLVTimer;
                missNum -= 1;
            }
        }
           
    }


    public void setAfImage(bool flag) {
        // Afterimages can be switched only when the rank from the saved high score has index 7 or
        // more; otherwise the call changes nothing.
        if (samuraiLib.getRankName(SaveLoad.MySystemData.getHighScore()).index >= 7) {
            aftterImageFlag = flag; 
        }
    }

    /// <summary>
    /// 攻撃後の無敵時間を取得
    /// </summary>
    /// <returns></returns>
    public bool isMuteki() {
        if  (AttackMutekiTimer > 0) return true;
        else return false;
    }

    /// <summary>
    /// ダメージ判定
    /// </summary>
    /// <param name="dead">HPを減らすか</param>
    public void Damage(bool dead = true) {
        damageFlag = true;
        // Damage always starts the knockback; with dead false it only pushes the player back and
        // leaves hp and sp alone.
        DamageTimer = 0.3f + damageTimerAdd;
        if (dead) {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_damage);

            // The hp loss is the enemy damage times damagePar, and the hit also adds DAMAGE_SP_UP
            // to sp.
            hpUp(-GameConst.ENEMY_ATTACK_DAMAGE * damagePar, GameConst.DAMAGE_SP_UP);
        }
    }
    public void DamageAddClear() {
        damageTimerAdd = 0;
    }

    public bool getdamageFlag() { return damageFlag; }

    /// <summary>
    /// 攻撃
    /// </summary>
    /// <param name="plKamae">プレイヤーの構え</param>
    /// <param name="press">エネミーを倒さないボタン判定</param>
    public bool AttackEnemy(EnemyStatus.NOW_KAMAE plKamae, bool press = false) {
        // Returns true only when the stance matches and no lockout is running. The actual strike
        // happens later in frontMove, once the player reaches the enemy.
        EnemyMove EnemyObj = BattleManager.main.getTargetEnemyNear();
        if (EnemyObj == null) return false;

        
        //構えが同じ
        if (EnemyObj.getkamae() == plKamae || debugScore.mutekiFlag) {
           
            // A correct stance during the lockout fails without adding another miss.
            if (missTimer > 0) return false;

            EnemyObj.setDeadReservation();  //死亡フラグ
            setAttack(true);                     //攻撃準備
            setKamae(EnemyObj.getkamae());
            return true;
        } else {
            if (!press) {
                //攻撃ミス
                missNum += 1;
                missTimerWait = missLVTimer;      //次の間違いオチ
                missTimer = 0.05f * missNum;      //攻撃のできないタイマー
                EnemyObj.setPenaltyMove(missNum);
                AttackMutekiTimer = 0f;

                hpUp(0f, -0.1f);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
                shakeManager.main.setShake(10);
            }
        }
        return false;
    }

    /// <summary>
    /// 死亡取得
    /// </summary>
    /// <returns></returns>
    public bool isDead() {
        return dead;
    }

    /// <summary>
    /// 死亡位置を取得
    /// </summary>
    /// <returns></returns>
    public float DeadPoint() {
        return GameConst.DEAD_POINT + BattleManager.main.getStageSizeBack();
    }

    /// <summary>
    /// 必殺の位置を取得
    /// </summary>
    /// <returns></returns>
    public float SpecialPoint() {
        return GameConst.SP_POINT + BattleManager.main.getStageSizeBack();
    }

    /// <summary>
    /// 決定攻撃判定
    /// </summary>
    public void setSpecialGo() {
        goSpecial = true;
    }


    /// <summary>
    /// プレイヤーのHPを取得
    /// </summary>
    /// <returns></returns>
    public float gethp() {
        return hp;
    }

    /// <summary>
    /// プレイヤーのspを取得。
    /// </summary>
    /// <returns></returns>
    public float getsp() {
        return sp;
    }

    /// <summary>
    /// spが時間でへる。
    /// </summary>
    void spDown() {
        // sp drains only in the battle scene and stops once it reaches zero.
        if (StageManager.main.getScene() != StageManager.STAGE_SCENE.BATTLE_SCENE) return;
        if (sp > 0) sp -= Time.deltaTime * GameConst.SP_DOWN;
    }


    /// <summary>
    /// 死亡落下
    /// </summary>
    void deadFall() {
        transform.eulerAngles = new Vector3(0, 0, 90);
        // Runs after setDead's rise and spin, dropping the body to y 485 lying on its side.
        iTween.MoveTo(gameObject, iTween.Hash("y", 485f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
    }

    /// <summary>
    /// プレイヤーの前方移動
    /// </summary>
    void frontMove() {
        if (StageManager.main.getScene() != StageManager.STAGE_SCENE.BATTLE_SCENE) return;
        if (dead) return;
        if (damageFlag) return;
        // The default walking speed is 25 units per second when no enemy is marked for death.
        EnemyMove EnemyObj = BattleManager.main.getEnemyNear();
        float fSpeed = 25f;
        bool SpeedOFFFlag = false;

        //敵が構えてたら動く。
        if (EnemyObj == null) {
            SpeedOFFFlag = true;
        } else if (EnemyObj.getDeadReservation()) {
            if (animeAt) {
                //一瞬止まる
            } else {
                setKamae(EnemyObj.getkamae());
                setKamaeWait(EnemyObj.getkamae());

                //画面端は攻撃できない
                if ((transform.localPosition.x + 150) > EnemyObj.transform.localPosition.x) {
                    setAfImage(true);

                    fSpeed = 300;
                } else {
                    fSpeed = 0;
                }

                // animeAt blocks this branch until ReleceAnimeAt runs 0.3 seconds later, so each
                // strike is scheduled once; the enemy is killed 0.05 seconds in.
                if ((transform.localPosition.x + 75) > EnemyObj.transform.localPosition.x) {
                    setAfImage(true);

                    setAttack(false);
                    animeAt = true;

                    setKamaeAnime(getkamae());
                    Invoke("attackEnemy", 0.05f);
                    Invoke("ReleceAnimeAt", 0.3f);

                    fSpeed = 20;
                }
            }
        } else {
            SpeedOFFFlag = true;
            setAfImage(false);
        }


        // While a strike animation plays, the player stands still instead of switching back to
        // walking.
        if (SpeedOFFFlag) {
            if (animeAt) {
                fSpeed = 0;
            } else {
                setKamae(EnemyStatus.NOW_KAMAE.WALK);
                setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
            }
        }

        Vector3 pos = transform.localPosition;
        pos.x += fSpeed * Time.deltaTime;
        transform.localPosition = pos;
    }

    /// <summary>
    /// 攻撃
    /// </summary>
    void attackEnemy() {
        attackEnemyAct();
    }

    /// <summary>
    /// 攻撃
    /// </summary>
    /// <param name="shot">必殺用</param>
    void attackEnemyAct(bool shot = false) {

        List<EnemyMove> EnemyObjs = BattleManager.main.getNearEnemys(shot);
        for (int i = 0; i < EnemyObjs.Count; i++) {
            EnemyMove enemyObj = EnemyObjs[i];
            if (enemyObj == null) return;
            enemyObj.Godead();

            // In battle only the first listed enemy is killed, while in the result scene the loop
            // goes on through all of them. A null entry ends the method before the invincibility
            // time is set.
            if (StageManager.main.getScene() == StageManager.STAGE_SCENE.RESULT) continue;
            break;
        }
        // Grants 0.4 seconds of invincibility after a strike, which isMuteki reports.
        AttackMutekiTimer = 0.4f;
    }

    /// <summary>
    /// 体力回復
    /// </summary>
    /// <param name="val">増減</param>
    /// <param name="spVal">spの増減</param>
    public void hpUp(float val, float spVal) {
        //死亡移動中、リザルトは増えない
        if (StageManager.main.getScene() == StageManager.STAGE_SCENE.RESULT) return;

        // val and spVal may be negative. hp is clamped to 0..MAX_HP afterwards, but sp only resets
        // when it reaches MAX_SP.
        hp += val;
        sp += spVal;

        // At zero hp the player is marked dead, the battle ends and the damage pose shows; move
        // then skips all battle movement.
        if (hp <= 0) {
            hp = 0;
            dead = true;
            BattleManager.main.BattleEnd();
            setKamae(EnemyStatus.NOW_KAMAE.DAMAGE);
            setKamaeAnime(EnemyStatus.NOW_KAMAE.DAMAGE);
        } else if (hp >= MAX_HP) {
            hp = MAX_HP;
        }

        // A full sp gauge while alive resets sp to 0 and starts the special battle; it also
        // cancels any attack and grants 2 seconds of specialMutekiTimer.
        if (hp > 0 && sp >= MAX_SP) {
            sp = 0;
            goSpecial = false;
            BattleManager.main.specialBattle();
            setAttack(false);
            specialMutekiTimer = 2f;
        }        
    }


    void ReleceAnimeAt() {
        animeAt = false;
        setKamaeWait(getkamae());
    }


    /// <summary>
    /// ダメージ回避時の移動
    /// </summary>
    void DamageMove() {
        if (dead) return;
        // An attack in progress cancels the knockback at once.
        if (getAttack()) {
            DamageTimer = 0;
            damageFlag = false;
            return;
        }
        if (damageFlag) {
            DamageTimer -= Time.deltaTime;
            float fSpeed = 450f;
            Vector3 pos = transform.localPosition;
            // Knockback moves left at 450 and up at 225 units per second, so the base 0.3 seconds
            // push the player back 135 and up about 68.
            pos.x -= fSpeed * Time.deltaTime;
            pos.y += fSpeed * Time.deltaTime / 2;
            transform.localPosition = pos;
            if (DamageTimer <= 0) {
                DamageTimer = 0;
                damageFlag = false;
            }
        }
    }

    public void tukiAlphe(float alphe) {
        // Negative alpha is clamped to 0.
        if (alphe <= 0) alphe = 0;
        tukiSprite.color = new Color(1, 1, 1, alphe);
    }

    public void tukiOnOff(bool flag) {
        tukiSprite = tukiObj.GetComponent<tk2dSprite>();
        tukiObj.SetActive(flag);
    }

    public void setDead() {
        // The player rises to y 800 in 0.6 seconds while spinning six full turns plus a quarter
        // over 1 second. The voice bubble appears at 1 second and the fall starts at 1.05.
        iTween.MoveTo(gameObject, iTween.Hash("y", 800, "time", 0.6f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", (360 * 6) + 90, "time", 1f, "easetype", iTween.EaseType.linear));
        Invoke("deadFall", 1.05f);
        Invoke("deadVoiceGo", 1);
    }

    void deadVoiceGo() {
        // PlayerDead must be set before effectAdd, because effectAdd runs deadVoice.OnStart, which
        // reads it to pick the death bubble.
        deadVoice.PlayerDead = true;
        EffectMain effect = EffectManager.Instance.effectAdd(EffectConst.EFFECT_TYPE.Dead_Voice);
        deadVoice deadEf = effect.GetComponent<deadVoice>();
        deadEf.setPosition(transform.localPosition);
    }

    /// <summary>
    /// リザルト用の移動
    /// </summary>
    void ResultMove() {
        switch (ResultUI.main.getResultScene()) {
            case ResultUI.RESULT_SCENE.START:
                transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case ResultUI.RESULT_SCENE.WAIT_BATTLE:             //おまち
                timerResult += Time.deltaTime;
                // Once one second has accumulated in this scene, the walk pose and afterimages are
                // set again on every following frame.
                if (timerResult >= 1) {
                    setKamae(EnemyStatus.NOW_KAMAE.WALK);
                    setKamaeWait(EnemyStatus.NOW_KAMAE.WALK);
                    setAfImage(true);
                }
                break;
            case ResultUI.RESULT_SCENE.BATTLE:                  //バトル
                setAfImage(true);
                resultKilling();
                break;
            case ResultUI.RESULT_SCENE.BATTLE_WAIT:             //バトル後まち
                transform.localScale = new Vector3(1, 1, 1);
                setKamae(EnemyStatus.NOW_KAMAE.WALK);
                setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
                setMovePointX(820, 1);
                setAfImage(false);
                break;
            case ResultUI.RESULT_SCENE.BATTLE_END:              //リザルト移動作前
                setKamae(EnemyStatus.NOW_KAMAE.WALK);
                setKamaeAnime(EnemyStatus.NOW_KAMAE.WALK);
                break;
        }
    }
    /// <summary>
    /// リザルト用 攻撃
    /// </summary>
    void resultKilling() {
        EnemyMove EnemyObj = BattleManager.main.getEnemyNear();
        if (EnemyObj == null) return;

        // Within 130 units the player turns toward the enemy by flipping the x scale, then
        // strikes.
        if (Vector3.Distance(transform.localPosition, EnemyObj.transform.localPosition) <= 130) {
            if (transform.localPosition.x > EnemyObj.transform.localPosition.x) {
                transform.localScale = new Vector3(-1, 1, 1);
            } else {
                transform.localScale = new Vector3(1, 1, 1);
            }
            if (!animeAt) {
                setAttack(false);
                // A walking enemy first gets a random stance, so the strike pose matches a real
                // stance.
                if (EnemyObj.getkamae() == EnemyStatus.NOW_KAMAE.WALK) EnemyObj.setRandomKamae();
                setKamae(EnemyObj.getkamae());
                setKamaeAnime(getkamae());
                animeAt = true;
                // The 0.2-second release sets how often result-screen strikes can repeat.
                Invoke("ReleceAnimeAt", 0.2f);
                attackEnemy();
            }
        }
    }
    /// <summary>
    /// 必殺攻撃準備
    /// </summary>
    /// <param name="sp">LRどちらか</param>
    /// <param name="time">飛ぶ時間</param>
    /// <param name="speed">飛ぶスピード</param>
    public void setSpecialShot(int sp, float time, float speed) {
        specialObj[sp].SetActive(true);
        // The hitbox starts at the player's position and travels at speed units per second for
        // time seconds.
        specialObj[sp].transform.localPosition = transform.localPosition;
        shotTimer[sp] = time;
        shotSpeed[sp] = speed;
    }

    void specialMoveShot(int sp) {
        if (specialObj[sp].activeSelf) {
            Vector3 pos = specialObj[sp].transform.localPosition;
            pos.x += Time.deltaTime * shotSpeed[sp];
            specialObj[sp].transform.localPosition = pos;
            // On every frame the hitbox is active, it runs the special-attack kill check.
            attackEnemyAct(true);

            shotTimer[sp] -= Time.deltaTime;
            if (shotTimer[sp] <= 0) {
                specialObj[sp].SetActive(false);
            }
        }

    }


    public float shotX(int sp) {
        return specialObj[sp].transform.localPosition.x;
    }

}
