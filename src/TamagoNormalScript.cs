/*
 * Inspector-filled list of TamagoSpriteSet entries; holds data, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class TamagoNormalScript : MonoBehaviour {
	public List<TamagoSpriteSet> tamagoSpriteManager = new List<TamagoSpriteSet>();
}
