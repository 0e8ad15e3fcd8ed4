/*
 * Holds only the guard flag; this script itself never changes it.
 */
using UnityEngine;

public class TamagoScript : MonoBehaviour {
	// タマゴ突っつきアニメーションで防御中に立つ
	public bool TamagoGuardFlag = false;
}
