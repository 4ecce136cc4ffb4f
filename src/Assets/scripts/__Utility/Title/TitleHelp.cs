/*
 * Runs a four-page help panel. Start wires the back, start and page buttons, and each page button
 * stores its index in nowSelIndex and calls updateHelp. updateHelp shows that page's text, number
 * sprite, 2D object and UI object, hides the other pages and greys the selected button. TitleUI
 * calls init when it opens the panel, which resets to the first page and reactivates HelpManager;
 * close hides both HelpManager and this object. The start button hands control to
 * TitleUI.TitleGoStart.
 */
using UnityEngine;

public class TitleHelp : MonoBehaviour {
    /// <summary>
    /// Page count: HelpNumButtons, UIHelpObjs and the scene objects HelpObj1 to HelpObj4 must each
    /// have at least this many entries.
    /// </summary>
    private const int HELP_NUM = 4;

    [SerializeField]
    private UIButton BackButton;
    [SerializeField]
    private UIButton StartButton;

    [SerializeField]
    private UIButton[] HelpNumButtons;
    [SerializeField]
    private UILabel helpLabel;
    [SerializeField]
    private UISprite NumberSprite;

    private int nowSelIndex;

    private GameObject HelpManager;
    private ViewLabels2d[] HelpObjs;
    [SerializeField]
    private ViewLabels[]UIHelpObjs;

    /// <summary>
    /// firstFlag stops Start's wiring from running twice; firstUpdate makes the first Update
    /// refresh the page once.
    /// </summary>
    private bool firstFlag;
    private bool firstUpdate;


	private void Start () {
        if(!firstFlag)
        {
            firstFlag = true;
            BackButton.onClick.Clear();
            BackButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            BackButton.enabled = true;
            BackButton.onClick.Add(new EventDelegate(delegate () {
                // Invoke runs close 0.5 s after the press, so the panel stays visible briefly; the
                // start button's handler closes at once instead.
                Invoke("close", 0.5f);
                samuraiLib.ButtonEffect(BackButton.transform);
            }));

            StartButton.onClick.Clear();
            StartButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            StartButton.enabled = true;
            StartButton.onClick.Add(new EventDelegate(delegate () {
                // Sends TitleUI straight to its fade-out with GAME_START, skipping the slash
                // animation that the title's own buttons trigger.
                TitleUI.main.TitleGoStart();
                samuraiLib.ButtonEffect(StartButton.transform);
                close();
            }));

            int index = 0;
            HelpNumButtons[index].onClick.Clear();
            HelpNumButtons[index].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            HelpNumButtons[index].enabled = true;
            // Each delegate sets a fixed page index and never reads the shared index variable, so
            // incrementing index afterwards does not affect it.
            HelpNumButtons[index].onClick.Add(new EventDelegate(delegate () {
                nowSelIndex = 0;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                updateHelp();
            }));
            index++;

            HelpNumButtons[index].onClick.Clear();
            HelpNumButtons[index].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            HelpNumButtons[index].enabled = true;
            HelpNumButtons[index].onClick.Add(new EventDelegate(delegate () {
                nowSelIndex = 1;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                updateHelp();
            }));
            index++;


            HelpNumButtons[index].onClick.Clear();
            HelpNumButtons[index].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            HelpNumButtons[index].enabled = true;
            HelpNumButtons[index].onClick.Add(new EventDelegate(delegate () {
                nowSelIndex = 2;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                updateHelp();
            }));
            index++;

            
            HelpNumButtons[index].onClick.Clear();
            HelpNumButtons[index].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            HelpNumButtons[index].enabled = true;
            HelpNumButtons[index].onClick.Add(new EventDelegate(delegate () {
                nowSelIndex = 3;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                updateHelp();
            }));
            index++;



            // The number sprite is 1-based: page index 0 uses "tutorial_title1".
            NumSpriteChange(1);
            if(HelpManager == null){
                // init repeats this lookup because TitleUI calls init right after activating this
                // object, which is before Start has run.
                HelpManager = GameObject.Find("HelpManager");
            }
        }
        
	}

    private void close()
    {
        // Needs HelpManager to have been found by Start or init; it stays inactive until init
        // activates it again.
        HelpManager.SetActive(false);
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if(!firstUpdate)
        {
            // Refreshes once on the first frame, even if init was never called.
            firstUpdate = true;
            updateHelp();
        }
    }

    private void updateHelp()
    {
        // An index outside 0–3 leaves the label text unchanged.
        switch(nowSelIndex)
        {
            case 0:
                helpLabel.text = "Push the button which is the same as the balloon ontop of the head of the enemy!Then, the samurai would slash the enemy!That feels good!";
                break;
            case 1:
                helpLabel.text = "When the wrong button is pushed, the enemy’sspeeds up! If he comes close,we get slashed!Munen! I regret that!";
                break;
            case 2:
                helpLabel.text = "By saving up the gages, the ultimate secret fetewill come into effect!Pushing the correctbuttons earns you more gages";
                break;
            case 3:
                helpLabel.text = "Sometimes the death cries appear when theenemy is slashed!When a lot of them are collectedand completed, something good may happen!";
                break;
        }
        NumSpriteChange(nowSelIndex + 1);
        
        // Must come before the loop, because the loop indexes HelpObjs.
        searchHelpObj();
        for (int i = 0; i < HELP_NUM; i++)
        {
            if (i == nowSelIndex)
            {
                // The selected page's objects are shown and its button is tinted to half
                // brightness; every other button is reset to white.
                HelpObjs[i].gameObject.SetActive(true);
                UIHelpObjs[i].gameObject.SetActive(true);
                HelpNumButtons[i].GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f,1);

            }
            else
            {
                HelpObjs[i].gameObject.SetActive(false);
                UIHelpObjs[i].gameObject.SetActive(false);
                HelpNumButtons[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    public void init()
    {
        nowSelIndex = 0;

        if (HelpManager == null)
        {
            HelpManager = GameObject.Find("HelpManager");
        }
        HelpManager.SetActive(true);
        HelpManager.transform.localScale = new Vector3(1, 1, 1);
        updateHelp();

    }

    private void NumSpriteChange(int Num)
    {
        NumberSprite.spriteName = "tutorial_title" + Num;
    }

    private void searchHelpObj()
    {
        // The name lookup runs only on the first call. GameObject.Find returns only active
        // objects, so HelpObj1 to HelpObj4 must be active at that moment; each is hidden right
        // after it is cached.
        if(HelpObjs == null)
        {
            HelpObjs = new ViewLabels2d[HELP_NUM];
            for(int i = 0; i < HELP_NUM; i++)
            {
                HelpObjs[i] = GameObject.Find("HelpObj" + (1 + i)).GetComponent<ViewLabels2d>();
                HelpObjs[i].gameObject.SetActive(false);
            }
        }
    }

}
