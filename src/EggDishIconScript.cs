/*
 * On click, asks the GameCollectionController object to show details for dishNo, but only when
 * getFlag is set.
 */
using UnityEngine;

public class EggDishIconScript : MonoBehaviour
{

    public int dishNo = 0;
    public bool getFlag = false;

    public void OnButton()
    {
        if(getFlag)
        {
            GameObject.Find("GameCollectionController").GetComponent<GameCollectionControllerScript>().ActiveEggDishInfo(dishNo);
        }
    }
}
