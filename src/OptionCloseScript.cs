/*
 * Marks the option close button as clicked when a mouse press and release both land on its
 * collider; the flag is never cleared here.
 */
using UnityEngine;

//--------------------------------------------------
//! OptionCloseにアタッチしているスクリプト
//--------------------------------------------------

public class OptionCloseScript : MonoBehaviour
{
    public bool optionCloseClickFlag;

    private void OnMouseUpAsButton()
    {
        optionCloseClickFlag = true;
    }
}
