/*
 * Keeps one ManagerObjectScript alive across scene loads: Instance finds one in the scene on first
 * use and logs an error if there is none, and Awake makes that one persistent while extras destroy
 * their whole object, child managers included.
 */
using UnityEngine;

public class ManagerObjectScript : MonoBehaviour {

    static ManagerObjectScript instance;
    public static ManagerObjectScript Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (ManagerObjectScript)FindObjectOfType(typeof(ManagerObjectScript));

                if (instance == null)
                {
                    Debug.LogError(typeof(ManagerObjectScript) + "is nothing");
                }
            }

            return instance;
        }
    }

    public void Awake()
    {
        if (this != ManagerObjectScript.Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
