/*
 * Singleton that creates the shared BelraLor_GSystem in Awake and keeps the UI objects that
 * scene-change buttons register, which the scene changer disables and clears when a fade starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
    public BelraLor_GSystem gSys;
    private List<GameObject> gameUiObjectList = new List<GameObject>();
    public void Awake()
    {
        if (this != GameManager.Instance)
        {
            Destroy(this);
            return;
        }
        gSys = new BelraLor_GSystem();

    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        gSys.touchProc();
    }

    public void AddUiObjectList(GameObject _gameobj)
    {
        gameUiObjectList.Add(_gameobj);
    }
    public List<GameObject> GetGameUiObjectList()
    {
        return gameUiObjectList;
    }
    public void ClearUiObjectList()
    {
        gameUiObjectList.Clear();
    }

}
