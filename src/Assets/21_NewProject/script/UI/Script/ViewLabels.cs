/*
 * Holds the labels and sprites that one list row shows.
 */
using UnityEngine;

//リストの一行分の表示
public class ViewLabels : MonoBehaviour
{
    public UILabel[] labels;
    public UISprite[] sprites;
}
