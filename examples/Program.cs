/*
 * Example of the library pieces: a minimal HpExLib_Adventure and BelraLor_SelectList playing a
 * small script of their own (a background, a fade in, a face shown and moved, messages, an
 * animation, a sound, a flash, a quake, a fade out and in, then a choice in the select list that
 * jumps to one of two endings, one with a telop). Input from stdin, one a line:
 *   tap X Y | drag X Y1 Y2 (over 10 frames, let go while still moving) | wait SECONDS
 * It prints a line whenever what is drawn changes, and the choice at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ExampleAdventure : HpExLib_Adventure
{
	public override bool gameOriEvent(int nowEvent)
	{
		Debug.LogError("unknown event " + nowEvent);
		readPosition[playingNumber] = -1;
		return true;
	}

	// This example has no fades of its own.
	protected override void checkCustomFad() { }

	public override void talkMessage(string name, string text) { adMes.setMessage(name, text); }

	// Hides the list once an item is chosen.
	public override void selectedList(int selectNumber)
	{
		BelraLor_SelectList list = sList[activeList];
		base.selectedList(selectNumber);
		list.isDisp = false;
	}
}

public class ExampleList : BelraLor_SelectList
{
	readonly BelraLor_Graphics g;
	public ExampleList(BelraLor_Graphics g) { this.g = g; }

	/// <summary>Three rows of 300 x 60 at (170, 360), room for 8 items.</summary>
	public static ExampleList Make(BelraLor_Graphics g)
	{
		var list = new ExampleList(g);
		list.fastInit(8, 1, 1);
		list.setPosition(170, 360);
		list.setSize(300, 60);
		list.setSpace(0, 10);
		list.setRowColumn(3, 1);
		list.setDrawStyle(DRAW_STYLE_LIST);
		return list;
	}

	public override void drawListUnder(int x, int y, int w, int h) { g.setColor(0, 0, 0, 128); g.fillRect(x, y, w, h); }
	public override void drawList(int drawnum, string[] names, int[] posX, int[] posFlag, int x, int y, int w, int h, bool touchFlag)
	{
		g.setColor(touchFlag ? 200 : 80, 80, 80);
		g.fillRect(x, y, w, h);
		g.setColor(255, 255, 255);
		g.drawString(names[0], x + 8, y + 8, g.LEFT | g.TOP);
	}
	// The scroll bar beside the list.
	public override void drawListUpper(int x, int y, int w, int h) { g.setColor(160, 160, 160); g.fillRect(x + w, y + getPinchY(), pinchWidth, getPinchHeight()); }
	public override void drawButtonUnder(int x, int y, int w, int h) { drawListUnder(x, y, w, h); }
	public override void drawButton(int drawnum, string[] names, int[] posX, int[] posFlag, int x, int y, int w, int h, bool touchFlag) { drawList(drawnum, names, posX, posFlag, x, y, w, h, touchFlag); }
	public override void drawButtonUpper(int x, int y, int w, int h) { drawListUpper(x, y, w, h); }
	// No extra items in this example.
	public override void drawExUnder(int x, int y, int w, int h) { }
	public override void drawEx(int drawnum, string _exName, int x, int y, int w, int h, bool touchFlag) { }
	public override void drawExUpper(int x, int y, int w, int h) { }
}

/// <summary>Writes an event script in BelraLor_Event's format, with labels for jumps.</summary>
public class Script
{
	readonly List<byte> bytes = new List<byte>();
	readonly Dictionary<string, int> labels = new Dictionary<string, int>();
	readonly List<(int at, string label)> jumps = new List<(int, string)>();

	public Script Ev(int code) { return U2(code); }
	public Script U1(int v) { bytes.Add((byte)v); return this; }
	public Script U2(int v) { bytes.Add((byte)(v >> 8)); bytes.Add((byte)v); return this; }
	public Script Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s); U2(b.Length); bytes.AddRange(b); return this; }
	public Script To(string label) { jumps.Add((bytes.Count, label)); return U2(0); }
	public Script Label(string label) { labels[label] = bytes.Count; return this; }

	public byte[] Build()
	{
		foreach (var (at, label) in jumps) { bytes[at] = (byte)(labels[label] >> 8); bytes[at + 1] = (byte)labels[label]; }
		return bytes.ToArray();
	}

	public static readonly string[] Doors = { "Left door", "Right door", "Cupboard", "Window", "Back door" };

	public static byte[] Story()
	{
		var s = new Script();
		s.Ev(523).U1(0).Str("adv_bg").Ev(526).U1(0).U2(0).U2(0).U2(640).U2(960);
		s.Ev(501).U2(4).U2(0).Ev(BelraLor_Event.EV_WAIT).U2(20);
		s.Ev(528).U2(0).U2(0).U2(0).U2(0);
		s.Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("Where did the egg go?");
		s.Ev(531).U2(0).U2(1).U2(30).Ev(519).U2(0).U2(320).U2(200).U2(0).U1(0);
		s.Ev(504).U2(1).Ev(502).U2(2).U2(1).U2(6).Ev(500).U2(3);
		s.Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("Something shook the kitchen!");
		s.Ev(520).U2(0).Ev(501).U2(3).U2(0).Ev(BelraLor_Event.EV_WAIT).U2(20);
		s.Ev(501).U2(4).U2(0).Ev(BelraLor_Event.EV_WAIT).U2(20);
		s.Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("Which way?");
		s.Ev(BelraLor_Event.EV_SELECT).U1(0).U1(Doors.Length);
		for (int i = 0; i < Doors.Length; i++) s.Str(Doors[i]).To(i % 2 == 1 ? "egg" : "pan");
		s.Label("pan").Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("A frying pan! Run!").Ev(501).U2(3).U2(0);
		s.Ev(540).U2(2).Str("The egg ran away").Str("THE END").Ev(541).Ev(BelraLor_Event.EV_END);
		s.Label("egg").Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("There is the egg, safe.").Ev(BelraLor_Event.EV_END);
		return s.Build();
	}
}

public class AdventureScene : MonoBehaviour
{
	public BelraLor_GSystem gSys = new BelraLor_GSystem();
	public ExampleAdventure adv = new ExampleAdventure();
	public int[] t = new int[4];
	string last;

	void Start()
	{
		var g = new BelraLor_Graphics(640, 960);
		adv.fastInit2(gSys, 0, new HpExLib_AdventureMessage(g), 5, t, new int[4], new int[4], new BelraLor_SelectList[] { ExampleList.Make(g) },
			new BelraLor_Animation[2], new[] { new HpExLib_Face("Hero", "adv_hero", 128, 128) });
		adv.setSystemColor(3, new[] { 0x000000, 0xFFFFFF, 0xFF4040 });
		adv.setFadSpeed(20);
		adv.setFacePos(0, 100, 500);
		adv.setFacePos(1, 400, 500);
		adv.createObject(0, null, 8, "adv_hero", 2);
		adv.startEvent(Script.Story(), 0, 0);
	}

	void Update()
	{
		gSys.touchProc();
		adv.mainProc();
	}

	void OnGUI()
	{
		adv.drawBefore();
		adv.bgDraw();
		adv.mainDraw();
		adv.drawAfter();
		adv.drawTelop();
		string now = string.Join(" | ", GUI.drawn.Select(d => d.what == "white"
			? "fill(" + (int)(d.color.r * 255) + "," + (int)(d.color.g * 255) + "," + (int)(d.color.b * 255) + " a" + (int)(d.color.a * 255) + ")"
			: d.what + "@(" + d.rect.x + "," + d.rect.y + ")"));
		if (now != last) Console.WriteLine(Player.frameCount + ": " + now);
		last = now;
	}

	public bool Ended() { return adv.readPosition.All(p => p < 0) && !adv.adMes.isActive; }
}

static class Program
{
	static void Step(int frames) { for (int i = 0; i < frames; i++) Player.Step(); }

	static void Main()
	{
		AdventureScene scene = null;
		Player.RegisterScene("adventure", () =>
		{
			scene = new GameObject("Adventure").AddComponent<AdventureScene>();
			new GameObject("BelraLor_Audio").AddComponent<BelraLor_Audio>();
		});
		Player.LoadScene("adventure");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			int[] n = w.Skip(1).Select(int.Parse).ToArray();
			if (w[0] == "wait") Step(n[0] * 60);
			else if (w[0] == "tap" || w[0] == "drag")
			{
				int y1 = Screen.height - n[1], y2 = Screen.height - (w[0] == "drag" ? n[2] : n[1]);
				for (int i = 0; i <= (w[0] == "drag" ? 10 : 0); i++)
				{
					Input.SetMouse(n[0], y1 + (y2 - y1) * i / 10, true);
					Step(1);
				}
				Input.SetMouse(n[0], y2, false);
				Step(1);
			}
		}
		for (int i = 0; i < 600 && !scene.Ended(); i++) Step(1);
		Console.WriteLine(scene.Ended() ? "ended; chosen: " + Script.Doors[scene.t[0]] : "still playing");
	}
}
