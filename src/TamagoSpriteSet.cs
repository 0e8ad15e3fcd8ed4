/*
 * Serializable so the Inspector can edit these sets inside the Tamago scripts' lists.
 */
using System.Collections.Generic;
using UnityEngine;

// たまごキャラ１体分の画像
[System.Serializable]
public class TamagoSpriteSet {
	public Sprite[] tamagoNormalSprite = new Sprite[6];		// 通常顔６種
	public List<Sprite> tamagoFunSprite = new List<Sprite>();	// 2 : 膨れ顔
}
