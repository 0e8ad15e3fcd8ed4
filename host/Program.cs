/*
 * The start: does Unity's part for the game's scripts. Builds the persistent ManagerObject, loads
 * game_title and runs 60 frames a second, taking one typed command at a time from stdin:
 *   tap X Y | click PATH | slide PATH VALUE | key Escape | wait SECONDS | wait swing | show PATH
 *   ad watch|skip|none | quit
 * X and Y are screen pixels (640 x 960) from the top left; PATH is an object path such as
 * "Canvas/ScoreText", where "Name[2]" picks the third child of that name.
 * Options: --lang ja|en|zh|zh-TW (system language), --data DIR (data folder), --seed N.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

static class Program
{
	static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
	{
		{ "ja", SystemLanguage.Japanese }, { "en", SystemLanguage.English },
		{ "zh", SystemLanguage.Chinese }, { "zh-TW", SystemLanguage.ChineseTraditional },
	};

	static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--lang") Application.systemLanguage = languages[args[i + 1]];
			else if (args[i] == "--data") Application.persistentDataPath = System.IO.Path.GetFullPath(args[i + 1]);
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}

		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Scenes.Register();
		Player.sceneLoaded += name => Debug.Log("[scene] " + name);
		Player.LoadScene("ManagerObject");
		Player.LoadScene("game_title");

		var clock = Stopwatch.StartNew();
		IEnumerator<int> command = null;
		int hold = 0;
		while (!Application.quitRequested)
		{
			while (hold == 0)
			{
				if (command != null && command.MoveNext()) { hold = command.Current; continue; }
				command = null;
				if (!lines.TryTake(out string line))
				{
					if (lines.IsCompleted) return 0;
					break;
				}
				command = Run(line.Trim()).GetEnumerator();
			}
			Player.Step();
			if (hold > 0) hold--;
			int ahead = (int)(Player.frameCount * 1000L / 60 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
		return 0;
	}

	/// <summary>Carries out one command, yielding the frames to run before the next one.</summary>
	static IEnumerable<int> Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) yield break;
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "tap":
				float x = float.Parse(w[1]), y = Screen.height - float.Parse(w[2]);
				Input.SetMouse(x, y, true);
				yield return 1;
				Input.SetMouse(x, y, false);
				yield return 1;
				break;
			case "click":
				Click(rest);
				yield return 1;
				break;
			case "slide":
				GameObject slider = Find(w[1]);
				if (slider != null) slider.GetComponent<Slider>().value = float.Parse(w[2]);
				yield return 1;
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(w[1]));
				yield return 1;
				break;
			case "wait" when w[1] == "swing":
				int swings = ArmAttackClip.swings;
				for (int i = 0; i < 600 && ArmAttackClip.swings == swings; i++) yield return 1;
				break;
			case "wait":
				yield return (int)(float.Parse(w[1]) * 60);
				break;
			case "show":
				Show(rest);
				break;
			case "ad":
				AdViewer.available = w[1] != "none";
				AdViewer.watchToEnd = w[1] == "watch";
				Debug.Log("[host] ads: " + w[1]);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Debug.Log("[host] unknown command: " + line);
				break;
		}
	}

	/// <summary>Finds an active object by path; "Name[i]" picks the i-th child of that name.</summary>
	static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		GameObject go = GameObject.Find(parts[0]);
		for (int p = 1; p < parts.Length && go != null; p++)
		{
			string name = parts[p];
			int index = 0, open = name.IndexOf('[');
			if (open > 0)
			{
				index = int.Parse(name.Substring(open + 1, name.Length - open - 2));
				name = name.Substring(0, open);
			}
			go = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
				.Where(c => c.name == name && c.activeInHierarchy).Skip(index).FirstOrDefault();
		}
		if (go == null) Debug.Log("[host] not found: " + path);
		return go;
	}

	/// <summary>A press and release on the object: a Button's onClick, or the mouse messages a sprite button gets.</summary>
	static void Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) return;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled)
			{
				Debug.Log("[host] not shown: " + path);
				return;
			}
		}
		Button button = go.GetComponent<Button>();
		if (button == null)
		{
			foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" }) Player.Send(go, m);
		}
		else if (!button.enabled) Debug.Log("[host] disabled: " + path);
		else button.onClick.Invoke();
	}

	static string Describe(Sprite sprite)
	{
		return sprite == null ? "none" : sprite.name + "(" + sprite.texture.width + "x" + sprite.texture.height + ")";
	}

	static void Show(string path)
	{
		GameObject go = Find(path);
		if (go == null) return;
		var parts = new List<string> { "active=" + go.activeSelf };
		if (go.GetComponent<Text>() is Text text) parts.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
		if (go.GetComponent<Image>() is Image image) parts.Add("image=" + Describe(image.sprite));
		if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sr) parts.Add("sprite=" + Describe(sr.sprite) + " shown=" + sr.enabled + " color=" + sr.color);
		if (go.GetComponent<Slider>() is Slider slider) parts.Add("value=" + slider.value);
		if (go.GetComponent<Canvas>() is Canvas canvas) parts.Add("canvas=" + canvas.enabled);
		if (go.GetComponent<Camera>() is Camera camera) parts.Add("camera=" + camera.orthographicSize);
		if (go.GetComponent<Animator>() is Animator anim)
			foreach (var p in anim.integers) parts.Add(p.Key + "=" + p.Value);
		if (go.GetComponent<Button>() is Button button) parts.Add("button=" + (button.enabled ? "enabled" : "disabled"));
		if (go.GetComponent<BelraLor_Audio>() is BelraLor_Audio audio) parts.Add("bgm=" + audio.bgmVolume + " se=" + audio.soundVolume);
		parts.Add("position=" + go.transform.localPosition);
		Debug.Log("[show] " + path + ": " + string.Join(" ", parts));
	}
}
