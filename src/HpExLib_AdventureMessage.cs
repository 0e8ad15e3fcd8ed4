/*
 * A message window that types out one talk at a time. setMessage starts a message and, if one is
 * still open, moves it into a back log; messageProc advances the typing each frame. drawMessage,
 * called while drawing the GUI, shows the last backTalk logged messages plus the typed part of the
 * current one, wrapped and cut to the last rowMax rows. Closing the window clears the log.
 */
using System.Collections.Generic;

//--------------------------------------------------
//! アドベンチャーのメッセージウィンドウ
//--------------------------------------------------
public class HpExLib_AdventureMessage {
	public BelraLor_Graphics g;
	public bool isActive;
	public bool talkingNow;
	public string title;

	private string message = "";
	private int shownLength;
	private bool talkStart;
	/// <summary>
	/// talkStartNow holds talkStart for one messageProc call, so isTalkStart is true until the
	/// second messageProc after setMessage.
	/// </summary>
	private bool talkStartNow;
	private List<string> backLog = new List<string>();
	private int backTalk;
	private int posFlag;
	private int posX = 20;
	private int posY = 700;
	private int rowMax = 3;
	private int lineSize = 32;
	private int lineSizeMax = 20;
	private int shadowColor;
	private int shadowX;
	private int shadowY;

	public HpExLib_AdventureMessage(BelraLor_Graphics g) {
		this.g = g;
		this.posFlag = g.LEFT | g.TOP;
	}

	public void setMessage(string name, string text) {
		// Only an open message is logged; one that was already closed is dropped.
		if(isActive) backLog.Add(message);
		this.title = name;
		this.message = text;
		this.shownLength = 0;
		this.isActive = true;
		this.talkingNow = true;
		this.talkStart = true;
	}

	/// <summary>
	/// Shows speed more characters a frame. next while typing shows the rest at once; next or
	/// autoNext once all is shown closes the message.
	/// </summary>
	public void messageProc(int speed, bool next, bool autoNext) {
		talkStartNow = talkStart;
		talkStart = false;
		if(!isActive) return;
		if(talkingNow) {
			// Example: with speed 2 and a 5-character text, shownLength goes 2, 4, then 6, which
			// is clamped to 5 and ends the typing.
			shownLength = next ? message.Length : shownLength + speed;
			if(shownLength >= message.Length) {
				shownLength = message.Length;
				talkingNow = false;
			}
		}else if(next || autoNext) {
			isActive = false;
			backLog.Clear();
		}
	}

	public bool isTalkStart() {
		return talkStartNow;
	}

	public void setShadow(int color, int x, int y) {
		this.shadowColor = color;
		this.shadowX = x;
		this.shadowY = y;
	}

	public void setRowMax(int row) {
		this.rowMax = row;
	}

	public void setPosition(int flag, int x, int y) {
		this.posFlag = flag;
		this.posX = x;
		this.posY = y;
	}

	public void setLineSize(int size) {
		this.lineSize = size;
	}

	public void setLineSizeMax(int size) {
		this.lineSizeMax = size;
	}

	// 前の会話を何件まで残して表示するか
	public void setBackTalk(int number) {
		this.backTalk = number;
	}

	private List<string> wrap(string text) {
		List<string> lines = new List<string>();
		foreach(string part in text.Split('\n')) {
			// The i==0 test keeps an empty part as one empty line, so "ab\n\ncd" gives "ab", "",
			// "cd"; with lineSizeMax 20, a 45-character part gives lines of 20, 20 and 5.
			for(int i=0;i<part.Length || i==0;i+=lineSizeMax) {
				lines.Add(part.Substring(i, System.Math.Min(lineSizeMax, part.Length - i)));
			}
		}
		return lines;
	}

	public void drawMessage() {
		if(!isActive) return;
		List<string> lines = new List<string>();
		for(int i=System.Math.Max(0, backLog.Count - backTalk);i<backLog.Count;i++) {
			lines.AddRange(wrap(backLog[i]));
		}
		lines.AddRange(wrap(message.Substring(0, shownLength)));
		// Only the newest rowMax lines stay, so older logged text scrolls off first.
		if(lines.Count > rowMax) lines.RemoveRange(0, lines.Count - rowMax);

		g.setColor(0, 0, 0, 160);
		// The box is lineSizeMax characters wide and covers a title row above posY plus rowMax
		// text rows.
		g.fillRect(posX - 8, posY - lineSize - 8, lineSizeMax * g.fontSize + 16, lineSize * (rowMax + 1) + 16);
		if(title != null && title.Length > 0) {
			g.setColor(255, 255, 160);
			g.drawString(title, posX, posY - lineSize, posFlag);
		}
		for(int i=0;i<lines.Count;i++) {
			if(shadowX != 0 || shadowY != 0) {
				// shadowColor is unpacked as ARGB, like getColorOfRGBA; the shadow is drawn only
				// when it has a nonzero offset.
				g.setColor(shadowColor >> 16 & 255, shadowColor >> 8 & 255, shadowColor & 255, shadowColor >> 24 & 255);
				g.drawString(lines[i], posX + shadowX, posY + lineSize * i + shadowY, posFlag);
			}
			g.setColor(255, 255, 255);
			g.drawString(lines[i], posX, posY + lineSize * i, posFlag);
		}
	}
}
