/*
 * Abstract scrollable grid of selectable items for touch menus, drawn through subclass hooks.
 * Items live in parallel jagged arrays indexed by item number (names, name positions, integer
 * data, active flags) and are laid out row by row in `column` columns. `row` rows are visible from
 * dispRow, plus a pixel offset movedY for smooth scrolling. Each frame, proc(gSys) reads touches
 * to drag the list, drag the scroll thumb or page along the track, checkTouchSelect reports a
 * pushed item, and draw renders the visible cells and any extra buttons. fastInit or setInit must
 * run before items are entered, since they allocate the arrays.
 */
using UnityEngine;
using System;

public abstract class BelraLor_SelectList {
	
	
	/// <summary>
	/// Scroll tuning: the per-frame speed decay factor, the speed below which inertia stops and
	/// snapping starts, the pixels per frame of the snap, and the overscroll allowed in pixels at
	/// either end.
	/// </summary>
	public float slowDownRate;
	public float minSpeed;
	public int slipSpeed;
	public int edgeMovePoint;
	
	public bool isActive;
	public bool isDisp;

	
	protected int pointX;
	protected int pointY;
	protected int buttonWidth;
	protected int buttonHeight;
	protected int wSpace;
	protected int hSpace;
	protected int row;
	protected int column;
	protected int listWidth;
	protected int listHeight;
	protected int rowHeight;
	protected int pinchWidth;
	/// <summary>
	/// Index of the first visible row; together with movedY it gives the scroll position.
	/// </summary>
	protected int dispRow;
	protected int allRow;
	protected int cursorX;
	protected int cursorY;
	private int drawStyle;
	private int style;
	private int listID;
	private int itemNumber;
	private int itemMaxNumber;
	private int nameNumber;
	private String[][] name_f;
	private int[][] namePosX;
	private int[][] namePosFlag;
	private int dataNumber;
	private int[][] data;
	private int[] dataX;
	private int[] dataY;
	private bool[] aFlag;
	private String[] exName;
	private int exItemNumber;
	
	public bool cancelPermit;
	private bool touchNow;
	public bool keySelect;
	
	private int[][] exRect;
	public bool[] exLight;
	private int[] exData;

	/// <summary>
	/// Index of a scratch slot past the capacity; it holds an item while sortItem shifts or
	/// changeItem swaps.
	/// </summary>
	private int TEMP_DATA;

	public const int DRAW_STYLE_BUTTON = 0;
	public const int DRAW_STYLE_LIST = 1;
	
	/// <summary>
	/// Touch pointer index (taken from gSys.ctPP) dragging the scroll thumb, or -1 when none;
	/// pinchY is the thumb top relative to pointY during that drag.
	/// </summary>
	private int pinchDrugger;
	private int pinchY;
	
	/// <summary>
	/// Touch pointer holding the scroll track for paging, or -1. pageUpDown is 1 when the press was
	/// above the thumb centre and 2 when below; pageDrugTimer counts the frames held.
	/// </summary>
	private int pageDrugger;
	private int pageUpDown;
	private int pageDrugTimer;
	
	private float moveSpeed;
	/// <summary>
	/// Sub-row pixel scroll offset; positive values shift cells up, showing part of the row after
	/// the last visible one.
	/// </summary>
	private int movedY;
	/// <summary>
	/// Last sampled touch y during a list drag; -100 marks that no sample has been taken yet.
	/// </summary>
	private int drugOldY;
	
	public const int COMMAND_CANCEL = 999;
	
	private int drawNumNow;
	protected int listDrawback;

	private const int ID_MAX = 100;

