/*
 * Carries the attack flag and mode shared with the game controller; its hooks play impact sounds
 * and set the pan's downFlag.
 */
using UnityEngine;

public class OkanUdeScript : MonoBehaviour {
	public bool OkanAttackFlag = false;

	public GameObject goFryPan;
	public int OkanAttackMode;

	void Start() {
		OkanAttackMode = 0;
	}

	public void PlayEffectShock01SE() {
		// Mode 0 plays se06; any super form plays se07.
		if(OkanAttackMode == 0)	BelraLor_Audio.Instance.PlaySE("se06");
		else 					BelraLor_Audio.Instance.PlaySE("se07");

		// フライパンアニメーション
		goFryPan.GetComponent<FrypanScript>().downFlag = 1;
	}

	public void PlayEffectShock01TameSE() {
		BelraLor_Audio.Instance.PlaySE("se16");
		goFryPan.GetComponent<FrypanScript>().downFlag = 1;
	}
}
