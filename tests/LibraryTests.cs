/*
 * Scripted end-to-end and unit checks of the selection list, touch state, event-byte reader,
 * fades, messages and the adventure runner. A shared "engine" collection keeps these tests from
 * running in parallel. Helpers build a list or an adventure with fixed screen sizes, and Frame
 * drives one frame of touch in the same order the library reads it. Each test then asserts on
 * returned values, item positions or the drawn output.
 */
using System.Text.RegularExpressions;
using UnityEngine;

[Collection("engine")]
public class LibraryTests
{
	[Fact]
	public void TheAdventureScriptReachesTheEndingItsChoicePicks()
	{
		// The tap at (320, 390) is the one that picks the choice; the later asserts fix which
		// branch ran and which line must never appear.
		string output = HostRun.RunProgram("adventure.dll", "", "wait 1\ntap 320 800\nwait 1\ntap 320 800\nwait 3\ntap 320 800\nwait 1\ntap 320 390\nwait 1\ntap 320 800\n");
		Assert.Contains("\"Where did the egg go\"", output);
		Assert.Contains("fill(0,0,0 a128)", output);
		// Passes only if the background was drawn somewhere other than (0,0).
		Assert.Matches(new Regex(@"adv_bg@\((?!0,0\))"), output);
		Assert.Contains("fill(255,64,64 a200)", output);
		Assert.Contains("\"A frying pan! Run!\"", output);
		Assert.Contains("\"The egg ran away\"", output);
		Assert.Contains("\"THE END\"", output);
		Assert.DoesNotContain("There is the egg", output);
		Assert.EndsWith("ended; chosen: Left door\n", output);
	}

	static (BelraLor_GSystem, ExampleList) List(int items)
	{
		// Entries go in before startProc, so the list starts with every item in place.
		var list = ExampleList.Make(new BelraLor_Graphics(640, 960));
		for (int i = 0; i < items; i++) list.entryItem(i, "item" + i);
		list.startProc();
		return (new BelraLor_GSystem(), list);
	}

	/// <summary>One frame of touch at (x, y) from the top left, as the library reads it.</summary>
	static int Frame(BelraLor_GSystem gSys, BelraLor_SelectList list, int x, int y, bool press)
	{
		// Unity's mouse y counts from the bottom, so a top-left y of 100 on a 960-high screen is
		// passed as 860.
		Input.SetMouse(x, Screen.height - y, press);
		// touchProc must run before checkTouchSelect so the selection sees this frame's touch, and
		// proc runs last so scrolling moves after the check.
		gSys.touchProc();
		int selected = list.checkTouchSelect(gSys);
		list.proc(gSys);
		return selected;
	}

	[Fact]
	public void TheSelectListScrollsByADragAndReportsTheTappedItem()
	{
		var (gSys, list) = List(5);
		// Eleven held frames drag from y 500 up to 380; neither the drag nor its release counts as
		// a tap.
		for (int y = 500; y >= 380; y -= 12) Assert.Equal(-1, Frame(gSys, list, 320, y, true));
		Assert.Equal(-1, Frame(gSys, list, 320, 380, false));
		// Thirty idle frames let the scroll settle before positions are read.
		for (int i = 0; i < 30; i++) Frame(gSys, list, 320, 380, false);
		Assert.Equal(360, list.getRectData(2).top);

		Frame(gSys, list, 320, 460, true);
		Assert.Equal(3, Frame(gSys, list, 320, 460, false));
	}

	[Fact]
	public void TheListPagesByTheBarAndStopsAtItsEnds()
	{
		var (gSys, list) = List(7);
		// listMove returns whether the list moved; at the end nearest item 0 a further step
		// reports false.
		Assert.True(list.listMove(-1));
		Assert.Equal(360, list.getRectData(0).top);
		Assert.False(list.listMove(1));
		// A step of 10 is clamped, leaving item 4 of 7 at the top.
		Assert.True(list.listMove(10));
		Assert.Equal(360, list.getRectData(4).top);

		list.listMove(-10);
		// Holding at x 480 pages by the bar one item on the first frame, and 40 more frames stop
		// at the same last top item.
		Frame(gSys, list, 480, 540, true);
		Assert.Equal(360, list.getRectData(3).top);
		for (int i = 0; i < 40; i++) Frame(gSys, list, 480, 540, true);
		Assert.Equal(360, list.getRectData(4).top);
	}

