/*
 * Public hooks that each play one fixed sound effect for the change, reverse and second-change
 * moments.
 */
using UnityEngine;

public class OkanHontaiScript : MonoBehaviour {
	public void PlaySEHyperChange() {
		BelraLor_Audio.Instance.PlaySE("se04");
	}

	public void PlaySEHyperReverse() {
		BelraLor_Audio.Instance.PlaySE("se05");
	}

	public void PlaySESuperChangeSecondStart() {
		BelraLor_Audio.Instance.PlaySE("se15");
	}
}
