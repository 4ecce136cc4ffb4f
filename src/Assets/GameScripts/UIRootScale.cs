using UnityEngine;

/// <summary>
/// Attach to UIRoot to correct for screen aspect ratios on Android and iOS.
/// Without this script, the UI is scaled to the screen height, making it stretched.
/// </summary>

[ExecuteInEditMode]
public class UIRootScale : MonoBehaviour
{
    // Script's reference to UIRoot component
    private UIRoot uiRoot_;

    // Can serialize the manual width of the root if you want to control it manually,
    // such as after checking all devices and adjusting the UI accordingly
    public int manualWidth = 1280;
    public int manualHeight = 720;

    void Awake()
    {
        uiRoot_ = GetComponent<UIRoot>();
    }

    void Update()
    {
        // ExecuteInEditMode makes this also run in the editor; without a UIRoot or with
        // non-positive sizes nothing changes.
        if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0)
        {
            return;
        }


        // Calculations to alter the UIRoot's manualHeight so it scales correctly for
        // aspect ratios
        int height = manualHeight;
        // Example with 1280 × 720: a 1920 × 1080 screen gives (1080·1280)/(1920·720) = 1.0 and no
        // change. A 2048 × 1536 screen gives 1.333, so the height becomes 960 and the full width
        // fits.
        float aspect = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);

        // Screens wider than the reference keep manualHeight, so their sides show extra space.
        if (aspect > 1.0f)
        {
            height = (int)(height * aspect);
        }

        // Consistent setup for UIRoot
        if (uiRoot_.scalingStyle != UIRoot.Scaling.FixedSize)
        {
            uiRoot_.scalingStyle = UIRoot.Scaling.FixedSize;
        }

        // Set UIRoot's manualHeight to the calculated value
        if (uiRoot_.manualHeight != height)
        {
            uiRoot_.manualHeight = height;
        }

        // Set minimum and maximum sizes, if necessary, to be safe
        if (uiRoot_.minimumHeight > 1)
        {
            uiRoot_.minimumHeight = 1;
        }

        if (uiRoot_.maximumHeight < int.MaxValue)
        {
            uiRoot_.maximumHeight = int.MaxValue;
        }
    }

    /// <summary>
    /// Calculates a ratio based on the screen height and the UIRoot's manual height
    /// </summary>
    public float ratio
    {
        get
        {
            if (!uiRoot_)
            {
                return 1.0f;
            }

            // Returns 1 when there is no UIRoot.
            return ((float)Screen.height / uiRoot_.manualHeight);
        }
    }
}
