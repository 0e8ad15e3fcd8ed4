/*
 * Clamps a button value to 0–5, sets it as the Animator's "On" integer, and can show the banner.
 */
using UnityEngine;

public class CanvasOnOffScript : MonoBehaviour {
	public void OnButton(int val)
	{
		Animator animator = GetComponent<Animator>();
		if(animator!=null)
		{
			if(val < 0)	{	val = 0;	}
			if(val > 5)	{	val = 5;	}
			animator.SetInteger("On",val);
		}
	}

	public void showAdmobBannerView(){
		AdMobManager.Instance.showBannerView();
	}

}
