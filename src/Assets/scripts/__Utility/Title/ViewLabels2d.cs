using UnityEngine;

//ヘルプの2D表示（HelpObj1〜4）
public class ViewLabels2d : MonoBehaviour {
}