	[Fact]
	public void InsertSortAndSwapMoveNamesDataAndActiveFlagsTogether()
	{
		var (_, list) = List(3);
		for (int i = 0; i < 3; i++) list.setData(i, 0, 10 + i);
		list.setActiveFlag(1, false);
		Assert.Equal(0, list.insertItem(0, "new"));
		list.sortItem(3, 1);
		Assert.True(list.changeItem(0, 1));
		string[] names = null;
		int[] datas = null;
		Assert.Equal(4, list.getNames(ref names, 0));
		Assert.Equal(4, list.getDatas(ref datas, 0));
		Assert.Equal(new[] { "item1", "new", "item2", "item0" }, names);
		// Each name keeps its own data and flag through the moves, e.g. item1 keeps 11 and its
		// false flag wherever it lands.
		Assert.Equal(new[] { 11, 10, 12, 10 }, datas);
		Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(list.getActiveFlag));
	}

	[Fact]
	public void AFullListTakesNoInsertAndAnEmptiedOneStartsAgainAtTheTop()
	{
		var (_, full) = List(8);
		// Eight entries fill the list, so the insert returns -1 and changes neither the count nor
		// the target.
		Assert.Equal(-1, full.insertItem(0, "more"));
		Assert.Equal(8, full.getItemNumber());
		Assert.Equal("item0", full.getTargetName());

		var (_, one) = List(1);
		// After the only item is deleted, the next appended entry becomes the target.
		Assert.Equal(0, one.deleteItem(0));
		one.entryItem(-1, "a");
		one.entryItem(-1, "b");
		Assert.Equal("a", one.getTargetName());
	}

	[Fact]
	public void TouchStateTellsStartReleaseAndDisabledTouches()
	{
		var gSys = new BelraLor_GSystem();
		Input.SetMouse(10, Screen.height - 10, true);
		gSys.touchProc();
		Input.SetMouse(200, Screen.height - 200, true);
		gSys.touchProc();
		Assert.True(gSys.checkStartRect(0, 0, 50, 50));
		Assert.False(gSys.checkTouchRect(0, 0, 50, 50));
		// checkTouchTapRect gives 1 while held inside the rect and 2 on the frame it is released
		// there.
		Assert.Equal(1, gSys.checkTouchTapRect(150, 150, 100, 100));
		// ppTimer counts pressed frames: two touchProc calls while held give 2.
		Assert.Equal(2, gSys.ppTimer[0]);
		Input.SetMouse(200, Screen.height - 200, false);
		gSys.touchProc();
		Assert.Equal(2, gSys.checkTouchTapRect(150, 150, 100, 100));
		Assert.True(gSys.checkClick());

		Input.SetMouse(200, Screen.height - 200, true);
		gSys.touchProc();
		// disableTouch drops the current touch, so neither the rect nor a click is reported
		// afterwards.
		gSys.disableTouch();
		Assert.False(gSys.checkTouchRect(150, 150, 100, 100));
		Input.SetMouse(200, Screen.height - 200, false);
		gSys.touchProc();
		Assert.False(gSys.checkClick());
	}

	static ExampleAdventure Adventure(byte[] data, params HpExLib_Face[] faces)
	{
		var adv = new ExampleAdventure();
		adv.fastInit2(new BelraLor_GSystem(), 0, new HpExLib_AdventureMessage(new BelraLor_Graphics(640, 960)), 5, new int[4], new int[4], new int[4],
			new BelraLor_SelectList[0], new BelraLor_Animation[1], faces);
		adv.setSystemColor(1, new[] { 0x000000 });
		adv.startEvent(data, 0, 0);
		return adv;
	}

	[Fact]
	public void ReadEventIsUnsignedBigEndianOfTheSizeAsked()
	{
		// Bytes read as 1 (FF = 255), 2 (FF FE = 65534, or -2 as a short) and 4 (0x01020304), then
		// a two-byte length 3 and three string bytes: 1+2+4+2+3 = 12 bytes read.
		var adv = Adventure(new byte[] { 0xFF, 0xFF, 0xFE, 0x01, 0x02, 0x03, 0x04, 0x00, 0x03, 0xE5, 0x8D, 0xB5 });
		Assert.Equal(255, adv.readEvent(1));
		int two = adv.readEvent(2);
		Assert.Equal(65534, two);
		Assert.Equal(-2, (short)two);
		Assert.Equal(0x01020304, adv.readEvent(4));
		Assert.Equal("卵", adv.readEventString());
		Assert.Equal(12, adv.readPosition[0]);
	}

	[Fact]
	public void AnAnimationForAnEmptySlotIsSkippedAndTurningOffAllFacesPassesEmptySlots()
	{
		var face = new HpExLib_Face("Hero", "adv_hero", 128, 128) { active = true };
		// Event 519 names animation slot 0, which is null, so it must be skipped without stopping
		// the talk event that follows.
		var adv = Adventure(new Script().Ev(519).U2(0).U2(320).U2(200).U2(0).U1(0).Ev(BelraLor_Event.EV_TALK).Str("Hero").Str("Hi").Build(), null, face);
		adv.playAll(0);
		Assert.Equal("Hero", adv.adMes.title);
		// The null first face slot is passed over while the real face is turned off.
		adv.ms_EV_OFF_FACE_ALL();
		Assert.False(face.active);
	}

	[Fact]
	public void StrcmpIsTrueWhereTheStringsDiffer()
	{
		var adv = Adventure(new byte[0]);
		Assert.False(adv.Strcmp("bgm01", "bgm01"));
		Assert.True(adv.Strcmp("bgm01", "bgm02"));
		Assert.True(adv.Strcmp("", "bgm01"));
	}

	[Fact]
	public void AFadeStepsItsAlphaOverFadSpeedFramesThenStaysOut()
	{
		var adv = Adventure(new byte[0]);
		adv.setFadSpeed(4);
		var alphas = new List<int>();
		adv.ms_EV_FAD(3, 0);
		for (int i = 0; i < 6; i++)
		{
			GUI.drawn.Clear();
			adv.drawAfter();
			// -1 records a frame with nothing drawn.
			alphas.Add(GUI.drawn.Count == 0 ? -1 : (int)Math.Round(GUI.drawn[0].color.a * 255));
		}
		adv.ms_EV_FAD(4, 0);
		for (int i = 0; i < 5; i++)
		{
			GUI.drawn.Clear();
			adv.drawAfter();
			alphas.Add(GUI.drawn.Count == 0 ? -1 : (int)Math.Round(GUI.drawn[0].color.a * 255));
		}
		// With speed 4, alpha rises by about 255/4 per frame (0, 64, 128, 192) and then holds at
		// 255; fading out reverses that and then draws nothing.
		Assert.Equal(new[] { 0, 64, 128, 192, 255, 255, 255, 192, 128, 64, -1 }, alphas);
	}

	[Fact]
	public void AMessageTypesAtItsSpeedShowsAllOnNextAndClosesOnTheNext()
	{
		var mes = new HpExLib_AdventureMessage(new BelraLor_Graphics(640, 960));
		mes.setMessage("Hero", "Hello");
		// The first call at speed 2 starts the talk, the second is still typing, a true second
		// flag shows everything at once, and a true third flag closes the window.
		mes.messageProc(2, false, false);
		Assert.True(mes.isTalkStart());
		mes.messageProc(2, false, false);
		Assert.True(mes.talkingNow);
		mes.messageProc(2, true, false);
		Assert.False(mes.talkingNow);
		Assert.True(mes.isActive);
		mes.messageProc(2, false, true);
		Assert.False(mes.isActive);
	}
}