	/// <summary>
	/// Rendering hooks called by draw: for each group, first the Under call, then one call per
	/// visible cell, then the Upper call.
	/// </summary>
	public abstract void drawButtonUnder(int x, int y, int w, int h);
	public abstract void drawButton(int drawnum, string[] names, int[] posX, int[] posFlag, int x, int y, int w, int h, bool touchFlag);
	public abstract void drawButtonUpper(int x, int y, int w, int h);
	public abstract void drawListUnder(int x, int y, int w, int h);
	public abstract void drawList(int drawnum, string[] names, int[] posX, int[] posFlag, int x, int y, int w, int h, bool touchFlag);
	public abstract void drawListUpper(int x, int y, int w, int h);
	public abstract void drawExUnder(int x, int y, int w, int h);
	public abstract void drawEx(int drawnum, string _exName, int x, int y, int w, int h, bool touchFlag);
	public abstract void drawExUpper(int x, int y, int w, int h);

	
	protected BelraLor_SelectList() {
	}
	
	public void fastInit() {
	}
	
	/// <summary>
	/// Sets the default scroll tuning and clears touch and drag state, then allocates storage
	/// through setInit.
	/// </summary>
	public void fastInit(int itemMaxNumber, int nameNumber, int dataNumber) {
		this.slowDownRate = 0.7f;
		this.minSpeed = 4.0f;
		this.slipSpeed = 3;
		this.edgeMovePoint = 3;
		this.touchNow = false;
		this.keySelect = false;
		this.pinchDrugger = -1;
		this.pageDrugger = -1;
		this.pageUpDown = 0;
		this.pageDrugTimer = 0;
		this.moveSpeed = 0f;
		this.drugOldY = -100;
		
		setInit(itemMaxNumber, nameNumber, dataNumber);
	}

	public virtual void setInit(int itemMaxNumber, int nameNumber, int dataNumber) {
		release();

		this.itemMaxNumber = itemMaxNumber;
		this.TEMP_DATA = itemMaxNumber+1;
		this.nameNumber = nameNumber;
		this.dataNumber = dataNumber;
		
		// Two slots beyond capacity: index itemMaxNumber can be read by deleteItem's shift when
		// the list is full, and TEMP_DATA is scratch.
		this.name_f = new String[itemMaxNumber+2][];
		this.namePosX = new int[itemMaxNumber+2][];
		this.namePosFlag = new int[itemMaxNumber+2][];
		this.data = new int[itemMaxNumber+2][];
		
		for(int i=0;i<itemMaxNumber+2;i++) {
			this.name_f[i] = new String[nameNumber];
			this.namePosX[i] = new int[nameNumber];
			this.namePosFlag[i] = new int[nameNumber];
			this.data[i] = new int[dataNumber];
		}
		
		this.dataX = new int[itemMaxNumber+2];
		this.dataY = new int[itemMaxNumber+2];
		this.aFlag = new bool[itemMaxNumber+2];

		this.exRect = null;
		this.exItemNumber = 0;
		this.exLight = null;
		this.exData = null;
		
		this.itemNumber = 0;
		this.pointX = 0;
		this.pointY = 0;
		this.row = 3;
		this.column = 1;
		this.buttonWidth = 50;
		this.buttonHeight = 30;
		this.wSpace = 5;
		this.hSpace = 5;
		this.listID = -1;
		this.dispRow = 0;
		this.cursorX = 0;
		this.cursorY = 0;
		this.drawStyle = DRAW_STYLE_BUTTON;
		this.moveSpeed = 0;
		this.movedY = 0;
		this.drugOldY = -100;
		this.pinchWidth = 80;
		
		resetRect();
		
		this.isActive = false;
		this.isDisp = false;
		
		this.cancelPermit = false;
		this.touchNow = false;
		this.keySelect = false;
		
		this.style = 0;
		// Ceiling division for the number of rows; for example, 7 items in 3 columns give (7+2)/3
		// = 3. Here itemNumber is 0, so allRow is 0.
		this.allRow = (itemNumber + (column - 1)) / column;
	}

