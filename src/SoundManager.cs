/*
 * Singleton with no behaviour beyond destroying duplicate components in Awake.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    public void Awake()
    {
        if (this != SoundManager.Instance)
        {
            Destroy(this);
            return;
        }
    }
}
