/*
 * Drops the egg from the height it has when SetPos is called down to local y 0, with speed growing
 * by gravity every second. Halfway down it plays the impact effect at its current position. On
 * landing it plays Fall and, one second later, runs every callback added through AddCallback. The
 * continue sequence places the egg and calls SetPos, having registered its fade-out step
 * beforehand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FallTamagoScript : MonoBehaviour
{
    public delegate void callback();
    private callback callbackFadeOut;

    public GameObject effectParent;
    public Animator effect;
    private Animator anim;
    private Vector2 pos;
    private float startY;
    [SerializeField] private float gravity;
    [SerializeField] private float speed;
    private bool flag;
    private bool playEffect;

    private void Start()
    {
        pos = gameObject.transform.localPosition;
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        if (!gameObject.activeSelf) return;

        if (pos.y > 0 && flag)
        {
            // Movement is speed * 60 units per second, so speed 2 covers about 120 units per
            // second before gravity adds to it.
            pos.y -= speed * 60 * Time.deltaTime;
            speed += gravity * Time.deltaTime;

            if(!playEffect && pos.y < startY / 2)
            {
                effect.GetComponent<Animator>().SetTrigger("AnimationTrigger");
                effectParent.transform.localPosition = pos;
                playEffect = true;
            }

            if (pos.y < 0)
            {
                pos.y = 0;
                anim.SetTrigger("Fall");
                StartCoroutine(callbackCoroutine());
                flag = false;
            }

            gameObject.transform.localPosition = pos;
        }
    }
    public void SetPos()
    {
        pos = gameObject.transform.localPosition;
        startY = pos.y;
        flag = true;
    }

    public void AddCallback(callback call)
    {
        callbackFadeOut += call;
    }

    private IEnumerator callbackCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        callbackFadeOut();
    }
}
