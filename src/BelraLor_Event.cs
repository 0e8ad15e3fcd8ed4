using System.Text;

//--------------------------------------------------
//! イベントスクリプト再生
//
// A script is one byte array. Each event is a 2-byte code followed by its arguments: numbers are
// unsigned big-endian of the size the event reads, strings a 2-byte byte count and UTF-8 text.
// Every eventer reads from its own readPosition (-1 : stopped). Codes handled here:
//   0 END | 1 TALK name, text | 2 JUMP position(2) | 3 WAIT frames(2)
//   4 SELECT list(1), count(1), count x (item text, jump position(2))
// Every other code goes to gameEvent.
//--------------------------------------------------
public abstract class BelraLor_Event {
	public const int EV_END = 0;
	public const int EV_TALK = 1;
	public const int EV_JUMP = 2;
	public const int EV_WAIT = 3;
	public const int EV_SELECT = 4;

	public BelraLor_GSystem gSys;
	public BelraLor_SelectList[] sList;
	public int activeList;
	public int playingNumber;
	public int[] readPosition;
	public byte[] eventData;
	protected int[] t;
	protected int[] p;
	protected int[] ef;
	private int[] waitTimer;
	private int selectEventer;

	public abstract bool gameEvent(int nowEvent);
	// TALK : 会話を表示する
	public abstract void talkMessage(string name, string text);

	public void fastInit(BelraLor_GSystem gSys, int eventerNumber, int[] t, int[] p, int[] ef, BelraLor_SelectList[] sList) {
		this.gSys = gSys;
		this.t = t;
		this.p = p;
		this.ef = ef;
		this.sList = sList;
		this.activeList = -1;
		this.playingNumber = 0;
		this.readPosition = new int[eventerNumber];
		this.waitTimer = new int[eventerNumber];
		for(int i=0;i<eventerNumber;i++) {
			this.readPosition[i] = -1;
		}
	}

	public void startEvent(byte[] data, int eventer, int position) {
		this.eventData = data;
		this.readPosition[eventer] = position;
		this.waitTimer[eventer] = 0;
	}

	/// <summary>
	/// Plays each running eventer whose bit is not in skipFlags until an event yields or the eventer
	/// ends; returns how many eventers are still running.
	/// </summary>
	public int playAll(int skipFlags) {
		for(int i=0;i<readPosition.Length;i++) {
			if(readPosition[i] < 0 || (skipFlags & (1 << i)) != 0) continue;
			if(waitTimer[i] > 0) {
				waitTimer[i]--;
				continue;
			}
			playingNumber = i;
			while(readPosition[i] >= 0 && activeList < 0) {
				if(readPosition[i] + 2 > eventData.Length) {
					readPosition[i] = -1;
					break;
				}
				if(playEvent(readEvent(2))) break;
			}
		}
		int running = 0;
		for(int i=0;i<readPosition.Length;i++) {
			if(readPosition[i] >= 0) running++;
		}
		return running;
	}

	private bool playEvent(int nowEvent) {
		switch(nowEvent) {
		case EV_END:
			readPosition[playingNumber] = -1;
			return true;
		case EV_TALK:
			return ms_EV_TALK();
		case EV_JUMP:
			readPosition[playingNumber] = readEvent(2);
			return false;
		case EV_WAIT:
			waitTimer[playingNumber] = readEvent(2);
			return true;
		case EV_SELECT:
			return ms_EV_SELECT();
		default:
			return gameEvent(nowEvent);
		}
	}

	public int readEvent(int size) {
		int pos = readPosition[playingNumber];
		int value = 0;
		for(int i=0;i<size;i++) {
			value = (value << 8) | eventData[pos + i];
		}
		readPosition[playingNumber] = pos + size;
		return value;
	}

	public string readEventString() {
		int length = readEvent(2);
		int pos = readPosition[playingNumber];
		readPosition[playingNumber] = pos + length;
		return Encoding.UTF8.GetString(eventData, pos, length);
	}

	// 文字列が違えば true
	public bool Strcmp(string a, string b) {
		return string.CompareOrdinal(a, b) != 0;
	}

	public virtual bool ms_EV_TALK() {
		string name = readEventString();
		string text = readEventString();
		talkMessage(name, text);
		return true;
	}

	// 選択リストを開く。項目のジャンプ先はリストのデータ0に入る
	public virtual bool ms_EV_SELECT() {
		int list = readEvent(1);
		int count = readEvent(1);
		BelraLor_SelectList s = sList[list];
		while(s.getItemNumber() > 0) {
			s.deleteItem(0);
		}
		for(int i=0;i<count;i++) {
			s.entryItem(i, readEventString());
			s.setData(i, 0, readEvent(2));
		}
		s.setCursor(0, false);
		s.startProc();
		activeList = list;
		selectEventer = playingNumber;
		return true;
	}

	// 選んだ項目のジャンプ先へ
	public void setJumpNumber(int selectNumber) {
		if(selectNumber < sList[activeList].getItemNumber()) {
			readPosition[selectEventer] = sList[activeList].getData(selectNumber, 0);
		}
	}

	// 選んだ番号を t[リスト番号] に残す
	public void setSelected(int list, bool ex, int number) {
		t[list] = ex ? 1000 + number : number;
	}
}
