/*
 * Plays frame animations cut from one horizontal strip image. load turns each line of a text
 * resource into a list of cel numbers. proc then moves the position toward its target and advances
 * the frame counter once per call, and DrawAnimetion draws the current cel at that position.
 * setAnime plays one sequence once, after which the object either switches off (deadEnd) or
 * returns to the sequence last given to setAnimeLoop. proc does nothing until active is set and
 * load has filled the sequence list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//--------------------------------------------------
//! アニメーションオブジェクト
// imageName : imageNumber コマを横に並べた画像
// dataName  : アニメーション１つにつき１行、コマ番号を空白区切り (無ければ全コマを順に)
// dataNumber: １コマの表示フレーム数
//--------------------------------------------------
public class BelraLor_Animation {
	public bool active;
	public bool disp;
	public bool deadEnd;

	private string dataName;
	private int dataNumber;
	private string imageName;
	private int imageNumber;
	private BelraLor_Image image;
	private List<int[]> anime = new List<int[]>();

	private int x;
	private int y;
	private int targetX;
	private int targetY;
	private int speed;
	private int loopAnime;
	private int nowAnime;
	private bool once;
	private int celTime;
	private int frame;
	private int timer;

	public BelraLor_Animation() {
		fastInit2();
	}

	public void fastInit2() {
		this.active = false;
		this.disp = false;
		this.deadEnd = false;
		this.frame = 0;
		this.timer = 0;
		this.speed = 0;
		this.dataNumber = 1;
		this.imageNumber = 1;
	}

	public void setLoadData(string dataName, int dataNumber, string imageName, int imageNumber) {
		this.dataName = dataName;
		// Counts of zero or below become 1, so celTime is never 0 and the strip width is never
		// divided by 0.
		this.dataNumber = dataNumber > 0 ? dataNumber : 1;
		this.imageName = imageName;
		this.imageNumber = imageNumber > 0 ? imageNumber : 1;
	}

	public void load(BelraLor_GSystem gSys, int tempResDev) {
		// Without an image name, load returns at once and keeps any earlier image and sequences.
		if(imageName == null) return;
		this.image = gSys.createResIDImage(imageName);
		this.anime.Clear();
		TextAsset data = dataName == null ? null : Resources.Load(dataName) as TextAsset;
		if(data != null) {
			// Each non-blank line becomes one sequence, so "0 1 2 1" gives {0, 1, 2, 1}. Trim
			// removes a trailing carriage return, but two spaces in a row leave an empty piece
			// that int.Parse rejects.
			foreach(string line in Encoding.UTF8.GetString(data.bytes).Split('\n')) {
				if(line.Trim().Length == 0) continue;
				string[] cels = line.Trim().Split(' ');
				int[] a = new int[cels.Length];
				for(int i=0;i<cels.Length;i++) a[i] = int.Parse(cels[i]);
				this.anime.Add(a);
			}
		}
		// With no data, one sequence runs over every cel in order: an imageNumber of 4 gives {0,
		// 1, 2, 3}.
		if(this.anime.Count == 0) {
			int[] a = new int[imageNumber];
			for(int i=0;i<imageNumber;i++) a[i] = i;
			this.anime.Add(a);
		}
	}

	public BelraLor_Image getImage() {
		return image;
	}

	public void release() {
		if(image != null) image.release();
		this.image = null;
		this.active = false;
		this.disp = false;
	}

	/// <summary>
	/// Resetting the target as well means a move in progress stops at the new position.
	/// </summary>
	public void setPosition(int x, int y) {
		this.x = x;
		this.y = y;
		this.targetX = x;
		this.targetY = y;
	}

	// １回だけ再生 (cel : １コマのフレーム数、0 ならデータの値)。終われば deadEnd で消え、そうでなければループに戻る
	public void setAnime(int num, int cel) {
		this.nowAnime = num;
		this.once = true;
		// A cel of 0 falls back to dataNumber, so setAnime(2, 0) with a dataNumber of 5 shows each
		// cel for 5 frames.
		this.celTime = cel > 0 ? cel : dataNumber;
		this.frame = 0;
		this.timer = 0;
	}

	public void setAnimeLoop(int num) {
		// This is the sequence that proc returns to after a one-shot ends without deadEnd.
		this.loopAnime = num;
		this.nowAnime = num;
		this.once = false;
		this.celTime = dataNumber;
		this.frame = 0;
		this.timer = 0;
	}

	// spd ドット/フレームで (x, y) へ
	public void move(int x, int y, int spd) {
		this.targetX = x;
		this.targetY = y;
		this.speed = spd;
	}

	/// <summary>
	/// Moves by speed and clamps at the target: from 10 toward 14 at speed 3 gives 13, then 14.
	/// </summary>
	private int step(int now, int target) {
		if(now < target) return (now + speed < target) ? now + speed : target;
		return (now - speed > target) ? now - speed : target;
	}

	public void proc() {
		if(!active || anime.Count == 0) return;
		if(speed > 0) {
			x = step(x, targetX);
			y = step(y, targetY);
		}
		// The timer counts calls. With a celTime of 3, the frame advances on every third proc.
		timer++;
		if(timer < celTime) return;
		timer = 0;
		frame++;
		// The sequence number wraps by the list size, so 5 with three sequences plays sequence 2.
		if(frame < anime[nowAnime % anime.Count].Length) return;
		if(!once) {
			frame = 0;
		}else if(deadEnd) {
			active = false;
			disp = false;
		}else{
			setAnimeLoop(loopAnime);
		}
	}

	public void DrawAnimetion(BelraLor_Graphics g, int ox, int oy) {
		if(image == null || image.bg == null || anime.Count == 0) return;
		int[] a = anime[nowAnime % anime.Count];
		// The frame is clamped to the last cel, because a finished deadEnd one-shot leaves frame
		// equal to the sequence length.
		int cel = a[frame < a.Length ? frame : a.Length - 1];
		// A strip 512 pixels wide with 4 cels gives w = 128, so cel 2 is read from x = 256. It is
		// drawn horizontally centred on x + ox, with its top at y + oy.
		int w = image.bg.width / imageNumber;
		g.drawScaleRegion(image, cel * w, 0, w, image.bg.height, x + ox, y + oy, w, image.bg.height, g.HCENTER | g.TOP);
	}
}
