/*
 * Checks save-data round trips, score bounds, the dish chosen from a score, bit flags, camera
 * shake and scene-load behaviour of persistent managers and ads. Engine.SaveWith prepares save
 * data before the shared manager is reset and loaded. Scene tests register a builder with Player,
 * load it, and step frames before asserting.
 */
using GoogleMobileAds.Api;
using UnityEngine;

[Collection("engine")]
public class RuleTests
{
	[Fact]
	public void SaveThenLoadGivesBackBestScoreAndDishFlagsFromAnEncryptedFile()
	{
		string data = Engine.SaveWith(1234, 0, 41);
		GameDataManager gdm = GameDataManager.Instance;
		// InitDatas clears what is in memory, so the values that follow can only come from the
		// file.
		gdm.InitDatas();
		gdm.Load();

		Assert.Equal(1234, GameDataManager.gdMaxScore);
		Assert.True(gdm.checkEggGetFlag(0));
		Assert.True(gdm.checkEggGetFlag(41));
		Assert.False(gdm.checkEggGetFlag(1));
		byte[] file = File.ReadAllBytes(Path.Combine(data, "savedataa"));
		Assert.Equal(8192, file.Length);
		// 0,0,4,210 is 1234 in big-endian bytes; the file must not begin with it in plain form.
		Assert.NotEqual(new byte[] { 0, 0, 4, 210 }, file.Take(4));
		Assert.Contains(file.Skip(404), b => b != 0);
	}

	[Fact]
	public void SetGameScoreSavesOnlyANewBest()
	{
		string data = Engine.SaveWith(10);
		GameDataManager gdm = GameDataManager.Instance;
		gdm.Load();

		// A score of 5 is below the stored best of 10, so nothing is flagged or saved.
		gdm.SetGameScore(5);
		Assert.False(GameDataManager.gdMaxScoreUpdateFlag);
		Assert.Equal(10, GameDataManager.gdMaxScore);

		gdm.SetGameScore(150000);
		Assert.True(GameDataManager.gdMaxScoreUpdateFlag);
		// 150000 is clamped to 99999 before it is saved as the new best.
		Assert.Equal(99999, GameDataManager.gdNowScore);
		gdm.InitDatas();
		gdm.Load();
		Assert.Equal(99999, GameDataManager.gdMaxScore);
	}

	/// <summary>
	/// Scores below zero become 0 and those from 99999 up become 99999, but from 9999900 up the
	/// result is 0.
	/// </summary>
	[Theory]
	[InlineData(-1, 0)]
	[InlineData(0, 0)]
	[InlineData(99998, 99998)]
	[InlineData(99999, 99999)]
	[InlineData(150000, 99999)]
	[InlineData(9999899, 99999)]
	[InlineData(9999900, 0)]
	public void CheckMaxScoreKeepsScoresWithinBounds(int score, int expected)
	{
		Assert.Equal(expected, new GameObject("gdm").AddComponent<GameDataManager>().checkMaxScore(score));
	}

	[Theory]
	[InlineData(-5, 0)]
	[InlineData(2, 0)]
	[InlineData(3, 1)]
	[InlineData(10, 3)]
	[InlineData(50, 9)]
	[InlineData(1000, 41)]
	[InlineData(5000, 41)]
	public void GetDataFromScoreGivesTheDishOfTheHighestThresholdReached(int score, int id)
	{
		GameDataManager.selectLanguage = 0;
		Assert.Equal(id, EggDishDataSet001.getDataFromScore(score).ID);
	}

	[Fact]
	public void FlagNumberIsABitOfTheIntArray()
	{
		var gSys = new BelraLor_GSystem();
		int[] ef = new int[4];
		gSys.flagOn(ef, 33);
		gSys.flagOn(ef, 31);
		// Bit n goes into element n/32 at bit n%32, so 33 sets bit 1 of element 1 (2) and 31 sets
		// the sign bit of element 0 (int.MinValue).
		Assert.Equal(new[] { int.MinValue, 2, 0, 0 }, ef);
		Assert.True(gSys.checkFlag(ef, 33));
		Assert.False(gSys.checkFlag(ef, 32));
		gSys.flagOFF(ef, 33);
		Assert.False(gSys.checkFlag(ef, 33));
		Assert.True(gSys.checkFlag(ef, 31));
	}

	[Fact]
	public void CameraShakeMovesTheCameraThenPutsItBack()
	{
		CameraShake shake = null;
		Player.RegisterScene("camera", () => shake = new GameObject("Main Camera").AddComponent<CameraShake>());
		Player.LoadScene("camera");
		shake.transform.position = new Vector3(2, 1, -10);
		Player.Step();
		shake.ShakeStart(0.1f, 0.075f, 0.075f);
		Player.Step();
		Player.Step();
		Assert.NotEqual(new Vector3(2, 1, -10), shake.transform.position);
		// Shake offsets stay within ±0.075 of the start position on x and y.
		Assert.InRange(shake.transform.position.x, 1.925f, 2.075f);
		Assert.InRange(shake.transform.position.y, 0.925f, 1.075f);
		for (int i = 0; i < 10; i++) Player.Step();
		// Ten more steps end the shake and restore the exact original position.
		Assert.Equal(new Vector3(2, 1, -10), shake.transform.position);
	}

	[Fact]
	public void LoadingTheManagerObjectAgainDropsTheCopyWithItsManagers()
	{
		GameObject manager = null;
		Player.RegisterScene("manager object", () =>
		{
			var root = new GameObject("ManagerObject");
			root.AddComponent<ManagerObjectScript>();
			manager = new GameObject("SoundManager");
			manager.transform.SetParent(root.transform);
		});
		Player.LoadScene("manager object");
		GameObject kept = manager;
		// The second load builds a new ManagerObject that is destroyed together with its
		// SoundManager child, while the first copy stays.
		Player.LoadScene("manager object");
		Assert.True(kept != null);
		Assert.True(manager == null);
		UnityEngine.Object.Destroy(kept.transform.parent.gameObject);
	}

	[Fact]
	public void AClosedRewardVideoReachesOnlyTheAdManagerThatIsLive()
	{
		int overs = 0;
		Player.RegisterScene("ads", () => new GameObject("AdmobManager").AddComponent<AdMobManager>().gameOver = () => overs++);
		Player.LoadScene("ads");
		Player.Step();
		Player.LoadScene("ads");
		Player.Step();
		// A video closed before the end must call gameOver once, on the live manager only.
		AdViewer.watchToEnd = false;
		RewardBasedVideoAd.Instance.Show();
		AdViewer.watchToEnd = true;
		Assert.Equal(1, overs);
	}
}
