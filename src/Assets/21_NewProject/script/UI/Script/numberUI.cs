/*
 * Shows a non-negative integer as digit sprites. numbers[0] holds the ones digit and higher slots
 * hold tens, hundreds and so on, with unused high slots hidden. Each new value also starts a pop
 * scale sized by magnitude, which Update shrinks back to 1 on NumScaleObj.
 */
using UnityEngine;

public class number : MonoBehaviour
{
    public UISprite[] numbers;

  //演出用
    [SerializeField]
    private GameObject  NumScaleObj;
    /// <summary>
    /// Starts at -1 so the first setNumber(0), from Awake, is not skipped as unchanged.
    /// </summary>
    int oldNum = -1;
    float NumScaleUp = 1;



    private void Awake()
    {
        setNumber(0);
    }


    //毎フレーム
    private void Update()
    {
        numScaleMove();
    }

    /// <summary>
    /// Returns false without redrawing when the value is unchanged. The pop scale rises with
    /// magnitude: 0 gets none, up to 10 gets 1.1, and above 300 gets 2.0.
    /// </summary>
    public bool setNumber(int num)
    {
        //同じだったら戻る
        if (num == oldNum)
        {
            return false;
        }

        // 拡大演出開始
        if (num == 0)
        {
            //拡大させない
        }
        else if (num <= 10)
        {
            NumScaleUp = 1.1f;
        }
        else if (num <= 50)
        {
            NumScaleUp = 1.2f;
        }
        else if (num <= 100)
        {
         NumScaleUp = 1.5f;
        }
        else if (num <= 300)
        {
            NumScaleUp = 1.7f;
        }
        else
        {
            NumScaleUp = 2.0f;
        }

        oldNum = num;

        // ２回目以降の更新
        bool eraseNumber = false;
        // For 305 with four slots: slot 0 shows num_5, slot 1 num_0, slot 2 num_3, and slot 3 is
        // hidden.
        for (int i = 0; i < numbers.Length; i++)
        {
            //切る判定あり
            if (eraseNumber)
            {
                numbers[i].gameObject.SetActive(false);
            }
            else
            {
                numbers[i].gameObject.SetActive(true);
                int num2 = num % 10;
                numbers[i].spriteName = "num_" + num2;

             if (num >= 10)
                {
                    num /= 10;
                }
                else
                {
                   eraseNumber = true;
                }
            }
        }
        return true;
    }

    //演出関数
    void numScaleMove()
    {
        if (NumScaleUp != 1)
        {
            // Shrinks by 3 per second, so a 2.0 pop returns to 1 in about a third of a second.
            NumScaleUp -= Time.deltaTime * 3;
            if (NumScaleUp <= 1)
            {
                NumScaleUp = 1;
            }

            //更新
            if (NumScaleObj != null)
            {
                NumScaleObj.transform.localScale = new Vector3(NumScaleUp, NumScaleUp, NumScaleUp);
            }

        }
    }
}
