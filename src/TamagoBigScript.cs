/*
 * Inspector-filled list of TamagoSpriteSet entries, one for each egg character.
 */
using System.Collections.Generic;
using UnityEngine;

public class TamagoBigScript : MonoBehaviour {
	public List<TamagoSpriteSet> tamagoSpriteManager = new List<TamagoSpriteSet>();
}
