using UnityEngine;

/// <summary>Loads the persistent managers in this process, as the host does, over a data folder.</summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class Engine
{
	public static GameDataManager Managers(string data)
	{
		Application.persistentDataPath = data;
		Player.RegisterScene("managers", () =>
		{
			var root = new GameObject("ManagerObject");
			new GameObject("GameManager").AddComponent<GameManager>().transform.SetParent(root.transform);
			new GameObject("GameDataManager").AddComponent<GameDataManager>().transform.SetParent(root.transform);
			new GameObject("BelraLor_Audio").AddComponent<BelraLor_Audio>().transform.SetParent(root.transform);
		});
		Player.LoadScene("managers");
		GameDataManager.Instance.InitDatas();
		return GameDataManager.Instance;
	}

	/// <summary>A save holding this best score and these dishes, written by the game's own Save.</summary>
	public static string SaveWith(int best, params int[] dishes)
	{
		string data = HostRun.NewDataFolder();
		GameDataManager gdm = Managers(data);
		GameDataManager.gdMaxScore = best;
		foreach (int d in dishes) gdm.onEggGetFlag(d);
		gdm.Save();
		return data;
	}
}
