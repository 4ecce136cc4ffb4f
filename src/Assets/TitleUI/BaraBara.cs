/*
 * Moves four textures diagonally apart each frame, so a copy spawned at a title button breaks into
 * four pieces that fly outward, all showing the texture chosen by setTexture.
 */
using UnityEngine;

public class BaraBara : MonoBehaviour {

    [SerializeField]
    private UITexture LB;
    [SerializeField]
    private UITexture LU;
    [SerializeField]
    private UITexture RB;
    [SerializeField]
    private UITexture RU;


    [SerializeField]
    private Texture stTex;
    [SerializeField]
    private Texture RankTex;
    [SerializeField]
    private Texture DeadTex;
    [SerializeField]
    private Texture OsusumeTex;

	private void Start () {
	
	}
	
	private void Update () {
        // Units per second in local space; at 60 fps each piece moves about 10.8 units on both
        // axes per frame.
        float speed = 650;

        Vector3 pos = LU.transform.localPosition;
        pos.x -= Time.deltaTime * speed;
        pos.y += Time.deltaTime * speed;
        LU.transform.localPosition = pos;
        pos = LB.transform.localPosition;
        pos.x -= Time.deltaTime * speed;
        pos.y -= Time.deltaTime * speed;
        LB.transform.localPosition = pos;
        pos = RU.transform.localPosition;
        pos.x += Time.deltaTime * speed;
        pos.y += Time.deltaTime * speed;
        RU.transform.localPosition = pos;
        pos = RB.transform.localPosition;
        pos.x += Time.deltaTime * speed;
        pos.y -= Time.deltaTime * speed;
        RB.transform.localPosition = pos;
        
        

	}
    public void setTexture(int num)
    {

        Texture tex = null;
        // Indices match the baraNum TitleUI passes: 0 start, 1 ranking, 2 dead voice, 3 OSUSUME.
        // Any other value leaves tex null, and that null is set on all four textures.
        switch (num)
        {
            case 0:
                tex = stTex;
                break;
            case 1:
                tex = RankTex;
                break;
            case 2:
                tex = DeadTex;
                break;
            case 3:
                tex = OsusumeTex;
                break;
        }
        LB.mainTexture = tex;
        LU.mainTexture = tex;
        RB.mainTexture = tex;
        RU.mainTexture = tex;
    }
}
