/*
 * Plays tk2d sprite animations for a character by building a clip name from its side and stance.
 * Each setter starts with "Enemy_" for enemies or the CharaStatus kind plus "_" for others, adds
 * the stance name and an optional suffix, and plays that clip. For example, an enemy in ZAN gets
 * "Enemy_ZAN_Wait" from setNowAnimeWait.
 */
using UnityEngine;

/**
 * キャラのアニメベース.
 * スプライトアニメに指定でアニメを設定
 */
public class AnimeBase : MonoBehaviour {

	// main
	public tk2dSpriteAnimator charaAnime;
	// my Data
	private CharaMain charaData;

	// Use this for initialization
	void Awake () {
		// A CharaMain must be on this GameObject, because every setNowAnime variant reads it.
		charaData = GetComponent<CharaMain> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void stop()
	{
		charaAnime.Stop ();
	}

	public void setColor(Color col)
	{
		charaAnime.Sprite.color = col;
	}

	/**
	 * 指定アニメの再生
	 */
	public void setNowAnime(EnemyStatus.NOW_KAMAE kamae)
	{
		// This variant does not check IsPlaying, so each call restarts the clip;
		// CharaMain.setKamaeAnime does that check first. For NONE a name is built but nothing
		// plays.
		string anime = string.Empty;

		if (charaData.getEnemy ()) {
			anime += "Enemy_";

		} else {
			// キャラ毎に変更する
			anime += charaData.getCharaStatus ().kind.ToString() + "_";
		}

		anime += kamae.ToString();

		if (kamae == EnemyStatus.NOW_KAMAE.NONE) {
			return;
		}

		charaAnime.Play(anime);
	}

	/**
	 * 指定アニメの再生
	 */
	public void setNowAnimeWait(EnemyStatus.NOW_KAMAE kamae)
	{
		string anime = string.Empty;
		
		if (charaData.getEnemy ()) {
			anime += "Enemy_";
			
		} else {
			// キャラ毎に変更する
			anime += charaData.getCharaStatus ().kind.ToString() + "_";
		}
		
		anime += kamae.ToString() + "_Wait";

		// 同じ種類なら対象外
		if (charaAnime.IsPlaying(anime)) {
			return;
		}

		if (kamae == EnemyStatus.NOW_KAMAE.NONE) {
			return;
		}
		
		charaAnime.Play(anime);
	}	
	
	/**
	 * 指定アニメの再生
	 */
	public void setNowAnimeWalk(EnemyStatus.NOW_KAMAE kamae)
	{
		string anime = string.Empty;
		
		if (charaData.getEnemy ()) {
			anime += "Enemy_";
			
		} else {
			// キャラ毎に変更する
			anime += charaData.getCharaStatus ().kind.ToString() + "_";
		}
		
		anime += kamae.ToString() + "_Walk";
		
		// 同じ種類なら対象外
		if (charaAnime.IsPlaying(anime)) {
			return;
		}
		
		if (kamae == EnemyStatus.NOW_KAMAE.NONE) {
			return;
		}

		// WALK is skipped as well as NONE, so a "WALK_Walk" clip is never requested.
		if (kamae == EnemyStatus.NOW_KAMAE.WALK) {
			return;
		}
		
		charaAnime.Play(anime);	
	}		
	
	/**
	 * 指定アニメの再生
	 */
	public void setNowAnimeDead(EnemyStatus.NOW_KAMAE kamae)
	{
		string anime = string.Empty;
		
		if (charaData.getEnemy ()) {
			anime += "Enemy_";
			
		} else {
			// キャラ毎に変更する
			anime += charaData.getCharaStatus ().kind.ToString() + "_";
		}
		
		anime += kamae.ToString() + "_Dead";
		
		// 同じ種類なら対象外
		if (charaAnime.IsPlaying(anime)) {
			return;
		}
		
		if (kamae == EnemyStatus.NOW_KAMAE.NONE) {
			return;
		}
		
		if (kamae == EnemyStatus.NOW_KAMAE.WALK) {
			return;
		}
		
		charaAnime.Play(anime);	
	}	

	/**
	 * スプライト名を返します
	 */
	public string getSpriteName()
	{
		return charaAnime.Sprite.name;
	}

}
