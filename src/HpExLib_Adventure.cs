/// <summary>
/// Runs a scripted scene on top of BelraLor_Event. gameEvent decodes command numbers 500–541 from
/// the event stream into screen effects, background layers, animation objects, character faces,
/// message settings, audio and scrolling credits, and passes any other number to the subclass's
/// gameOriEvent. Each logic frame a caller runs mainProc, or PlayAllEvent, MoveObject, MessageProc,
/// ListProc and FaceProc in that order, to advance scripts, objects, the message window, selection
/// lists and faces. Drawing is bracketed: drawBefore applies the quake offset and display-mode
/// tint, the scene is drawn with bgDraw and mainDraw or the Draw* pieces, and drawAfter undoes both
/// and paints flash, fade and blackout on top. fastInit2 must run first, and the command handlers
/// set state such as fadType, flashTimer, the bg arrays and telop slots that the frame methods then
/// consume.
/// </summary>
public abstract class HpExLib_Adventure : BelraLor_Event
{
	protected BelraLor_Graphics g;
	/// <summary>
	/// Quake shake tables indexed by quakeLevel, so valid levels are 0–4. Element 0 is the number
	/// of frames, and frame t uses the x offset at index t*2+1 and the y offset at t*2+2. Level 1
	/// therefore shakes for 5 frames: (0,1), (0,-1), (0,1), (0,-1), (0,0).
	/// </summary>
	protected int[][] quakeData = new int[][]
	{
		new int[3],
		new int[] { 5, 0, 1, 0, -1, 0, 1, 0, -1, 0, 0 },
		new int[] { 7, -1, 2, 1, -2, -2, 1, 2, -1, -2, -2, 2, 2, 0, -2, 0, 2, 0, 0 },
		new int[] { 7, -2, 3, 2, -3, -3, 2, 3, -2, -3, -3, 3, 3, 0, -3, 0, 3, 0, 0 },
		new int[] { 7, -3, 4, 3, -4, -4, 3, 4, -3, -4, -4, 4, 4, 0, -4, 0, 4, 0, 0 }
	};
	/// <summary>
	/// Besides showing text, the message window supplies g in fastInit2, and its isActive,
	/// talkingNow and title drive script skipping, the talk sound and face updates.
	/// </summary>
	public HpExLib_AdventureMessage adMes;
	public BelraLor_Animation[] aObject;
	public HpExLib_Face[] exFace;
	/// <summary>
	/// Palette of {r,g,b} rows. fadColor, the flash colors and every setColor argument are indexes
	/// into it, not raw colors, so each index must be below the length passed to the last
	/// setSystemColor call.
	/// </summary>
	protected int[][] sysColor;
	/// <summary>
	/// quakeLevel 0 means no shake. quakeTimer counts frames of the current shake, and both return
	/// to 0 once the table's frame count is reached.
	/// </summary>
	protected int quakeLevel;
	protected int quakeTimer;
	/// <summary>
	/// fadType selects the transition fadProc runs (0 is idle). fadTimer counts its frames and is
	/// -1 when none runs. fadColor is a palette index. fadSpeed (default 4) scales the duration
	/// and, for the stripe effects, sets a stripe period of fadSpeed*2 pixels.
	/// </summary>
	public int fadType;
	public int fadTimer;
	public int fadColor;
	public int fadSpeed;
	/// <summary>
	/// Two palette indexes alternated by the flash. flashTimer counts the remaining frames down to
	/// -1 (off), and the low bit of flashColorNum picks the slot.
	/// </summary>
	public int[] flashColor = new int[2];
	public int flashTimer;
	public int flashColorNum;
	/// <summary>
	/// While true, drawAfter covers the whole screen with fadColor at full alpha every frame. Fade
	/// type 1 and the covering fades set it when they finish, and each frame of fade types 2–22
	/// clears it.
	/// </summary>
	protected bool isBlackOut;
	/// <summary>
	/// talkSound is a sound effect number, with -1 for none. talkSoundKind 1 plays it on every
	/// frame text is being typed; kind 0 plays it only when adMes.isTalkStart() is true.
	/// </summary>
	public int talkSound;
	public int talkSoundKind;
	/// <summary>
	/// 64 screen positions for faces, each {x, y, anchor flags}. fastInit2 allocates the rows,
	/// setFacePos fills them, and the face commands refer to them by index.
	/// </summary>
	protected int[][] facePos = new int[64][];
	private int tempResDev;
	/// <summary>
	/// Scratch operand buffer shared by several gameEvent cases and by ms_EV_ON_FACE().
	/// </summary>
	private int[] ex = new int[20];
	/// <summary>
	/// Four background layers, drawn in index order by bgDraw, with nowBGName holding each slot's
	/// loaded name. bgX..bgH is the source region in the image and bgDx..bgDh the destination on
	/// screen. bgVx/bgVy are scroll speeds in tenths of a pixel per frame, and bgVAddX/bgVAddY
	/// carry the leftover fraction.
	/// </summary>
	protected string[] nowBGName = new string[4];
	public BelraLor_Image[] bgImage = new BelraLor_Image[4];
	protected int[] bgX = new int[4];
	protected int[] bgY = new int[4];
	protected int[] bgW = new int[4];
	protected int[] bgH = new int[4];
	protected int[] bgDx = new int[4];
	protected int[] bgDy = new int[4];
	protected int[] bgDw = new int[4];
	protected int[] bgDh = new int[4];
	protected int[] bgVx = new int[4];
	protected int[] bgVy = new int[4];
	protected int[] bgVAddX = new int[4];
	protected int[] bgVAddY = new int[4];
	/// <summary>
	/// Auto-advance state. autoNextTime is the interval in frames (0 disables it), autoNextCount
	/// counts toward it, and autoNext is the one-frame pulse handed to adMes.messageProc.
	/// </summary>
	private int autoNextTime;
	private int autoNextCount;
	private bool autoNext;
	public int nowDisplayMode;
	private int talkMode;
	public int talkSpeed;
	/// <summary>
	/// Event slot that issued the current message, captured in ms_EV_TALK. Its bit goes into the
	/// mask passed to playAll while adMes.isActive.
	/// </summary>
	protected int messagePlayEventer;
	/// <summary>
	/// 100 telop slots, each {line index, or -1 when free; age in steps}. telopCount is how many
	/// lines have been launched, telopLength is the total, and telopTimer is the number of steps
	/// until the next launch.
	/// </summary>
	private int[][] telopData = new int[100][];
	private int telopCount;
	private int telopLength;
	private int telopTimer;
	private string[] telopstring = new string[100];
	private bool telopDrawFlag;
	/// <summary>
	/// Set by drawBefore when the flash will paint this frame, and read by drawAfter and
	/// CheckFlasFlag.
	/// </summary>
	protected bool FlasFadFlag;
	/// <summary>
	/// Must run before any frame method. It allocates the facePos and telopData rows and resets the
	/// talk, auto-advance and telop state. It then calls base.fastInit and takes the graphics
	/// context from adMes, so adMes must be non-null. aObject and exFace must be non-null arrays
	/// because the frame loops read their Length. fadType is not reset here.
	/// </summary>
	public void fastInit2(BelraLor_GSystem gSys, int tempResDev, HpExLib_AdventureMessage adMes, int eventMaxNumber, int[] t, int[] p, int[] ef, BelraLor_SelectList[] sList, BelraLor_Animation[] aObject, HpExLib_Face[] exFace)
	{
		for (int i = 0; i < 64; i++)
		{
			this.facePos[i] = new int[3];
		}
		for (int i = 0; i < 100; i++)
		{
			this.telopData[i] = new int[2];
		}
		this.fadSpeed = 4;
		this.flashTimer = -1;
		this.flashColorNum = 0;
		this.talkSound = -1;
		this.talkSoundKind = 1;
		this.tempResDev = 0;
		this.autoNextTime = 0;
		this.autoNextCount = 0;
		this.autoNext = false;
		this.nowDisplayMode = 0;
		this.talkSpeed = 1;
		this.talkMode = 0;
		this.telopCount = 0;
		this.telopLength = 0;
		this.telopTimer = 0;
		this.telopDrawFlag = false;
		base.fastInit(gSys, 5, t, p, ef, sList);
		this.g = adMes.g;
		this.tempResDev = tempResDev;
		// fadTimer -1 and isBlackOut false start with no fade and no cover on screen.
		this.fadTimer = -1;
		this.isBlackOut = false;
		this.flashTimer = -1;
		this.adMes = adMes;
		this.talkSound = -1;
		this.aObject = aObject;
		this.exFace = exFace;
	}
	/// <summary>
	/// Uses gSys.checkClick() as the message-advance input.
	/// </summary>
	public virtual void mainProc()
	{
		this.mainProc(this.gSys.checkClick());
	}
	/// <summary>
	/// Runs one logic frame in a fixed order. Scripts run first, so commands issued this frame
	/// affect the later steps. Then come animation objects, auto-advance counting, the message
	/// window and its talk sound, and selection lists. Faces come last because their state depends
	/// on the message just processed.
	/// </summary>
	public virtual void mainProc(bool messageNext)
	{
		// Scripts only run while no selection list is waiting. selectedList sets activeList back
		// to -1.
		if (this.activeList < 0)
		{
			// Bit n of the mask stands for event slot n. While the message window is open, the
			// slot that opened it is flagged: for example, slot 2 gives mask 4.
			int skipFlags = 0;
			if (this.adMes.isActive)
			{
				skipFlags |= 1 << this.messagePlayEventer;
			}
			this.playAll(skipFlags);
		}
		for (int i = 0; i < this.aObject.Length; i++)
		{
			if (this.aObject[i] != null)
			{
				this.aObject[i].proc();
			}
		}
		// With autoNextTime 3, autoNext is true on every third frame and false otherwise. The
		// counter keeps running across messages.
		if (this.autoNextTime > 0)
		{
			this.autoNextCount++;
			if (this.autoNextCount >= this.autoNextTime)
			{
				this.autoNextCount = 0;
				this.autoNext = true;
			}
			else
			{
				this.autoNext = false;
			}
		}
		else
		{
			this.autoNext = false;
		}
		this.adMes.messageProc(this.talkSpeed, messageNext, this.autoNext);
		// A negative talkSound silences both kinds. Kind 1 sounds on every frame text is being
		// typed; kind 0 sounds only when isTalkStart() is true.
		if (this.talkSound >= 0 && ((this.talkSoundKind == 1 && this.adMes.talkingNow) || (this.talkSoundKind == 0 && this.adMes.isTalkStart())))
		{
			BelraLor_Audio.Instance.PlaySE(this.talkSound);
		}
		if (this.activeList >= 0)
		{
			// checkTouchSelect runs only if checkExTouchSelect returned a negative value. The
			// first test always passes because selected starts at -1.
			int selected = -1;
			if (selected < 0)
			{
				selected = this.sList[this.activeList].checkExTouchSelect(this.gSys);
			}
			if (selected < 0)
			{
				selected = this.sList[this.activeList].checkTouchSelect(this.gSys);
			}
			if (selected >= 0)
			{
				this.selectedList(selected);
			}
		}
		// Every list's proc runs each frame, not only the active one.
		if (this.sList != null)
		{
			for (int i = 0; i < this.sList.Length; i++)
			{
				if (this.sList[i] != null)
				{
					this.sList[i].proc(this.gSys);
				}
			}
		}
		for (int i = 0; i < this.exFace.Length; i++)
		{
			if (this.exFace[i] != null)
			{
				bool actFlag = false;
				// A face gets actFlag true only while a titled message is being typed and
				// Strcmp(title, faceName) returns false. Otherwise math receives false.
				if (this.adMes.isActive && this.adMes.talkingNow && this.adMes.title != null && !this.Strcmp(this.adMes.title, this.exFace[i].faceName))
				{
					actFlag = true;
				}
				this.exFace[i].math(this.gSys, actFlag);
			}
		}
	}
	/// <summary>
	/// Passes the raw number to setJumpNumber, then splits it. Values of 1000 or more set the flag,
	/// and the remainder is the item: 1003 becomes (true, 3) and 3 becomes (false, 3). Ending the
	/// list and clearing activeList lets scripts run again on the next frame.
	/// </summary>
	public virtual void selectedList(int selectNumber)
	{
		this.setJumpNumber(selectNumber);
		this.setSelected(this.activeList, selectNumber >= 1000, selectNumber % 1000);
		this.sList[this.activeList].endProc();
		this.activeList = -1;
	}
	/// <summary>
	/// Draws layers 0 to 3 and stops at the first empty slot, so a layer after a gap is never
	/// drawn. Each layer is drawn with its current region and only then scrolled, so movement shows
	/// on the next frame.
	/// </summary>
	public virtual void bgDraw()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.bgImage[i] == null)
			{
				break;
			}
			this.g.drawScaleRegion(this.bgImage[i], this.bgX[i], this.bgY[i], this.bgW[i], this.bgH[i], this.bgDx[i], this.bgDy[i], this.bgDw[i], this.bgDh[i], this.g.LEFT | this.g.TOP);
			// Speeds are in tenths of a pixel. With bgVx 3 the accumulator goes 3, 6, 9, 12,
			// moving one pixel on the fourth frame and keeping 2. Integer / and % both truncate
			// toward zero, so negative speeds step the same way in the other direction.
			this.bgVAddX[i] += this.bgVx[i];
			this.bgVAddY[i] += this.bgVy[i];
			this.bgX[i] += this.bgVAddX[i] / 10;
			this.bgY[i] += this.bgVAddY[i] / 10;
			// Keeps the source region inside the image. The right and bottom clamps run last, so
			// they win when the region is wider or taller than the image.
			if (this.bgX[i] < 0)
			{
				this.bgX[i] = 0;
			}
			if (this.bgY[i] < 0)
			{
				this.bgY[i] = 0;
			}
			if (this.bgX[i] + this.bgW[i] > this.bgImage[i].bg.width)
			{
				this.bgX[i] = this.bgImage[i].bg.width - this.bgW[i];
			}
			if (this.bgY[i] + this.bgH[i] > this.bgImage[i].bg.height)
			{
				this.bgY[i] = this.bgImage[i].bg.height - this.bgH[i];
			}
			// Drops the whole pixels already applied and keeps only the fraction.
			this.bgVAddX[i] %= 10;
			this.bgVAddY[i] %= 10;
		}
	}
	/// <summary>
	/// Draws layers with later ones on top: objects that are both visible and active, then faces,
	/// the message window, and every selection list. Backgrounds are drawn separately by bgDraw.
	/// </summary>
	public virtual void mainDraw()
	{
		for (int i = 0; i < this.aObject.Length; i++)
		{
			if (this.aObject[i] != null)
			{
				if (this.aObject[i].disp)
				{
					if (this.aObject[i].active)
					{
						this.aObject[i].DrawAnimetion(this.g, 0, 0);
					}
				}
			}
		}
		for (int i = 0; i < this.exFace.Length; i++)
		{
			if (this.exFace[i] != null)
			{
				this.exFace[i].draw(this.g);
			}
		}
		this.adMes.drawMessage();
		if (this.sList != null)
		{
			for (int i = 0; i < this.sList.Length; i++)
			{
				if (this.sList[i] != null)
				{
					this.sList[i].draw();
				}
			}
		}
	}
	/// <summary>
	/// Each overload replaces the whole palette with colorDataLength rows, so earlier entries are
	/// lost. The source must hold at least that many entries.
	/// </summary>
	public virtual void setSystemColor(int colorDataLength, byte[][] sysColor)
	{
		this.sysColor = new int[colorDataLength][];
		for (int i = 0; i < colorDataLength; i++)
		{
			this.sysColor[i] = new int[3];
		}
		for (int i = 0; i < colorDataLength; i++)
		{
			this.setSystemColorOne(i, sysColor[i][0] & 255, sysColor[i][1] & 255, sysColor[i][2] & 255);
		}
	}
	public virtual void setSystemColor(int colorDataLength, int[][] sysColor)
	{
		this.sysColor = new int[colorDataLength][];
		for (int i = 0; i < colorDataLength; i++)
		{
			this.sysColor[i] = new int[3];
		}
		for (int i = 0; i < colorDataLength; i++)
		{
			this.setSystemColorOne(i, sysColor[i][0], sysColor[i][1], sysColor[i][2]);
		}
	}
	/// <summary>
	/// Splits packed 0xRRGGBB values: 0x336699 becomes r 51, g 102, b 153. Bits above the low 24
	/// are ignored.
	/// </summary>
	public virtual void setSystemColor(int colorDataLength, int[] sysColor)
	{
		this.sysColor = new int[colorDataLength][];
		for (int i = 0; i < colorDataLength; i++)
		{
			this.sysColor[i] = new int[3];
		}
		for (int i = 0; i < colorDataLength; i++)
		{
			this.setSystemColorOne(i, sysColor[i] >> 16 & 255, sysColor[i] >> 8 & 255, sysColor[i] >> 0 & 255);
		}
	}
	/// <summary>
	/// num must be below the length of the palette built by the last setSystemColor call.
	/// </summary>
	public virtual void setSystemColorOne(int num, int r, int g, int b)
	{
		this.sysColor[num][0] = r;
		this.sysColor[num][1] = g;
		this.sysColor[num][2] = b;
	}
	public virtual void setFadSpeed(int speed)
	{
		this.fadSpeed = speed;
	}
	/// <summary>
	/// Receives every command number that gameEvent does not handle itself.
	/// </summary>
	public abstract bool gameOriEvent(int nowEvent);
	/// <summary>
	/// Maps command numbers to handlers. Some cases read their operands here and some leave the
	/// reading to the handler. Either way, operands must be consumed in the order the stream holds
	/// them, so changing a read size or order shifts every later command. Fades and telop rolls
	/// return true; the other built-in handlers return false.
	/// </summary>
	public override bool gameEvent(int nowEvent)
	{
		switch (nowEvent)
		{
		case 500:
			return this.ms_EV_QUAKE();
		case 501:
			return this.ms_EV_FAD();
		case 502:
			// The (short) casts turn 32768–65535 into negatives, so 65535 arrives as -1.
			// drawBefore tests flash colors for being negative.
			this.ex[0] = (short)this.readEvent(2);
			this.ex[1] = (short)this.readEvent(2);
			this.ex[2] = this.readEvent(2);
			return this.ms_EV_FLASH(this.ex[0], this.ex[1], this.ex[2]);
		case 503:
			this.ex[0] = this.readEvent(2);
			return this.ms_EV_VIBRATION(this.ex[0]);
		case 508:
		{
			int displayMode = this.readEvent(2);
			return this.ms_EV_DISP_MODE(displayMode);
		}
		case 509:
		{
			// Read as signed, so 65535 becomes -1, which leaves the talk sound off.
			int soundKind = (short)this.readEvent(2);
			int sound = (short)this.readEvent(2);
			return this.ms_EV_TALK_SOUND(soundKind, sound);
		}
		case 510:
		{
			int mode = this.readEvent(1);
			return this.ms_EV_TALK_MODE(mode);
		}
		case 511:
			return this.ms_EV_TALK_SPEED();
		case 512:
			return this.ms_EV_TALK_ROW();
		case 516:
			return this.ms_EV_TALK_AUTO();
		case 513:
			return this.ms_EV_TALK_POS();
		case 514:
			return this.ms_EV_TALK_LINE_SPACE();
		case 515:
			return this.ms_EV_TALK_LINE_WIDTH();
		case 517:
			return this.ms_EV_TEXT_SHADOW();
		case 518:
			return this.ms_EV_LOAD_ANIME();
		case 519:
		{
			int objectNum = this.readEvent(2);
			int x = this.readEvent(2);
			int y = this.readEvent(2);
			int animeNum = this.readEvent(2);
			bool deadEndFlag = this.readEvent(1) != 0;
			return this.ms_EV_ON_ANIME(objectNum, x, y, animeNum, deadEndFlag);
		}
		case 537:
		{
			int objectNum = this.readEvent(2);
			int x = this.readEvent(2);
			int y = this.readEvent(2);
			int spd = this.readEvent(2);
			return this.ms_EV_MOVE_ANIME(objectNum, x, y, spd);
		}
		case 538:
		{
			int objectNum = this.readEvent(2);
			int action = this.readEvent(2);
			return this.ms_EV_ACTION_ANIME(objectNum, action);
		}
		case 539:
		{
			int objectNum = this.readEvent(2);
			int action = this.readEvent(2);
			return this.ms_EV_CHANGE_ACTION_ANIME(objectNum, action);
		}
		case 520:
		{
			int objectNum = this.readEvent(2);
			return this.ms_EV_OFF_ANIME(objectNum);
		}
		case 521:
		{
			int objectNum = this.readEvent(2);
			return this.ms_EV_DEL_ANIME(objectNum);
		}
		case 522:
			return this.ms_EV_SET_MALTI_TALK();
		case 523:
		{
			int bgnum = this.readEvent(1);
			string bgName = this.readEventString();
			return this.ms_EV_SET_BG(bgnum, bgName);
		}
		case 524:
			return this.ms_EV_MOVE_BG();
		case 525:
			return this.ms_EV_SCALE_BG();
		case 526:
			return this.ms_EV_DISPAREA_BG();
		case 527:
			return this.ms_EV_LOAD_FACE();
		case 528:
			// The fourth operand is read only to move past it, because ms_EV_ON_FACE uses three.
			this.ex[0] = this.readEvent(2);
			this.ex[1] = this.readEvent(2);
			this.ex[2] = this.readEvent(2);
			this.ex[3] = this.readEvent(2);
			return this.ms_EV_ON_FACE(this.ex[0], this.ex[1], this.ex[2]);
		case 529:
			return this.ms_EV_OFF_FACE();
		case 530:
			return this.ms_EV_DEL_FACE();
		case 531:
			return this.ms_EV_MOVE_FACE();
		case 532:
			this.ex[0] = this.readEvent(2);
			this.ex[1] = this.readEvent(2);
			this.ex[2] = this.readEvent(2);
			return this.ms_EV_CHANGE_FACE(this.ex[0], this.ex[1], this.ex[2]);
		case 533:
			return this.ms_EV_SCALE_FACE();
		case 534:
			return this.ms_EV_ALPHA_FACE();
		case 535:
			return this.ms_EV_RENAME_FACE();
		case 536:
			return this.ms_EV_FLIP_FACE();
		case 504:
		{
			int senum = this.readEvent(2);
			return this.ms_EV_PLAY_SE(senum);
		}
		case 505:
		{
			string bgmName = this.readEventString();
			int volmaxtime = this.readEvent(2);
			return this.ms_EV_PLAY_BGM(bgmName, volmaxtime);
		}
		case 506:
			return this.ms_EV_STOP_BGM();
		case 507:
			return this.ms_EV_CHANGE_VOLUME();
		case 540:
			return this.ms_EV_SET_TELOP();
		case 541:
			return this.ms_EV_ROLL_TELOP();
		default:
			return this.gameOriEvent(nowEvent);
		}
	}
	/// <summary>
	/// Call before drawing the scene. drawAfter must follow in the same frame to reset the origin
	/// and the color filter.
	/// </summary>
	public virtual void drawBefore()
	{
		if (this.quakeLevel > 0)
		{
			// The shake ends once quakeTimer reaches the table's frame count. Otherwise the origin
			// moves by this frame's offset pair.
			if (this.quakeData[this.quakeLevel][0] <= this.quakeTimer)
			{
				this.quakeLevel = 0;
				this.quakeTimer = 0;
			}
			else
			{
				this.g.setOrigin(this.quakeData[this.quakeLevel][this.quakeTimer * 2 + 1], this.quakeData[this.quakeLevel][this.quakeTimer * 2 + 2]);
				this.quakeTimer++;
			}
		}
		if (this.nowDisplayMode == 1)
		{
			// Display mode 1 multiplies colors by (0.7, 0.58, 0.43) for everything drawn until
			// drawAfter restores (1, 1, 1).
			this.g.colorFilter(0.7f, 0.58f, 0.43f);
		}
		this.FlasFadFlag = false;
		// Tests the slot after the current one, (flashColorNum + 1) & 1. With colors (3, 5) and
		// flashColorNum 0, it tests 5, and drawAfter then paints 3.
		if (this.flashTimer >= 0)
		{
			int nextColor = this.flashColor[this.flashColorNum + 1 & 1];
			if (nextColor >= 0)
			{
				this.FlasFadFlag = true;
			}
		}
	}
	/// <summary>
	/// Paints overlays in a fixed order: restore the filter and origin, then the flash, the
	/// built-in fade, the subclass fade, and blackout last. Resetting the origin first keeps the
	/// overlays free of the quake offset, and painting blackout last keeps a finished cover on top.
	/// </summary>
	public virtual void drawAfter()
	{
		if (this.nowDisplayMode == 1)
		{
			this.g.colorFilter(1f, 1f, 1f);
		}
		this.g.setOrigin(0, 0);
		// flashTimer counts down even on frames that paint nothing, so a flash started with time 4
		// lasts five frames (4 through 0) before reaching -1.
		if (this.flashTimer >= 0)
		{
			if (this.FlasFadFlag)
			{
				// The post-increment alternates the colors: with (3, 5) the frames paint 3, 5, 3,
				// 5, 3 at alpha 200.
				int color = this.flashColor[this.flashColorNum++ & 1];
				this.setColor(color, 200);
				this.g.fillAll();
			}
			this.flashTimer--;
		}
		this.fadProc();
		this.checkCustomFad();
		if (this.isBlackOut)
		{
			this.setColor(this.fadColor, 255);
			this.g.fillAll();
		}
	}
	/// <summary>
	/// Subclass hook called every frame after fadProc and before the blackout fill.
	/// </summary>
	protected abstract void checkCustomFad();
	/// <summary>
	/// color is a palette index, not an RGB value.
	/// </summary>
	public virtual void setColor(int color, int alpha)
	{
		this.g.setColor(this.sysColor[color][0], this.sysColor[color][1], this.sysColor[color][2], alpha);
	}
	/// <summary>
	/// Levels must be 0–4, the rows of quakeData.
	/// </summary>
	public virtual bool ms_EV_QUAKE()
	{
		this.quakeLevel = this.readEvent(2);
		this.quakeTimer = 0;
		return false;
	}
	public virtual bool ms_EV_FAD()
	{
		int type = this.readEvent(2);
		int color = this.readEvent(2);
		return this.ms_EV_FAD(type, color);
	}
	/// <summary>
	/// Starts the fade at frame 0. fadProc advances it from drawAfter.
	/// </summary>
	public virtual bool ms_EV_FAD(int type, int color)
	{
		this.fadType = type;
		this.fadTimer = 0;
		this.fadColor = color;
		return true;
	}
	/// <summary>
	/// Runs one frame of the selected transition. Odd types from 3 finish by setting isBlackOut so
	/// the screen stays covered; even types finish uncovered. Each running frame clears isBlackOut
	/// first so the full cover does not hide the transition. Types 3, 4 and 7–14 last fadSpeed
	/// frames, types 5 and 6 last fadSpeed*3, and the wipes 15–22 last fadSpeed*2.
	/// </summary>
	private void fadProc()
	{
		switch (this.fadType)
		{
		case 0:
			break;
		case 1:
			this.isBlackOut = true;
			this.fadFinish();
			break;
		case 2:
			this.isBlackOut = false;
			this.fadFinish();
			break;
		case 3:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			// Alpha climbs linearly: with fadSpeed 4 it is 0, 64, 128, 192, and the fifth frame
			// finishes with the cover on.
			this.setColor(this.fadColor, 256 * this.fadTimer / this.fadSpeed);
			this.g.fillAll();
			this.fadTimer++;
			break;
		case 4:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				break;
			}
			// Mirror of type 3: with fadSpeed 4 the alpha passed is 256, 192, 128, 64, and then
			// the fade finishes uncovered.
			this.setColor(this.fadColor, 256 - 256 * this.fadTimer / this.fadSpeed);
			this.g.fillAll();
			this.fadTimer++;
			break;
		case 5:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 3)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 256 * this.fadTimer / (this.fadSpeed * 3));
			this.g.fillAll();
			this.fadTimer++;
			break;
		case 6:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 3)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 256 - 256 * this.fadTimer / (this.fadSpeed * 3));
			this.g.fillAll();
			this.fadTimer++;
			break;
		case 7:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Vertical blinds with a period of fadSpeed*2 pixels. Each stripe is centred at
			// i*period+4 and widens by 2 pixels a frame, so with fadSpeed 4 the widths are 0, 2,
			// 4, 6 before the cover takes over. Only whole periods that fit in screenWidth are
			// drawn.
			for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(i * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgX, -this.g.orgY, this.fadTimer * 2, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 8:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
			{
				// Reverse of type 7: with fadSpeed 4 the stripes start 6 pixels wide at i*period+3
				// and narrow by 2 a frame, down to 0 on the fourth frame.
				this.g.fillRect(i * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgX, -this.g.orgY, this.fadSpeed * 2 - 2 - this.fadTimer * 2, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 9:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			for (int i = 0; i < this.g.screenHeight / (this.fadSpeed * 2); i++)
			{
				// The blinds of type 7, turned horizontal and stepping down the screen height.
				this.g.fillRect(-this.g.orgX, i * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgY, this.g.screenWidth, this.fadTimer * 2);
			}
			this.fadTimer++;
			break;
		case 10:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			for (int i = 0; i < this.g.screenHeight / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(-this.g.orgX, i * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgY, this.g.screenWidth, this.fadSpeed * 2 - 2 - this.fadTimer * 2);
			}
			this.fadTimer++;
			break;
		case 11:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Types 11 and 12 draw both the vertical and the horizontal blinds of 7/8 and 9/10 in
			// one frame.
			for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(i * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgX, -this.g.orgY, this.fadTimer * 2, this.g.screenHeight);
			}
			for (int i = 0; i < this.g.screenHeight / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(-this.g.orgX, i * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgY, this.g.screenWidth, this.fadTimer * 2);
			}
			this.fadTimer++;
			break;
		case 12:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(i * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgX, -this.g.orgY, this.fadSpeed * 2 - 2 - this.fadTimer * 2, this.g.screenHeight);
			}
			for (int i = 0; i < this.g.screenHeight / (this.fadSpeed * 2); i++)
			{
				this.g.fillRect(-this.g.orgX, i * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgY, this.g.screenWidth, this.fadSpeed * 2 - 2 - this.fadTimer * 2);
			}
			this.fadTimer++;
			break;
		case 13:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Grid form: one square per cell grows (type 13) or shrinks (type 14) by the same rule
			// as the stripes.
			for (int j = 0; j < this.g.screenHeight / (this.fadSpeed * 2); j++)
			{
				for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
				{
					this.g.fillRect(i * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgX, j * (this.fadSpeed * 2) + 4 - this.fadTimer - this.g.orgY, this.fadTimer * 2, this.fadTimer * 2);
				}
			}
			this.fadTimer++;
			break;
		case 14:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			for (int j = 0; j < this.g.screenHeight / (this.fadSpeed * 2); j++)
			{
				for (int i = 0; i < this.g.screenWidth / (this.fadSpeed * 2); i++)
				{
					this.g.fillRect(i * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgX, j * (this.fadSpeed * 2) + 3 + this.fadTimer - this.g.orgY, this.fadSpeed * 2 - 2 - this.fadTimer * 2, this.fadSpeed * 2 - 2 - this.fadTimer * 2);
				}
			}
			this.fadTimer++;
			break;
		case 15:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Left-to-right wipe. The solid part grows to screenWidth*fadTimer/(fadSpeed*2) and is
			// followed by seven 8-pixel strips. Their alpha falls as 256*(8-i)/8, that is 224, 192
			// … 32, giving a soft leading edge.
			this.g.fillRect(-this.g.orgX, -this.g.orgY, this.g.screenWidth * this.fadTimer / (this.fadSpeed * 2), this.g.screenHeight);
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX + (float)this.g.screenWidth * this.fadTimer / (this.fadSpeed * 2) + (i - 1) * 8, -this.g.orgY, 8f, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 16:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			// Uses fadTimer+1 so the solid part reaches zero width on the last frame. With
			// fadSpeed 4 the fraction goes from 7/8 down to 0/8.
			this.g.fillRect(-this.g.orgX, -this.g.orgY, this.g.screenWidth * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2), this.g.screenHeight);
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX + (float)this.g.screenWidth * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2) + (i - 1) * 8, -this.g.orgY, 8f, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 17:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Types 17 and 18 wipe from the right edge. Their soft strips sit to the left of the
			// solid part, i*8 pixels before its edge.
			this.g.fillRect(-this.g.orgX + this.g.screenWidth - (float)this.g.screenWidth * this.fadTimer / (this.fadSpeed * 2), -this.g.orgY, (float)this.g.screenWidth * this.fadTimer / (this.fadSpeed * 2), this.g.screenHeight);
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX + this.g.screenWidth - (float)this.g.screenWidth * this.fadTimer / (this.fadSpeed * 2) - i * 8f, -this.g.orgY, 8f, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 18:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			this.g.fillRect(-this.g.orgX + this.g.screenWidth - (float)this.g.screenWidth * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2), -this.g.orgY, (float)this.g.screenWidth * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2), this.g.screenHeight);
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX + this.g.screenWidth - (float)this.g.screenWidth * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2) - i * 8f, -this.g.orgY, 8f, this.g.screenHeight);
			}
			this.fadTimer++;
			break;
		case 19:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			// Types 19–22 repeat the wipes vertically: 19 and 20 from the top, 21 and 22 from the
			// bottom.
			this.g.fillRect(-this.g.orgX, -this.g.orgY, this.g.screenWidth, this.g.screenHeight * this.fadTimer / (this.fadSpeed * 2));
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX, -this.g.orgY + (float)this.g.screenHeight * this.fadTimer / (this.fadSpeed * 2) + (i - 1) * 8, this.g.screenWidth, 8f);
			}
			this.fadTimer++;
			break;
		case 20:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			this.g.fillRect(-this.g.orgX, -this.g.orgY, this.g.screenWidth, this.g.screenHeight * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2));
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX, -this.g.orgY + (float)this.g.screenHeight * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2) + (i - 1) * 8, this.g.screenWidth, 8f);
			}
			this.fadTimer++;
			break;
		case 21:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				this.isBlackOut = true;
				break;
			}
			this.setColor(this.fadColor, 255);
			this.g.fillRect(-this.g.orgX, -this.g.orgY + this.g.screenHeight - (float)this.g.screenHeight * this.fadTimer / (this.fadSpeed * 2), this.g.screenWidth, (float)this.g.screenHeight * this.fadTimer / (this.fadSpeed * 2));
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX, -this.g.orgY + this.g.screenHeight - (float)this.g.screenHeight * this.fadTimer / (this.fadSpeed * 2) - i * 8f, this.g.screenWidth, 8f);
			}
			this.fadTimer++;
			break;
		case 22:
			this.isBlackOut = false;
			if (this.fadTimer >= this.fadSpeed * 2)
			{
				this.fadFinish();
				break;
			}
			this.setColor(this.fadColor, 255);
			this.g.fillRect(-this.g.orgX, -this.g.orgY + this.g.screenHeight - (float)this.g.screenHeight * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2), this.g.screenWidth, (float)this.g.screenHeight * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2));
			for (int i = 1; i < 8; i++)
			{
				this.setColor(this.fadColor, 256 * (8 - i) / 8);
				this.g.fillRect(-this.g.orgX, -this.g.orgY + this.g.screenHeight - (float)this.g.screenHeight * (this.fadSpeed * 2 - (this.fadTimer + 1)) / (this.fadSpeed * 2) - i * 8f, this.g.screenWidth, 8f);
			}
			this.fadTimer++;
			break;
		}
		// Restores full alpha after the partial-alpha fills above so later drawing is unaffected.
		this.g.setAlpha(255);
	}
	/// <summary>
	/// Returns to idle; fadTimer -1 marks that no fade is running.
	/// </summary>
	protected void fadFinish()
	{
		this.fadType = 0;
		this.fadTimer = -1;
	}
	/// <summary>
	/// Both colors are palette indexes. time is where the countdown starts, so the flash runs
	/// time+1 frames.
	/// </summary>
	public virtual bool ms_EV_FLASH(int color1, int color2, int time)
	{
		this.flashColor[0] = color1;
		this.flashColor[1] = color2;
		this.flashTimer = time;
		this.flashColorNum = 0;
		return false;
	}
	public virtual bool ms_EV_VIBRATION(int fcount)
	{
		return false;
	}
	public virtual bool ms_EV_PLAY_SE(int senum)
	{
		BelraLor_Audio.Instance.PlaySE(senum);
		return false;
	}
	/// <summary>
	/// Operand-reading form. gameEvent reads the same two operands inline for code 505.
	/// </summary>
	public virtual bool ms_EV_PLAY_BGM()
	{
		string bgmName = this.readEventString();
		int volmaxtime = this.readEvent(2);
		return this.ms_EV_PLAY_BGM(bgmName, volmaxtime);
	}
	/// <summary>
	/// NowPlayMusic gates the whole command: when it returns false, nothing is played or stopped.
	/// Otherwise the result of Strcmp(bgmName, string.Empty) chooses between StopBGM and
	/// PlayBGMFadIn.
	/// </summary>
	public virtual bool ms_EV_PLAY_BGM(string bgmName, int volmaxtime)
	{
		if (!BelraLor_Audio.Instance.NowPlayMusic(bgmName))
		{
			return false;
		}
		if (!this.Strcmp(bgmName, string.Empty))
		{
			BelraLor_Audio.Instance.StopBGM();
		}
		else
		{
			BelraLor_Audio.Instance.PlayBGMFadIn(bgmName, volmaxtime);
		}
		return false;
	}
	public virtual bool ms_EV_STOP_BGM()
	{
		int fadeTime = this.readEvent(2);
		BelraLor_Audio.Instance.StopBGMFadOut(fadeTime);
		return false;
	}
	public virtual bool ms_EV_CHANGE_VOLUME()
	{
		int volume = this.readEvent(2);
		int nowTime = this.readEvent(2);
		BelraLor_Audio.Instance.SetBGMVolumeVolume(volume, nowTime);
		return false;
	}
	public virtual bool ms_EV_DISP_MODE(int displayMode)
	{
		this.nowDisplayMode = displayMode;
		return false;
	}
	public virtual bool ms_EV_TALK_SOUND(int _talkSoundKind, int _talkSound)
	{
		this.talkSoundKind = _talkSoundKind;
		this.talkSound = _talkSound;
		return false;
	}
	public virtual bool ms_EV_TALK_MODE(int _talkMode)
	{
		this.talkMode = _talkMode;
		return false;
	}
	/// <summary>
	/// Raises zero or negative speeds to 1, the value fastInit2 starts with.
	/// </summary>
	public virtual bool ms_EV_TALK_SPEED()
	{
		this.talkSpeed = this.readEvent(2);
		if (this.talkSpeed <= 0)
		{
			this.talkSpeed = 1;
		}
		return false;
	}
	/// <summary>
	/// Reads either one operand or four. A negative red (65535 arrives as -1) turns the shadow off
	/// and stops reading. Otherwise green, blue and alpha follow, and a shadow offset of (1, 1) is
	/// set.
	/// </summary>
	public virtual bool ms_EV_TEXT_SHADOW()
	{
		int red = (short)this.readEvent(2);
		if (red < 0)
		{
			this.adMes.setShadow(0, 0, 0);
			return false;
		}
		int green = (short)this.readEvent(2);
		int blue = (short)this.readEvent(2);
		int alpha = (short)this.readEvent(2);
		int color = this.g.getColorOfRGBA(red, green, blue, alpha);
		this.adMes.setShadow(color, 1, 1);
		return false;
	}
	/// <summary>
	/// Creates and configures an object slot without loading its image. Loading happens in
	/// loadObject, or lazily in ms_EV_ON_ANIME.
	/// </summary>
	public virtual void createObject(int objectNum, string dataName, int dataNumber, string imageName, int imageNumber)
	{
		this.aObject[objectNum] = new BelraLor_Animation();
		this.aObject[objectNum].fastInit2();
		this.aObject[objectNum].setLoadData(dataName, dataNumber, imageName, imageNumber);
	}
	public virtual void loadObject(int objectNum)
	{
		this.aObject[objectNum].load(this.gSys, this.tempResDev);
	}
	public virtual void releaseObject(int objectNum)
	{
		if (this.aObject[objectNum] == null)
		{
			return;
		}
		this.aObject[objectNum].release();
	}
	/// <summary>
	/// Empty slots are ignored, and the image is loaded on first show. deadEndFlag chooses
	/// setAnime(animeNum, 0) with deadEnd set, or a looping setAnimeLoop. Either way the object
	/// becomes active and visible, which mainDraw requires.
	/// </summary>
	public virtual bool ms_EV_ON_ANIME(int objectNum, int x, int y, int animeNum, bool deadEndFlag)
	{
		if (this.aObject[objectNum] == null)
		{
			return false;
		}
		if (this.aObject[objectNum].getImage() == null)
		{
			this.loadObject(objectNum);
		}
		this.aObject[objectNum].setPosition(x, y);
		if (deadEndFlag)
		{
			this.aObject[objectNum].setAnime(animeNum, 0);
			this.aObject[objectNum].deadEnd = true;
		}
		else
		{
			this.aObject[objectNum].setAnimeLoop(animeNum);
			this.aObject[objectNum].deadEnd = false;
		}
		this.aObject[objectNum].active = true;
		this.aObject[objectNum].disp = true;
		return false;
	}
	public virtual bool ms_EV_MOVE_ANIME(int objectNum, int x, int y, int spd)
	{
		this.aObject[objectNum].move(x, y, spd);
		return false;
	}
	public virtual bool ms_EV_ACTION_ANIME(int objectNum, int action)
	{
		this.aObject[objectNum].setAnime(action, 10);
		return false;
	}
	public virtual bool ms_EV_CHANGE_ACTION_ANIME(int objectNum, int action)
	{
		this.aObject[objectNum].setAnimeLoop(action);
		return false;
	}
	/// <summary>
	/// Clears both active and disp, which mainDraw and DrawObjct test together.
	/// </summary>
	public virtual bool ms_EV_OFF_ANIME(int objectNum)
	{
		if (this.aObject[objectNum].getImage() == null)
		{
			this.loadObject(objectNum);
		}
		this.aObject[objectNum].active = false;
		this.aObject[objectNum].disp = false;
		return false;
	}
	/// <summary>
	/// Creates a bare object if the slot is empty and loads its image if it is missing.
	/// </summary>
	public virtual bool ms_EV_LOAD_ANIME()
	{
		int objectNum = this.readEvent(2);
		if (this.aObject[objectNum] == null)
		{
			this.aObject[objectNum] = new BelraLor_Animation();
		}
		if (this.aObject[objectNum].getImage() == null)
		{
			this.loadObject(objectNum);
		}
		return false;
	}
	/// <summary>
	/// releaseObject ignores empty slots and leaves the object in aObject.
	/// </summary>
	public virtual bool ms_EV_DEL_ANIME(int objectNum)
	{
		this.releaseObject(objectNum);
		return false;
	}
	public virtual bool ms_EV_TALK_ROW()
	{
		this.adMes.setRowMax(this.readEvent(2));
		return false;
	}
	public virtual bool ms_EV_TALK_POS()
	{
		int type = this.readEvent(2);
		int x = this.readEvent(2);
		int y = this.readEvent(2);
		this.adMes.setPosition(type, x, y);
		return false;
	}
	public virtual bool ms_EV_TALK_LINE_SPACE()
	{
		this.adMes.setLineSize(this.readEvent(2));
		return false;
	}
	public virtual bool ms_EV_TALK_LINE_WIDTH()
	{
		this.adMes.setLineSizeMax(this.readEvent(2));
		return false;
	}
	/// <summary>
	/// Converts milliseconds to frames. At 30 fps a frame is 33.3 ms, so 1000 gives 30 frames. 10
	/// gives 0, which is raised to 1, so a nonzero request never disables auto-advance; 0 turns it
	/// off.
	/// </summary>
	public virtual bool ms_EV_TALK_AUTO()
	{
		float milliseconds = this.readEvent(2);
		this.autoNextTime = (int)(milliseconds / (1000f / this.gSys.fps));
		if (milliseconds == 0f)
		{
			this.autoNextTime = 0;
		}
		else if (this.autoNextTime == 0)
		{
			this.autoNextTime = 1;
		}
		return false;
	}
	public virtual bool ms_EV_SET_MALTI_TALK()
	{
		this.adMes.setBackTalk(this.readEvent(2));
		return false;
	}
	/// <summary>
	/// If the slot holds a name and Strcmp(current, new) is true, that image is released and the
	/// slot emptied, which also stops bgDraw from reaching higher layers. When Strcmp(bgName,
	/// string.Empty) is false, the method returns there. Otherwise the image is loaded only into an
	/// empty slot. The source region is reset to the whole image and scrolling stops, but the
	/// destination keeps whatever ms_EV_DISPAREA_BG last set, which is zero until then.
	/// </summary>
	public virtual bool ms_EV_SET_BG(int bgnum, string bgName)
	{
		if (this.nowBGName[bgnum] != null && this.Strcmp(this.nowBGName[bgnum], bgName))
		{
			this.bgImage[bgnum].release();
			this.bgImage[bgnum] = null;
			this.nowBGName[bgnum] = null;
		}
		if (!this.Strcmp(bgName, string.Empty))
		{
			return false;
		}
		if (this.nowBGName[bgnum] == null)
		{
			this.bgImage[bgnum] = this.gSys.createResIDImage(bgName);
			this.nowBGName[bgnum] = bgName;
		}
		this.bgX[bgnum] = 0;
		this.bgY[bgnum] = 0;
		this.bgW[bgnum] = this.bgImage[bgnum].bg.width;
		this.bgH[bgnum] = this.bgImage[bgnum].bg.height;
		this.bgVx[bgnum] = 0;
		this.bgVy[bgnum] = 0;
		this.bgVAddX[bgnum] = 0;
		this.bgVAddY[bgnum] = 0;
		return false;
	}
	/// <summary>
	/// Speeds are in tenths of a pixel per frame, as bgDraw applies them. The accumulated fraction
	/// is not reset.
	/// </summary>
	public virtual bool ms_EV_MOVE_BG()
	{
		int bgnum = this.readEvent(1);
		this.bgVx[bgnum] = this.readEvent(2);
		this.bgVy[bgnum] = this.readEvent(2);
		return false;
	}
	/// <summary>
	/// Sets the source region in image pixels. bgDraw clamps it back inside the image.
	/// </summary>
	public virtual bool ms_EV_SCALE_BG()
	{
		int bgnum = this.readEvent(1);
		this.bgX[bgnum] = this.readEvent(2);
		this.bgY[bgnum] = this.readEvent(2);
		this.bgW[bgnum] = this.readEvent(2);
		this.bgH[bgnum] = this.readEvent(2);
		return false;
	}
	private bool ms_EV_DISPAREA_BG()
	{
		int bgnum = this.readEvent(1);
		this.bgDx[bgnum] = this.readEvent(2);
		this.bgDy[bgnum] = this.readEvent(2);
		this.bgDw[bgnum] = this.readEvent(2);
		this.bgDh[bgnum] = this.readEvent(2);
		return false;
	}
	public virtual bool ms_EV_LOAD_FACE()
	{
		int cnum = this.readEvent(2);
		this.loadCharacter(cnum);
		return false;
	}
	/// <summary>
	/// pos indexes facePos, so setFacePos must have filled that slot. The character is loaded first
	/// if its base image is missing.
	/// </summary>
	public virtual bool ms_EV_ON_FACE(int charnum, int pos, int face)
	{
		if (this.exFace[charnum].baseImage == null)
		{
			this.loadCharacter(charnum);
		}
		this.exFace[charnum].dispOn(this.gSys, this.facePos[pos][0], this.facePos[pos][1], this.facePos[pos][2]);
		this.exFace[charnum].changeFace(face);
		return false;
	}
	public virtual bool ms_EV_ON_FACE()
	{
		this.ex[0] = this.readEvent(2);
		this.ex[1] = this.readEvent(2);
		this.ex[2] = this.readEvent(2);
		this.ex[3] = this.readEvent(2);
		return this.ms_EV_ON_FACE(this.ex[0], this.ex[1], this.ex[2]);
	}
	public virtual void loadCharacter(int cnum)
	{
		this.exFace[cnum].load(this.gSys);
	}
	/// <summary>
	/// The three-argument form anchors at left/top.
	/// </summary>
	public virtual void setFacePos(int num, int x, int y)
	{
		this.facePos[num][0] = x;
		this.facePos[num][1] = y;
		this.facePos[num][2] = this.g.LEFT | this.g.TOP;
	}
	public virtual void setFacePos(int num, int x, int y, int flag)
	{
		this.facePos[num][0] = x;
		this.facePos[num][1] = y;
		this.facePos[num][2] = flag;
	}
	/// <summary>
	/// Reads and discards the second operand to keep the stream aligned.
	/// </summary>
	public virtual bool ms_EV_OFF_FACE()
	{
		int charnum = this.readEvent(2);
		this.exFace[charnum].active = false;
		this.readEvent(2);
		return false;
	}
	public virtual bool ms_EV_DEL_FACE()
	{
		int charnum = this.readEvent(2);
		this.exFace[charnum].active = false;
		this.exFace[charnum].release(this.gSys);
		return false;
	}
	public virtual bool ms_EV_MOVE_FACE()
	{
		int charnum = this.readEvent(2);
		int pos = this.readEvent(2);
		this.exFace[charnum].movePosition(this.facePos[pos][0], this.facePos[pos][1], this.facePos[pos][2], this.readEvent(2));
		return false;
	}
	public virtual bool ms_EV_CHANGE_FACE(int charnum, int eye, int mouth)
	{
		this.exFace[charnum].changeFace(eye, mouth);
		return false;
	}
	public virtual bool ms_EV_SCALE_FACE()
	{
		int charnum = this.readEvent(2);
		int scale = this.readEvent(2);
		int count = this.readEvent(2);
		// Converts percent to a factor: 150 becomes 1.5f. count is passed through unchanged.
		this.exFace[charnum].changeScale(scale / 100f, count);
		return false;
	}
	public virtual bool ms_EV_ALPHA_FACE()
	{
		int charnum = this.readEvent(2);
		int percent = this.readEvent(2);
		int count = this.readEvent(2);
		this.exFace[charnum].changeAlpha(percent, count);
		return false;
	}
	public virtual bool ms_EV_RENAME_FACE()
	{
		int charnum = this.readEvent(2);
		string faceName = this.readEventString();
		this.exFace[charnum].changeFaceName(faceName);
		return false;
	}
	public virtual bool ms_EV_FLIP_FACE()
	{
		int charnum = this.readEvent(2);
		int dir = this.readEvent(2);
		this.exFace[charnum].changeFlip(dir);
		return false;
	}
	/// <summary>
	/// Records which event slot issued the message before the base handler runs, so mainProc and
	/// PlayAllEvent can flag that slot.
	/// </summary>
	public override bool ms_EV_TALK()
	{
		this.messagePlayEventer = this.playingNumber;
		return base.ms_EV_TALK();
	}
	/// <summary>
	/// Reads up to count strings into telopstring from index 0 and stops early when Strcmp(value,
	/// "■") is false. The number stored becomes the telop length. count must not exceed 100, the
	/// size of telopstring. Strings beyond the new length are left as they were.
	/// </summary>
	public virtual bool ms_EV_SET_TELOP()
	{
		int count = this.readEvent(2);
		string value = string.Empty;
		int i;
		for (i = 0; i < count; i++)
		{
			value = this.readEventString();
			if (!this.Strcmp(value, "■"))
			{
				break;
			}
			this.SetTelop(i, value);
		}
		this.InitTelop(i);
		return false;
	}
	/// <summary>
	/// While Roll_Telop returns 1, moves the playing event's read position back two places so the
	/// script comes back to this command. Once it returns 0, the script continues.
	/// </summary>
	public virtual bool ms_EV_ROLL_TELOP()
	{
		if (this.Roll_Telop() == 1)
		{
			this.readPosition[this.playingNumber] -= 2;
		}
		return true;
	}
	/// <summary>
	/// Clears all 100 strings and slots. InitTelop does not clear strings.
	/// </summary>
	public virtual void InitTelopMes()
	{
		for (int i = 0; i < 100; i++)
		{
			this.telopstring[i] = null;
			this.telopData[i][0] = 0;
			this.telopData[i][1] = 0;
		}
	}
	public virtual void SetTelop(int num, string str)
	{
		this.telopstring[num] = str;
	}
	/// <summary>
	/// Marks every slot free and turns drawing on. Ages are left as they were until a slot is
	/// reused.
	/// </summary>
	public virtual void InitTelop(int length)
	{
		this.telopCount = 0;
		this.telopLength = length;
		this.telopTimer = 0;
		for (int i = 0; i < 100; i++)
		{
			this.telopData[i][0] = -1;
		}
		this.telopDrawFlag = true;
	}
	/// <summary>
	/// Advances one step per call, or eight while anywhere on the screen is touched. Once
	/// telopTimer reaches 0, the next line takes the first free slot with age 19. Lines launch 20
	/// steps apart, and the last one is followed by a wait of 230. Every step ages active slots by
	/// one and frees a slot when its age passes 200, so a line lives 181 steps after its launch
	/// step. After the last launch, 231 steps pass before the method returns 0 and hides the telop.
	/// </summary>
	public virtual int Roll_Telop()
	{
		int result = 1;
		int steps = 1;
		if (this.gSys.checkTouchRect(0, 0, this.g.baseWidth, this.g.baseHeight))
		{
			steps = 8;
		}
		for (int i = 0; i < steps; i++)
		{
			if (this.telopCount < this.telopLength)
			{
				if (this.telopTimer <= 0)
				{
					for (int j = 0; j < 100; j++)
					{
						if (this.telopData[j][0] < 0)
						{
							this.telopData[j][0] = (short)this.telopCount;
							this.telopData[j][1] = 19;
							this.telopCount++;
							if (this.telopCount == this.telopLength)
							{
								this.telopTimer = 230;
							}
							else
							{
								this.telopTimer = 20;
							}
							break;
						}
					}
				}
			}
			else if (this.telopTimer < 0)
			{
				result = 0;
				this.telopDrawFlag = false;
			}
			this.telopTimer--;
			for (int j = 0; j < 100; j++)
			{
				if (this.telopData[j][0] >= 0)
				{
					this.telopData[j][1]++;
					if ((this.telopData[j][1] & 255) > 200)
					{
						this.telopData[j][0] = -1;
					}
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Clears the screen to black and draws each active line twice: a gray copy 2 pixels lower,
	/// under a white one. The y position is (260 - age) * 2, so a line starts at 480 at age 20 and
	/// rises 2 pixels per step to 120 at age 200. Brightness is level/12: it is 2 at ages 20–24,
	/// steps through 4, 6, 8 and 10 to 12 from age 45, and falls again from age 183. Level 6 gives
	/// white 127 and a shadow of 48.
	/// </summary>
	public virtual void drawTelop()
	{
		if (!this.telopDrawFlag)
		{
			return;
		}
		this.g.setColor(0, 0, 0);
		this.g.fillAll();
		for (int i = 0; i < 100; i++)
		{
			if (this.telopData[i][0] >= 0)
			{
				int level = 12;
				if (this.telopData[i][1] >= 208 || this.telopData[i][1] < 20)
				{
					level = 0;
				}
				else if (this.telopData[i][1] >= 203 || this.telopData[i][1] < 25)
				{
					level = 2;
				}
				else if (this.telopData[i][1] >= 198 || this.telopData[i][1] < 30)
				{
					level = 4;
				}
				else if (this.telopData[i][1] >= 193 || this.telopData[i][1] < 35)
				{
					level = 6;
				}
				else if (this.telopData[i][1] >= 188 || this.telopData[i][1] < 40)
				{
					level = 8;
				}
				else if (this.telopData[i][1] >= 183 || this.telopData[i][1] < 45)
				{
					level = 10;
				}
				this.g.setColor(96 * level / 12, 96 * level / 12, 96 * level / 12);
				this.g.drawString(this.telopstring[this.telopData[i][0]], this.g.baseWidth / 2, (220 - (this.telopData[i][1] & 255) + 1 + 40) * 2, this.g.HCENTER | this.g.TOP);
				this.g.setColor(255 * level / 12, 255 * level / 12, 255 * level / 12);
				this.g.drawString(this.telopstring[this.telopData[i][0]], this.g.baseWidth / 2, (220 - (this.telopData[i][1] & 255) + 40) * 2, this.g.HCENTER | this.g.TOP);
			}
		}
	}
	/// <summary>
	/// Hides every face without releasing it. Null slots are skipped.
	/// </summary>
	public bool ms_EV_OFF_FACE_ALL()
	{
		for (int i = 0; i < this.exFace.Length; i++)
		{
			if (this.exFace[i] != null)
			{
				this.exFace[i].active = false;
			}
		}
		return false;
	}
	/// <summary>
	/// The same script step as at the start of mainProc. Returns playAll's result, or 0 while a
	/// list is waiting.
	/// </summary>
	public int PlayAllEvent()
	{
		int result = 0;
		if (this.activeList < 0)
		{
			int skipFlags = 0;
			if (this.adMes.isActive)
			{
				skipFlags |= 1 << this.messagePlayEventer;
			}
			result = this.playAll(skipFlags);
		}
		return result;
	}
	/// <summary>
	/// With MessageProc, ListProc and FaceProc, this repeats mainProc's steps one at a time. Called
	/// in that order after PlayAllEvent, they behave like mainProc.
	/// </summary>
	public void MoveObject()
	{
		for (int i = 0; i < this.aObject.Length; i++)
		{
			if (this.aObject[i] != null)
			{
				this.aObject[i].proc();
			}
		}
	}
	/// <summary>
	/// Same auto-advance and talk-sound logic as mainProc. &amp;&amp; binds tighter than ||, so the
	/// condition groups the same way.
	/// </summary>
	public void MessageProc(bool messageNext)
	{
		if (this.autoNextTime > 0)
		{
			this.autoNextCount++;
			if (this.autoNextCount >= this.autoNextTime)
			{
				this.autoNextCount = 0;
				this.autoNext = true;
			}
			else
			{
				this.autoNext = false;
			}
		}
		else
		{
			this.autoNext = false;
		}
		this.adMes.messageProc(this.talkSpeed, messageNext, this.autoNext);
		if (this.talkSound >= 0 && (this.talkSoundKind == 1 && this.adMes.talkingNow || (this.talkSoundKind == 0 && this.adMes.isTalkStart())))
		{
			BelraLor_Audio.Instance.PlaySE(this.talkSound);
		}
	}
	public void ListProc()
	{
		if (this.activeList >= 0)
		{
			int selected = -1;
			if (selected < 0)
			{
				selected = this.sList[this.activeList].checkExTouchSelect(this.gSys);
			}
			if (selected < 0)
			{
				selected = this.sList[this.activeList].checkTouchSelect(this.gSys);
			}
			if (selected >= 0)
			{
				this.selectedList(selected);
			}
		}
		if (this.sList != null)
		{
			for (int i = 0; i < this.sList.Length; i++)
			{
				if (this.sList[i] != null)
				{
					this.sList[i].proc(this.gSys);
				}
			}
		}
	}
	public void FaceProc()
	{
		for (int i = 0; i < this.exFace.Length; i++)
		{
			if (this.exFace[i] != null)
			{
				bool actFlag = false;
				if (this.adMes.isActive && this.adMes.talkingNow && this.adMes.title != null && !this.Strcmp(this.adMes.title, this.exFace[i].faceName))
				{
					actFlag = true;
				}
				this.exFace[i].math(this.gSys, actFlag);
			}
		}
	}
	/// <summary>
	/// DrawObjct, DrawFace, DrawMessage and DrawList are mainDraw split up. Calling them in that
	/// order gives the same layering.
	/// </summary>
	public void DrawObjct()
	{
		for (int i = 0; i < this.aObject.Length; i++)
		{
			if (this.aObject[i] != null)
			{
				if (this.aObject[i].disp)
				{
					if (this.aObject[i].active)
					{
						this.aObject[i].DrawAnimetion(this.g, 0, 0);
					}
				}
			}
		}
	}
	public void DrawFace()
	{
		for (int i = 0; i < this.exFace.Length; i++)
		{
			if (this.exFace[i] != null)
			{
				this.exFace[i].draw(this.g);
			}
		}
	}
	public void DrawMessage()
	{
		this.adMes.drawMessage();
	}
	public void DrawList()
	{
		if (this.sList != null)
		{
			for (int i = 0; i < this.sList.Length; i++)
			{
				if (this.sList[i] != null)
				{
					this.sList[i].draw();
				}
			}
		}
	}
	/// <summary>
	/// Reflects the last drawBefore, so it is only current between drawBefore and drawAfter of the
	/// same frame.
	/// </summary>
	public bool CheckFlasFlag()
	{
		return this.FlasFadFlag;
	}
}