	public virtual void release() {
		this.name_f = null;
		this.data = null;
		this.dataX = null;
		this.dataY = null;
		this.nameNumber = 0;
		this.dataNumber = 0;
		this.exRect = null;
		this.exLight = null;
		this.exData = null;
		this.exItemNumber = 0;
	}
	
	public virtual void setPosition(int _x, int _y) {
		this.pointX = _x;
		this.pointY = _y;
	}
	
	public virtual void setSize(int _w, int _h) {
		this.buttonWidth = _w;
		this.buttonHeight = _h;
		
		resetRect();
	}
	
	public virtual void setSpace(int _w, int _h) {
		this.wSpace = _w;
		this.hSpace = _h;
		
		resetRect();
	}
	
	public virtual void setRowColumn(int row, int col) {
		this.row = row;
		this.column = col;
		resetRect();
		
		this.allRow = (itemNumber + (column - 1)) / column;
	}

	public virtual void setDrawStyle(int drawStyle) {
		this.drawStyle = drawStyle;
	}
	
	public virtual void setPinchWidth(int width) {
		this.pinchWidth = width;
	}
	
	/// <summary>
	/// Derives the overall list size from cell size and gaps, with no trailing gap. For example, 3
	/// rows of height 30 with hSpace 5 give 35*3-5 = 100, and rowHeight 35.
	/// </summary>
	private void resetRect() {
		this.listWidth = (buttonWidth + wSpace) * column - wSpace;
		this.listHeight = (buttonHeight + hSpace) * row - hSpace;
		rowHeight = buttonHeight + hSpace;
	}

	public virtual void setStyle(int _style) {
		this.style = _style;
	}

	public virtual int getStyel() {
		return this.style;
	}

	/// <summary>
	/// Resets the cursor and scroll when switching to a different list ID or when the ID is zero or
	/// negative, so reopening the same positive ID keeps the previous position. Returns false.
	/// </summary>
	public virtual bool setCursor(int listID, bool loadset) {
		if(this.listID != listID || listID <= 0) {
			this.cursorX = 0;
			this.cursorY = 0;
			this.dispRow = 0;
		}
		
		this.listID = listID;
		
		return false;
	}
	
	public virtual int getItemNumber() {
		return itemNumber;
	}
	
	public virtual bool setListID(int listID) {
		return setCursor(listID, false);
	}

	public virtual int getListID() {
		return this.listID;
	}

	/// <summary>
	/// A negative num appends after the last item. Only name slot 0 is written, dataX and dataY
	/// record the row and column of the index, and itemNumber rises by one on every accepted call.
	/// Returns the index used, or -1 at or past capacity.
	/// </summary>
	public virtual int entryItem(int num, String _name) {
		if(num < 0) {
			num = itemNumber;
		}
		if(num >= itemMaxNumber) {
			return -1;
		}
		
		this.name_f[num][0] = _name;
		this.dataX[num] = (num / column);
		this.dataY[num] = num % column;
		this.aFlag[num] = true;
		this.itemNumber++;
		
		this.allRow = (itemNumber + (column - 1)) / column;
		
		return num;
	}
	
	public virtual void setActiveFlag(int num, bool flag) {
		this.aFlag[num] = flag;
	}
	
	public virtual void setName(int num, int pos, String _name) {
		this.name_f[num][pos] = _name;
	}
	
	public virtual void setNamePos(int num, int pos, int x, int flag) {
		this.namePosX[num][pos] = x;
		this.namePosFlag[num][pos] = flag;
	}
	
	public virtual void setData(int num, int pos, int value) {
		this.data[num][pos] = value;
	}

	public virtual int getData(int num, int pos) {
		return this.data[num][pos];
	}

