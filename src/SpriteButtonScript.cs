/*
 * Makes a sprite with a 2D collider act as a button: press and release fire the Animator's Pressed
 * and Disabled triggers, and a release over the same collider invokes the inspector's onClick
 * event.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SpriteButtonScript : MonoBehaviour
{
    [ContextMenu("AdjustSpriteSize")]
    void AdjustSpriteSize()
    {
        SpriteRenderer sp = gameObject.GetComponent<SpriteRenderer>();
        // At 100 pixels per unit, a 256 by 128 sprite gives a 2.56 by 1.28 rect and collider.
        var width = sp.sprite.textureRect.width / 100;
        var height = sp.sprite.textureRect.height / 100;

        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(width, height);

        BoxCollider2D bc = gameObject.GetComponent<BoxCollider2D>();
        bc.size = new Vector2(width, height);

    }

    void OnMouseDown()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Pressed");
    }
    void OnMouseUp()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Disabled");
    }


    [FormerlySerializedAs("onClick")]
    [SerializeField]
    private Button.ButtonClickedEvent m_OnClick = new Button.ButtonClickedEvent();

    void OnMouseUpAsButton()
    {
        m_OnClick.Invoke();
    }
}
