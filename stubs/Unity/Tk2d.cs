// Stand-in for 2D Toolkit (tk2d): sprites by name or id in one shared collection, the sprite animator
// (a clip shows as the sprite of that name), clipped sprites, text meshes and the tk2d camera.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour, IShown
{
    static readonly List<string> collection = new List<string>();
    [SerializeField] Color _color = Color.white;
    [SerializeField] string spriteName = "";

    public Color color { get => _color; set => _color = value; }
    public int spriteId
    {
        // Unlike tk2d, where ids index a fixed collection built ahead of time, this getter adds
        // any unknown name to one static list shared by every sprite, so every name gets an id.
        get { int id = collection.IndexOf(spriteName); if (id < 0) { collection.Add(spriteName); id = collection.Count - 1; } return id; }
        set => spriteName = value >= 0 && value < collection.Count ? collection[value] : "";
    }
    public string CurrentSpriteName => spriteName;
    public void SetSprite(string name) => spriteName = name;
    public void SetSprite(int id) => spriteId = id;

    public string Shown => "[" + spriteName + "]";
    public Color Tint => _color;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour, IShown
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;
    public string text { get => _text; set => _text = value; }
    public Color color { get => _color; set => _color = value; }
    public string Shown => "\"" + _text + "\"";
    public Color Tint => _color;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] string clipName;
    public bool Playing { get; private set; }
    public tk2dBaseSprite Sprite => GetComponent<tk2dBaseSprite>();
    public void Play(string name)
    {
        clipName = name;
        Playing = true;
        if (Sprite != null) Sprite.SetSprite(name);
    }
    public void Stop() => Playing = false;
    public bool IsPlaying(string name) => Playing && clipName == name;
}

public class tk2dCamera : MonoBehaviour { }
