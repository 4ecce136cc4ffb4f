/*
 * Holds a character's kind, used by AnimeBase as the clip name prefix.
 */
using UnityEngine;

/**
 * キャラステータス
 */
public class CharaStatus : MonoBehaviour {

	public enum CharaKind
	{
		Player,	//プレイヤー
	}
	public CharaKind kind;

}