	/// <summary>
	/// Shifts every later item down by one, overwriting num, then pulls the cursor back onto the
	/// new last item if it now points past the end. Returns the new count.
	/// </summary>
	public virtual int deleteItem(int num) {
		if(itemNumber == 0) {
			return 0;
		}
		
		for(int i=num;i<itemNumber;i++) {
			copyData(i, i+1);
		}
		
		this.itemNumber--;
		this.allRow = (itemNumber + (column - 1)) / column;
		
		if(itemNumber > 0 && cursorX + cursorY * column >= itemNumber) {
			this.cursorX = (itemNumber - 1) % column;
			this.cursorY = (itemNumber - 1) / column;
		}
		
		return itemNumber;
	}
	
	private void copyData(int dnum, int snum) {
		for(int i=0;i<nameNumber;i++) {
			this.name_f[dnum][i] = this.name_f[snum][i];
			this.namePosX[dnum][i] = this.namePosX[snum][i];
			this.namePosFlag[dnum][i] = this.namePosFlag[snum][i];
		}
		for(int i=0;i<dataNumber;i++) {
			this.data[dnum][i] = this.data[snum][i];
		}
		this.aFlag[dnum] = this.aFlag[snum];
	}

	/// <summary>
	/// Shifts items from num onward up one slot to open a gap, then fills it through entryItem,
	/// which also increments the count.
	/// </summary>
	public virtual int insertItem(int num, String _name) {
		if(itemNumber >= itemMaxNumber) {
			return -1;
		}
		for(int i=itemNumber-1;i>=num;i--) {
			copyData(i+1, i);
		}
		
		return entryItem(num, _name);
	}

	/// <summary>
	/// Moves item snum to position dnum, shifting those in between by one. For example, snum 5 and
	/// dnum 2: item 5 is saved, then 4 is copied to 5, 3 to 4 and 2 to 3, and the saved item is
	/// written to 2.
	/// </summary>
	public virtual void sortItem(int dnum, int snum) {
		if(dnum == snum) return;
		
		copyData(TEMP_DATA, snum);
		if(dnum < snum) {
			for(int i=snum-1;i>=dnum;i--) {
				copyData(i+1, i);
			}
		}
		else {
			for(int i=snum; i<dnum ;i++) {
				copyData(i, i+1);
			}
		}
		copyData(dnum, TEMP_DATA);
	}
	
	/// <summary>
	/// Swaps two items through the scratch slot; returns false if either index is not below the
	/// count.
	/// </summary>
	public virtual bool changeItem(int numA, int numB) {
		if(numA >= itemNumber || numB >= itemNumber) {
			return false;
		}
		
		copyData(TEMP_DATA, numA);
		copyData(numA, numB);
		copyData(numB, TEMP_DATA);
		
		return true;
	}
	
	/// <summary>
	/// Replaces names with a new array holding name slot num of every item, and returns the count.
	/// </summary>
	public virtual int getNames(ref string[] names, int num) {
		names = new string[itemNumber];
		for(int i=0;i<itemNumber;i++) {
			names[i] = this.name_f[i][num];
		}
		return itemNumber;
	}
	
	public virtual int getDatas(ref int[] datas, int num) {
		datas = new int[itemNumber];
		for(int i=0;i<itemNumber;i++) {
			datas[i] = this.data[i][num];
		}
		return itemNumber;
	}
	
	/// <summary>
	/// Allocates the extra buttons that draw renders after the list and checkExTouchSelect
	/// hit-tests; each rect holds x, y, width and height.
	/// </summary>
	public virtual void setExItemNumber(int exItemNumber) {
		this.exItemNumber = exItemNumber;
		this.exName = new String[exItemNumber];
		this.exLight = new bool[exItemNumber];
		this.exData = new int[exItemNumber];
		this.exRect = new int[exItemNumber][];
		
		for(int i=0;i<exItemNumber;i++) {
			this.exRect[i] = new int[4];
		}
	}
	/// <summary>
	/// With no explicit value, getExData returns the button's own index.
	/// </summary>
	public virtual void entryExItem(int num, String itemName) {
		this.exName[num] = itemName;
		this.exData[num] = num;
	}
	
