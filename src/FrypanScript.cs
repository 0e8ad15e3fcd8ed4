/*
 * Fires FrypanDownTrigger once each time downFlag is set to 1.
 */
using UnityEngine;

public class FrypanScript : MonoBehaviour {
	public int downFlag = 0;

	void Update() {
		// 攻撃が当たったらフライパンを下ろす
		if(downFlag == 1) {
			GetComponent<Animator>().SetTrigger("FrypanDownTrigger");
			downFlag = 0;
		}
	}
}
