/*
 * Each update, replays the current shell state at a normalized time derived from the KaraHibiState
 * integer.
 */
using UnityEngine;

public class KaraHibiStateScript : StateMachineBehaviour {
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		int KaraHibiState = animator.GetInteger("KaraHibiState");
		AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
		AnimationClip clip = info[0].clip;
		// Example: state 2, a 1 s clip at 60 fps gives 2/1/60 ≈ 0.033.
		float frame = KaraHibiState / clip.length / clip.frameRate;
		int hashname = stateInfo.shortNameHash;
		animator.Play(hashname, 0, frame);
	}
}
