/*
 * Stand-ins for the animation clips the scenes would play (no clips are part of the scripts): each
 * listens to its Animator's parameters and does what the clip's curves and events would.
 */
using UnityEngine;

/// <summary>The arm's attack: a wind-up, then the hit with its sound event, then the arm returns.</summary>
class ArmAttackClip : MonoBehaviour
{
	public static int swings;
	Animator animator;
	OkanUdeScript arm;
	float timer;
	int phase;
	bool charged;

	void Awake()
	{
		animator = GetComponent<Animator>();
		arm = GetComponent<OkanUdeScript>();
		animator.parameterSet += p =>
		{
			if (!p.StartsWith("OkanAttack") || phase != 0) return;
			charged = p.Contains("Tame");
			timer = (charged ? 1.0f : 0.35f) / animator.speed;
			phase = 1;
			swings++;
			Debug.Log("[clip] the arm swings" + (charged ? " (charged)" : ""));
		};
	}

	void Update()
	{
		if (phase == 0 || (timer -= Time.deltaTime) > 0) return;
		if (phase == 1)
		{
			arm.OkanAttackFlag = true;
			if (charged) arm.PlayEffectShock01TameSE();
			else arm.PlayEffectShock01SE();
			timer = 0.1f;
			phase = 2;
		}
		else
		{
			arm.OkanAttackFlag = false;
			phase = 0;
		}
	}
}

/// <summary>The egg's tap pose, guarding while it lasts.</summary>
class TamagoTapClip : MonoBehaviour
{
	float timer;

	void Awake()
	{
		Animator animator = GetComponent<Animator>();
		animator.parameterSet += p => { if (p == "TapNowTamagoTrigger") timer = 0.5f / animator.speed; };
	}

	void Update()
	{
		timer -= Time.deltaTime;
		GetComponent<TamagoScript>().TamagoGuardFlag = timer > 0;
	}
}

/// <summary>A canvas that fades away once "On" goes to 1, or a dialog shown while "On" is above 0.</summary>
class CanvasClip : MonoBehaviour
{
	public bool fadeAway;
	float timer = -1;

	void Awake()
	{
		Animator animator = GetComponent<Animator>();
		animator.parameterSet += p =>
		{
			if (p != "On") return;
			int on = animator.GetInteger("On");
			if (!fadeAway) GetComponent<Canvas>().enabled = on > 0;
			else if (on == 1) timer = 0.5f;
		};
	}

	void Update()
	{
		if (timer < 0 || (timer -= Time.deltaTime) > 0) return;
		GetComponent<Canvas>().enabled = false;
		timer = -1;
	}
}

/// <summary>The mother's change animations and their sound events.</summary>
class MotherClip : MonoBehaviour
{
	void Awake()
	{
		OkanHontaiScript mother = GetComponent<OkanHontaiScript>();
		GetComponent<Animator>().parameterSet += p =>
		{
			if (p == "OkanSuperChangeTrigger") mother.PlaySEHyperChange();
			else if (p == "OkanSuperChangeReverseTrigger") mother.PlaySEHyperReverse();
			else if (p == "OkanSuperChangeSecondTrigger") mother.PlaySESuperChangeSecondStart();
			else return;
			Debug.Log("[clip] mother: " + p);
		};
	}
}

/// <summary>Prints a Text whenever it changes, as a player would see it.</summary>
class TextWatch : MonoBehaviour
{
	public string label;
	string last;

	void Update()
	{
		string now = GetComponent<UnityEngine.UI.Text>().text;
		if (now != last && last != null) Debug.Log("[" + label + "] " + now);
		last = now;
	}
}