	public virtual void entryExItem(int num, String itemName, int data) {
		this.exName[num] = itemName;
		this.exData[num] = data;
	}

	public virtual void setExRect(int num, int x, int y, int w, int h) {
		this.exRect[num][0] = x;
		this.exRect[num][1] = y;
		this.exRect[num][2] = w;
		this.exRect[num][3] = h;
	}
	public virtual int getExData(int num) {
		return exData[num];
	}


	public virtual void startProc() {
		this.isActive = true;
		this.isDisp = true;
	}

	public virtual void endProc() {
		this.isActive = false;
	}

	public virtual void proc(BelraLor_GSystem gSys) {
		bool fDrug = false;
		
		switch(drawStyle) {
		case DRAW_STYLE_BUTTON:
		case DRAW_STYLE_LIST:
			// Starts a thumb drag when the list has more rows than are visible, no other drag is
			// running, and a touch begins on the thumb, which sits pinchWidth wide just right of
			// the list.
			if(allRow > row && pageDrugger < 0 && pinchDrugger < 0 && isActive == true && gSys.checkStartRect(pointX + listWidth, pointY + getPinchY(), pinchWidth, getPinchHeight())) {
				pinchDrugger = gSys.ctPP;
			}
			
			if(pinchDrugger >= 0) {
				if(gSys.ppTimer[pinchDrugger] != 0) {
					int pH = getPinchHeight();
					
					this.moveSpeed = 0;
					
					// Centres the thumb on the finger and clamps it to the track.
					pinchY = gSys.ppEy[pinchDrugger] - pH / 2 - pointY;
					if(pinchY < 0) pinchY = 0;
					if(pinchY > listHeight - pH) pinchY = listHeight - pH;
					
					// Maps the thumb position to a pixel offset across the scrollable height and
					// splits it into rows and a remainder. For example, allRow 10, row 3,
					// rowHeight 35 and listHeight 100 give a thumb height of 28, so pinchY 36
					// yields 245*36/72 = 122, which is dispRow 3 and movedY 17.
					int newPY = (buttonHeight + hSpace) * (allRow - row) * pinchY / (listHeight-pH);
					int newDispRow = newPY / (buttonHeight + hSpace);
					if(newDispRow != dispRow) {
						listMove(newDispRow - dispRow);
					}
					
					movedY = newPY % (buttonHeight + hSpace);
					
				}else{
					pinchDrugger = -1;
				}
			}
			
			// A touch elsewhere on the track starts paging toward the side of the thumb centre it
			// hit.
			if(allRow > row && pageDrugger < 0 && pinchDrugger < 0 && isActive == true && gSys.checkTouchRect(pointX + listWidth, pointY, pinchWidth, listHeight)) {
				
				int pY = getPinchY() + getPinchHeight()/2;
				
				pageDrugger = gSys.ctPP;
				if(gSys.ppEy[gSys.ctPP] < pY) {
					pageUpDown = 1;
				}else{
					pageUpDown = 2;
				}
				pageDrugTimer = 0;
			}
			
			if(pageDrugger >= 0) {
				if(gSys.ppTimer[pageDrugger] != 0) {
					
					// Pages once immediately, then every frame once held longer than half a
					// second's worth of frames, and only while the finger stays on the same side
					// of the thumb centre.
					if(pageDrugTimer == 0 || pageDrugTimer > (int)(gSys.fps * 0.5f)) {
						int pY = getPinchY() + getPinchHeight()/2;
						
						if(pageUpDown == 1) {
							if(gSys.ppEy[gSys.ctPP] < pY) {
								listMove( - row);
							}
						}else{
							if(gSys.ppEy[gSys.ctPP] > pY) {
								listMove(row);
							}
						}
					}
					
					this.pageDrugTimer++;
				}else{
					pageDrugger = -1;
				}
			}
			
			if(allRow > row && pageDrugger < 0 && pinchDrugger < 0 && isActive == true && gSys.checkStartRect(pointX, pointY, listWidth, listHeight)) {
				// The first frame of a drag seeds the previous y from gSys.ppOldY.
				if(this.drugOldY == -100) {
					this.drugOldY = gSys.ppOldY[gSys.ctPP];
				}
				
				// Speed is the upward finger movement since the last frame, so dragging up gives
				// positive speed and scrolls toward later rows.
				moveSpeed = this.drugOldY - gSys.ppEy[gSys.ctPP];
				this.drugOldY = gSys.ppEy[gSys.ctPP];
				
				fDrug = true;
			}else{
				this.drugOldY = -100;
			}

			// Whole rows of offset are applied through listMove. At either end, the leftover is
			// limited to edgeMovePoint pixels of overscroll, and the remainder always stays within
			// one row.
			movedY += (int)moveSpeed;
			if(movedY != 0) {
				if(listMove(movedY / rowHeight) == true) {
					if(dispRow == (itemNumber + column - 1) / column - row && movedY > edgeMovePoint) {
						movedY = edgeMovePoint;
					}
					if(dispRow == 0 && movedY < -edgeMovePoint) {
						movedY = -edgeMovePoint;
					}
				}
				movedY = movedY % rowHeight;
			}
			
			// After release, speed decays each frame. Once it is slow, the offset creeps slipSpeed
			// pixels per frame toward the nearer row edge. With rowHeight 35, movedY 20 gives
			// 55%35 = 20 > 17, so +3 toward 35, while movedY -20 gives 15, so -3 toward -35.
			if(fDrug == false) {
				moveSpeed *= slowDownRate;
				if(moveSpeed < minSpeed && moveSpeed > -(minSpeed)) {
					if(Math.Abs(movedY) < slipSpeed) {
						movedY = 0;
					}else {
						if((movedY + rowHeight) % rowHeight > rowHeight/2) {
							movedY += slipSpeed;
						}else{
							movedY -= slipSpeed;
						}
					}

					this.moveSpeed = 0;
				}
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Hit-tests only the visible cells; the touched active cell becomes the cursor and gets the
	/// touch highlight. An index is returned only when the list is nearly still, the cursor cell
	/// registers a push through gSys.checkPushRect, and the item is active; otherwise the result is
	/// -1.
	/// </summary>
	public virtual int checkTouchSelect(BelraLor_GSystem gSys) {
		if(this.isActive == false) {
			return -1;
		}
		
		switch(drawStyle) {
		case DRAW_STYLE_BUTTON:
		case DRAW_STYLE_LIST:
			
			for(int iCnt=dispRow*column;iCnt<dispRow*column+row*column;iCnt++) {
				UnityRect r = getRectData(iCnt);
				if(r == null) continue;
				
				if(aFlag[iCnt] == false) continue;
				
				if(gSys.checkTouchRect(r.left, r.top, r.width(), r.height())) {
					cursorX = iCnt % column;
					cursorY = iCnt / column;
					
					touchNow = true;
					break;
				}
			}
			if(Math.Abs(moveSpeed) < minSpeed) {
				UnityRect r = getRectData(cursorX + cursorY * column);
				if(r != null && gSys.checkPushRect(r.left, r.top, r.width(), r.height())) {
					int num = cursorX + cursorY * column;
					
					if(aFlag[num] == true) {
						return num;
					}
				}
			}
			break;
		}
		return -1;
	}
	
	public virtual int getCursorPos() {
		return cursorX + cursorY * column;
	}

	/// <summary>
	/// Clears all highlights, then lights each extra button being touched. A result of 2 also
	/// disables further touch and returns itemMaxNumber plus the button index, which keeps these
	/// IDs above every item index; if several buttons report 2, the last one wins.
	/// </summary>
	public virtual int checkExTouchSelect(BelraLor_GSystem gSys) {
		int push = -1;
		for (int i = 0; i < this.exItemNumber; i++) {
			this.exLight[i] = false;
		}
		
		for(int i=0;i<this.exItemNumber;i++) {
			int ret = gSys.checkTouchTapRect(this.exRect[i][0], this.exRect[i][1], this.exRect[i][2], this.exRect[i][3]);
			switch (ret) {
				case 2:
				push = itemMaxNumber + i;
				gSys.disableTouch();
				this.exLight[i] = true;
				break;
				
			case 1:
				this.exLight[i] = true;
				break;
				
			case 0:
				break;
			}
		}
		
		return push;
	}
	

	public virtual int checkExTouchSelect() {
		return -1;
	}

	/// <summary>
	/// Scrolls by count rows, clamped first to at least 0 and then to at most allRow minus row, and
	/// moves cursorY by the same amount so the cursor keeps its screen row. If that lands past the
	/// last item, the cursor goes up a row; below 0, it resets to the first item. Returns true at
	/// either end, which proc uses to limit overscroll.
	/// </summary>
	public virtual bool listMove(int count) {
		int oldDispRow = this.dispRow;
		this.dispRow = this.dispRow + count;
		
		if(this.dispRow < 0) this.dispRow = 0;
		if(this.dispRow > (itemNumber + column - 1) / column - row) this.dispRow = (itemNumber + column - 1) / column - row;
		
		cursorY += this.dispRow - oldDispRow;

		if(cursorY * column + cursorX >= this.itemNumber) {
			this.cursorY = this.cursorY - 1;
		}

		if(this.cursorY < 0) {
			this.cursorY = 0;
			this.cursorX = 0;
		}

		if(this.dispRow == 0 || this.dispRow == (this.itemNumber + this.column - 1) / this.column - this.row) {
			return true;
		}
		return false;
	}

	public virtual int getDrawingNumber() {
		return drawNumNow;
	}

	/// <summary>
	/// An extra row is drawn above when movedY is negative and below when it is positive, to fill
	/// the partly scrolled edge.
	/// </summary>
	public virtual void draw() {
		int iCnt,jCnt;
		int start = this.dispRow * this.column;
		int dStart = 0;
		int dEnd = this.row;
		if(movedY < 0) {
			dStart --;
		}else if(movedY > 0) {
			dEnd ++;
		}
		
		if(this.isDisp == false) {
			return;
		}
		
		switch(this.drawStyle) {
		case DRAW_STYLE_BUTTON:
			drawButtonUnder(this.pointX, this.pointY, this.listWidth, this.listHeight);
	
			for(jCnt=dStart;jCnt<dEnd;jCnt++) {
				for(iCnt=0;iCnt<this.column;iCnt++) {
					drawNumNow =  start + iCnt + jCnt * this.column;
					if(drawNumNow < 0 || drawNumNow >= this.itemNumber) continue;
					UnityRect place = getRectData(drawNumNow);
			
					// Button style highlights the cursor cell only while touchNow is set; list
					// style highlights it always.
					this.drawButton(drawNumNow, this.name_f[drawNumNow], this.namePosX[drawNumNow], this.namePosFlag[drawNumNow], place.left, place.top, place.width(), place.height(), 
							drawNumNow == this.cursorY * this.column + this.cursorX && this.touchNow == true);
				}
			}
			
			drawButtonUpper(this.pointX, this.pointY, (this.buttonWidth + this.wSpace) * this.column - this.wSpace, (this.buttonHeight + this.hSpace) * this.row - this.hSpace);
			break;
		case DRAW_STYLE_LIST:
			drawListUnder(this.pointX, this.pointY, this.listWidth, this.listHeight);
	
			for(jCnt=dStart;jCnt<dEnd;jCnt++) {
				for(iCnt=0;iCnt<this.column;iCnt++) {
					drawNumNow =  start + iCnt + jCnt * this.column;
					if(drawNumNow < 0 || drawNumNow >= this.itemNumber) continue;
					UnityRect place = getRectData(drawNumNow);
							
					this.drawList(drawNumNow, this.name_f[drawNumNow], this.namePosX[drawNumNow], this.namePosFlag[drawNumNow], place.left, place.top, place.width(), place.height(),
							drawNumNow == this.cursorY * this.column + this.cursorX);
				}
			}
			
			drawListUpper(this.pointX, this.pointY, (this.buttonWidth + this.wSpace) * this.column - this.wSpace, (this.buttonHeight + this.hSpace) * this.row - this.hSpace);
			break;
		}
		
		if(exItemNumber > 0) {
			for(iCnt=0;iCnt<exItemNumber;iCnt++) {
				UnityRect place = getRectExData(iCnt);

				drawExUnder(place.left, place.top, place.width(), place.height());

				drawEx(iCnt, exName[iCnt], place.left, place.top, place.width(), place.height(), exLight[iCnt]);

				drawExUpper(place.left, place.top, place.width(), place.height());
			}
		}
		
		// The touch highlight lasts one frame unless keySelect keeps it or checkTouchSelect sets
		// it again.
		touchNow = keySelect;
	}
	
	/// <summary>
	/// Cell position in screen pixels from its column, its row relative to dispRow, and movedY. For
	/// example, item 4 in one column with dispRow 2 and movedY 10 has top pointY + 35*2 - 10 =
	/// pointY + 60. Returns null outside 0 to itemNumber-1.
	/// </summary>
	public virtual UnityRect getRectData(int _inum) {
		if(_inum >= this.itemNumber || _inum < 0) {
			return null;
		}
		UnityRect r = new UnityRect();
		r.left = this.pointX + (this.buttonWidth + this.wSpace) * (_inum % this.column);
		r.top = this.pointY + (this.buttonHeight + this.hSpace) * (_inum / this.column - this.dispRow) - movedY;
		r.right = r.left + this.buttonWidth;
		r.bottom = r.top + this.buttonHeight;
		return r;
	}


	/// <summary>
	/// Thumb top: the finger-driven position while dragging, otherwise proportional to the scroll;
	/// for example, (100*3 + 17)/10 = 31.
	/// </summary>
	public virtual int getPinchY() {
		if(pinchDrugger >= 0) {
			return pinchY;
		}else{
			return (this.listHeight * this.dispRow + this.movedY) / this.allRow;
		}
	}
	
	/// <summary>
	/// Thumb height is listHeight scaled by the visible fraction of the content height; for
	/// example, 100*100/(35*10-5) = 28.
	/// </summary>
	public virtual int getPinchHeight() {
		return this.listHeight * this.listHeight / ((this.buttonHeight + this.hSpace) * this.allRow - this.hSpace);
	}

	public virtual UnityRect getRectExData(int _inum) {
		if(_inum >= this.exItemNumber || _inum < 0) {
			return null;
		}
		UnityRect r = new UnityRect();
		r.left = this.exRect[_inum][0];
		r.top = this.exRect[_inum][1];
		r.right = r.left + this.exRect[_inum][2];
		r.bottom = r.top + this.exRect[_inum][3];
		return r;
	}

	public virtual String getTargetName() {
		return this.name_f[this.cursorX + this.cursorY * this.column][0];
	}
	
	public virtual void setdrawBack(int _back) {
		this.listDrawback = _back;
	}

    public virtual bool getActiveFlag(int num) {
		return this.aFlag[num];
	}

	/// <summary>
	/// Sets pointX so the list is centred on _X, using listWidth from the latest size settings.
	/// </summary>
	public virtual void SetPotionCenter_X(int _X) {
		this.pointX = _X - this.listWidth / 2;
	}

	public virtual void ChangeexItemNumber(int num) {
		this.exItemNumber = num;
	}
	/// <summary>
	/// Number of cells visible at once.
	/// </summary>
	public virtual int WRow() {
		return this.row * this.column;
	}
}
