/*
 * Keeps two rows of three repeating tiles, Back and Sora, covering the camera as its x position
 * increases, and changes their colors and overlays in stages as the enemy kill count grows. Awake
 * clones each row from its template sprite and caches the clones, their sprites and the Sora
 * clones' Evening and Night child sprites in parallel arrays of length three. Each Update first
 * recycles tiles that have fallen behind the camera and then advances the stage and its color
 * fade. Both passes read BattleManager.main, so it must be set before this object's first Update.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour
{

    /// <summary>
    /// Holds the instance whose Awake ran last; other scripts reach the manager through it.
    /// </summary>
    public static BackGroundManager main;

    /// <summary>
    /// Template for the Back row; only its three clones are moved or tinted.
    /// </summary>
    [SerializeField]
    tk2dSprite Backsprite;

    [SerializeField]
    tk2dSprite BackspriteSora;



    /// <summary>
    /// Back clones and their sprites share the same index in both arrays.
    /// </summary>
    GameObject[] objs = new GameObject[3];
    tk2dSprite[] objsSprite = new tk2dSprite[3];


    GameObject[] objsSora = new GameObject[3];
    tk2dSprite[] objsSoraSprite = new tk2dSprite[3];
    
    /// <summary>
    /// Evening and Night child sprites of each Sora clone, indexed like objsSora.
    /// </summary>
    tk2dSprite[] objsEveningSprite = new tk2dSprite[3];
    tk2dSprite[] objsNightSprite = new tk2dSprite[3];
    float nowBackPoint = -640f;
    float nowBackPointSora = -640f;
    int spaceSize = 2;
    int spaceSizeSora = 2;
    /// <summary>
    /// Starts at stage 0; ChangeSora raises it to 1 and then 2 and never lowers it.
    /// </summary>
    int nowSora = 0;


    void Awake()
    {
        main = this;

        for (int i = 0; i < objs.Length; i++)
        {
            GameObject clone = (GameObject)Object.Instantiate(Backsprite.gameObject);
            clone.transform.parent = this.transform;

            // Tiles start side by side at x = 0, size and 2·size; the small per-index z step keeps
            // each clone at its own depth.
            clone.transform.localPosition = new Vector3(i * GameConst.BACK_GROUND_SIZE, 648, 5 + (i* 0.01f));
            clone.name = "Back" + i;

            objs[i] = clone;
            objsSprite[i] = clone.GetComponent<tk2dSprite>();
        }


        for (int i=0;i<objsSora.Length;i++)
        {
            GameObject clone = (GameObject)Object.Instantiate(BackspriteSora.gameObject);

            objsSoraSprite[i] = clone.GetComponent<tk2dSprite>();
            // The Sora template must have children named Evening and Night with tk2dSprite
            // components; both start hidden and ChangeSora shows them later.
            objsEveningSprite[i] = clone.transform.FindChild("Evening").GetComponent<tk2dSprite>();
            objsEveningSprite[i].gameObject.SetActive(false);

            objsNightSprite[i] = clone.transform.FindChild("Night").GetComponent<tk2dSprite>();
            objsNightSprite[i].gameObject.SetActive(false);

            clone.transform.parent = this.transform;
            // The Sora row sits higher, at y 834, and at depth 8 rather than the Back row's 5.
            clone.transform.localPosition = new Vector3(i * GameConst.BACK_GROUND_SORA_SIZE, 834, 8 + (i * 0.01f));
            clone.name = "BackSora" + i;
            objsSora[i] = clone;
        }

















    }

    void Update()
    {
        // Recycling touches only positions and ChangeSora only colors and active flags, so the two
        // passes do not interfere.
        moveBack();
        ChangeSora();
    }

    /// <summary>
    /// 背景の動き
    /// </summary>
    void moveBack()
    {


        // Pass 0 handles the Back row and pass 1 the Sora row with the same rule: find the first
        // tile at least one tile width behind the camera x and move it one width past the
        // rightmost tile, so at most one tile per row moves each frame. Example with a width of
        // 1000: tiles at 0, 1000 and 2000 with camera x 1000 give 0 <= 1000 - 1000, so the tile at
        // 0 jumps to 2000 + 1000 = 3000.
        float playerPoint = BattleManager.main.getCameraXPoint();
        
        //1がソラ
        for (int i = 0; i < 2; i++)
        {
            int count = 0;
            if(i == 0 )count = objs.Length;
            else count= objsSora.Length;
            //現在一番後ろに行った物を見切って実体に取る
            int backIndex = -1;
            float size = 0.0f;

            if (i == 0) size = GameConst.BACK_GROUND_SIZE;
            else size = GameConst.BACK_GROUND_SORA_SIZE;

            for (int j = 0; j < count; j++)
            {
                float back;
                if (i == 0)
                {
                    back = objs[j].transform.localPosition.x;
                }
                else
                {
                    back = objsSora[j].transform.localPosition.x;
                }

                // The test is inclusive, so a tile exactly one width behind is already recycled.
                if (back <= playerPoint - size)
                {
                    backIndex = j;
                    break;
                }
            }


            //後ろにいったら即座に最前列に配置する
            if (backIndex != -1)
            {
                float maxPoint = 0.0f;
                int maxIndex = -1;

                //最前線の列
                for (int j = 0; j < count; j++)
                {
                    float max;
                    if (i == 0)
                    {
                        max = objs[j].transform.localPosition.x;
                    }
                    else
                    {
                        max = objsSora[j].transform.localPosition.x;
                    }

                    // With >=, the later index wins when two tiles share the same x.
                    if (max >= maxPoint)
                    {
                        maxPoint = max;
                        maxIndex = j;
                    }
                }


                Vector3 pos;

                if (i == 0)
                {
                    pos = objs[backIndex].transform.localPosition;
                    pos.x = objs[maxIndex].transform.localPosition.x + size;
                    objs[backIndex].transform.localPosition = pos;

                }
                else
                {
                    pos = objsSora[backIndex].transform.localPosition;
                    pos.x = objsSora[maxIndex].transform.localPosition.x + size;
                    objsSora[backIndex].transform.localPosition = pos;
                }




            }







        }
    }







    /// <summary>
    /// Runs a stage machine driven by getEnemyDead(): stage 0 waits for 100 kills, stage 1 waits
    /// for 250, and stage 2 is final. Each frame in stages 1 and 2 moves the Back tint toward a
    /// floor and fades one overlay. The rates are per second because they scale by Time.deltaTime.
    /// </summary>
    void ChangeSora()
    {
        if(nowSora == 0)
        {
            // Stage 0 changes nothing visible; the tint starts on the frame after the count
            // reaches 100.
            if(BattleManager.main.getEnemyDead() >=100)
            {
                nowSora = 1;
            }
        }
        else if(nowSora == 1)
        {

            // The promotion check comes before this frame's fade, so the frame that reaches 250
            // still runs the stage 1 fade once.
            if (BattleManager.main.getEnemyDead() >= 250)
            {
                nowSora = 2;
            }


            // The loop bound comes from the Sora sprites but the loop also indexes objsSprite;
            // both arrays have length 3.
            for(int i =0; i<objsSoraSprite.Length;i++)
            {
                Color col = objsSprite[i].color;
                // Red falls 0.01 per second and green and blue 0.02, clamped at 0.85, 0.75 and
                // 0.75. Starting from 1.0, green and blue reach their floor after 12.5 seconds and
                // red after 15.
                col.r -= Time.deltaTime / 100;
                col.g -= Time.deltaTime / 50;
                col.b -= Time.deltaTime / 50;
                if(col.r <= 0.85f)
                {
                    col.r = 0.85f;
                }
                if(col.g <= 0.75f)
                {
                    col.g = 0.75f;
                }
                if(col.b <= 0.75f)
                {
                    col.b = 0.75f;
                }
                objsSprite[i].color = col;


                if(objsSoraSprite[i].gameObject.activeSelf) 
                {
                    Color col2 = objsSoraSprite[i].color;
                    // The Sora sprite's alpha drops 0.1 per second, from 1 to 0 in 10 seconds; the
                    // sprite stays active, only transparent.
                    col2.a -= Time.deltaTime / 10;
                    if(col2.a <= 0.0f)
                    {
                        col2.a = 0.0f;
                    }
                    objsSoraSprite[i].color = col2;
                }
                // Evening is switched on every frame of stage 1, so it shows as the Sora sprite
                // fades.
                objsEveningSprite[i].gameObject.SetActive(true);


            }

        }
        else if (nowSora == 2)
        {

 
            for (int i = 0; i < objsEveningSprite.Length; i++)
            {
                Color col = objsSprite[i].color;
                // Red and green fall 0.02 per second and blue 0.01, clamped at 0.55, 0.55 and 0.7.
                // From the stage 1 floors, blue reaches its floor after 5 seconds, green after 10
                // and red after 15.
                col.r -= Time.deltaTime / 50;
                col.g -= Time.deltaTime / 50;
                col.b -= Time.deltaTime / 100;
                if(col.r <= 0.55f)
                {
                    col.r = 0.55f;
                }
                if(col.g <= 0.55f)
                {
                    col.g = 0.55f;
                }
                if(col.b <= 0.7f)
                {
                    col.b = 0.7f;
                }
                objsSprite[i].color = col;



                if (objsEveningSprite[i].gameObject.activeSelf)
                {
                    Color col2 = objsEveningSprite[i].color;
                    // Evening fades at 1/12 per second, about 12 seconds from full alpha; at 0 it
                    // is deactivated, and the activeSelf check then skips it.
                    col2.a -= Time.deltaTime / 12;
                    if (col2.a <= 0.0f)
                    {
                        col2.a = 0.0f;

                        objsEveningSprite[i].gameObject.SetActive(false);
                    }
                    objsEveningSprite[i].color = col2;

                   
                }

                // Night is switched on from the first stage 2 frame, and its color is left as it
                // is.
                objsNightSprite[i].gameObject.SetActive(true);

            }
        }
                

               
      
        
    }

    public void delete()
    {
        // Destroys the manager's object, and with it every clone, because Awake parents them all
        // to this transform.
        Destroy(this.gameObject);
    }
}
