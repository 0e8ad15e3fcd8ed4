//--------------------------------------------------
//! 立ち絵(顔)。画像は同じ大きさのコマを並べたもの : 横が目、縦が口
//--------------------------------------------------
public class HpExLib_Face {
	public string faceName;
	public BelraLor_Image baseImage;
	public bool active;

	private string imageName;
	/// <summary>
	/// One frame of the sheet is cellWidth by cellHeight; eye picks its column and mouth its row.
	/// </summary>
	private int cellWidth;
	private int cellHeight;
	private int eye;
	private int mouth;
	private bool talking;
	private int talkTimer;
	private float x;
	private float y;
	private int flag;
	private float moveX;
	private float moveY;
	private int moveCount;
	private float scale = 1.0f;
	private float scaleAdd;
	private int scaleCount;
	/// <summary>
	/// Alpha is a percentage (0 to 100); draw converts it to 0 to 255.
	/// </summary>
	private float alpha = 100;
	private float alphaAdd;
	private int alphaCount;
	private int flip;

	public HpExLib_Face(string faceName, string imageName, int cellWidth, int cellHeight) {
		this.faceName = faceName;
		this.imageName = imageName;
		this.cellWidth = cellWidth;
		this.cellHeight = cellHeight;
	}

	public void load(BelraLor_GSystem gSys) {
		this.baseImage = gSys.createResIDImage(imageName);
	}

	public void release(BelraLor_GSystem gSys) {
		if(baseImage != null) baseImage.release();
		this.baseImage = null;
	}

	/// <summary>
	/// Resets any move or fade still running but keeps the scale and any scale change in progress.
	/// </summary>
	public void dispOn(BelraLor_GSystem gSys, int x, int y, int flag) {
		this.x = x;
		this.y = y;
		this.flag = flag;
		this.moveCount = 0;
		this.alpha = 100;
		this.alphaCount = 0;
		this.active = true;
	}

	public void changeFace(int face) {
		changeFace(face, 0);
	}

	public void changeFace(int eye, int mouth) {
		this.eye = eye;
		this.mouth = mouth;
	}

	// count フレームかけて移動
	public void movePosition(int x, int y, int flag, int count) {
		this.flag = flag;
		if(count <= 0) {
			this.x = x;
			this.y = y;
			this.moveCount = 0;
			return;
		}
		// Float steps: moving from 0 to 100 over 3 frames adds 33.33 in each of 3 math calls.
		this.moveX = (x - this.x) / count;
		this.moveY = (y - this.y) / count;
		this.moveCount = count;
	}

	public void changeScale(float scale, int count) {
		// A count of 0 or less is applied over one frame, unlike movePosition, which jumps at
		// once.
		this.scaleCount = count > 0 ? count : 1;
		this.scaleAdd = (scale - this.scale) / this.scaleCount;
	}

	public void changeAlpha(int percent, int count) {
		this.alphaCount = count > 0 ? count : 1;
		this.alphaAdd = (percent - this.alpha) / this.alphaCount;
	}

	public void changeFaceName(string name) {
		this.faceName = name;
	}

	// 0 : そのまま、1 : 左右反転
	public void changeFlip(int dir) {
		this.flip = dir;
	}

	/// <summary>
	/// Call once a frame: each pending move, scale or fade takes one step, and talkTimer counts
	/// frames of talking.
	/// </summary>
	public void math(BelraLor_GSystem gSys, bool talk) {
		if(moveCount > 0) {
			x += moveX;
			y += moveY;
			moveCount--;
		}
		if(scaleCount > 0) {
			scale += scaleAdd;
			scaleCount--;
		}
		if(alphaCount > 0) {
			alpha += alphaAdd;
			alphaCount--;
		}
		this.talking = talk;
		this.talkTimer = talk ? talkTimer + 1 : 0;
	}

	public void draw(BelraLor_Graphics g) {
		if(!active || baseImage == null) return;
		// 話している間は口を 4 フレームごとに開け閉めする
		int nowMouth = (talking && (talkTimer / 4) % 2 == 1) ? mouth + 1 : mouth;
		int w = (int)(cellWidth * scale);
		int h = (int)(cellHeight * scale);
		// setAlpha keeps the RGB of the last setColor; alpha is set back to 255 afterwards so
		// later draws are not faded.
		g.setAlpha((int)(alpha * 255 / 100));
		// When flipped, the width is negative and the drawing starts at x + w, so the mirrored
		// image covers the same box.
		g.drawScaleRegion(baseImage, eye * cellWidth, nowMouth * cellHeight, cellWidth, cellHeight, (int)x + (flip == 1 ? w : 0), (int)y, flip == 1 ? -w : w, h, flag);
		g.setAlpha(255);
	}
}
