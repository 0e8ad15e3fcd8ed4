/*
 * Draws rectangles, text and image regions through Unity's immediate-mode GUI, so its calls belong
 * in OnGUI. Positions are given in a space baseWidth wide: toScreen adds the origin and scales by
 * Screen.width / baseWidth, while screenHeight is that space's height for the screen's aspect
 * ratio. Before each draw, the colour from setColor is multiplied by colorFilter and put into
 * GUI.color.
 */
using UnityEngine;

//--------------------------------------------------
//! 描画 : 基準サイズの座標で Unity の GUI に描く
//--------------------------------------------------
public class BelraLor_Graphics {
	/// <summary>
	/// These are anchor bits: HCENTER is checked before RIGHT and VCENTER before BOTTOM, and LEFT
	/// and TOP change nothing, since left/top is the default.
	/// </summary>
	public int HCENTER = 1;
	public int VCENTER = 2;
	public int LEFT = 4;
	public int RIGHT = 8;
	public int TOP = 16;
	public int BOTTOM = 32;

	public int baseWidth;
	public int baseHeight;
	public int screenWidth;
	public int screenHeight;
	public int orgX;
	public int orgY;
	public int fontSize = 24;

	private Color color = Color.white;
	private Color filter = Color.white;

	public BelraLor_Graphics(int baseWidth, int baseHeight) {
		this.baseWidth = baseWidth;
		this.baseHeight = baseHeight;
		this.screenWidth = baseWidth;
		// Example: a 1080x1920 screen with baseWidth 720 gives screenHeight 1280.
		this.screenHeight = Screen.height * baseWidth / Screen.width;
	}

	public void setOrigin(int x, int y) {
		this.orgX = x;
		this.orgY = y;
	}

	public void setColor(int r, int g, int b) {
		setColor(r, g, b, 255);
	}

	public void setColor(int r, int g, int b, int alpha) {
		this.color = new Color(r / 255f, g / 255f, b / 255f, (alpha > 255 ? 255 : alpha) / 255f);
	}

	public void setAlpha(int alpha) {
		this.color.a = (alpha > 255 ? 255 : alpha) / 255f;
	}

	public int getColorOfRGBA(int r, int g, int b, int a) {
		// Packs the colour as ARGB, so any alpha of 128 or more gives a negative int.
		return (a << 24) | (r << 16) | (g << 8) | b;
	}

	// 以降の描画色に掛ける
	public void colorFilter(float r, float g, float b) {
		this.filter = new Color(r, g, b);
	}

	private Rect toScreen(float x, float y, float w, float h) {
		// Example: baseWidth 720 on a 1080-wide screen gives a scale of 1.5, so (10, 20) lands at
		// (15, 30).
		float scale = (float)Screen.width / baseWidth;
		return new Rect((x + orgX) * scale, (y + orgY) * scale, w * scale, h * scale);
	}

	private void applyColor() {
		GUI.color = new Color(color.r * filter.r, color.g * filter.g, color.b * filter.b, color.a);
	}

	public void fillAll() {
		fillRect(-orgX, -orgY, screenWidth, screenHeight);
	}

	public void fillRect(int x, int y, int w, int h) {
		fillRect((float)x, (float)y, (float)w, (float)h);
	}

	public void fillRect(float x, float y, float w, float h) {
		applyColor();
		GUI.DrawTexture(toScreen(x, y, w, h), Texture2D.whiteTexture);
	}

	private float anchorX(float x, float w, int anchor) {
		if((anchor & HCENTER) != 0) return x - w / 2;
		if((anchor & RIGHT) != 0) return x - w;
		return x;
	}

	private float anchorY(float y, float h, int anchor) {
		if((anchor & VCENTER) != 0) return y - h / 2;
		if((anchor & BOTTOM) != 0) return y - h;
		return y;
	}

	public void drawString(string str, int x, int y, int anchor) {
		// The width assumes each character is fontSize wide; centred and right anchors rely on
		// this estimate.
		float w = str.Length * fontSize;
		applyColor();
		GUI.Label(toScreen(anchorX(x, w, anchor), anchorY(y, fontSize, anchor), w, fontSize), str);
	}

	// 画像の (sx, sy, sw, sh) を (dx, dy, dw, dh) に拡大縮小して描く
	public void drawScaleRegion(BelraLor_Image img, int sx, int sy, int sw, int sh, int dx, int dy, int dw, int dh, int anchor) {
		if(img == null || img.bg == null || img.bg.width == 0 || img.bg.height == 0) return;
		applyColor();
		// Texture coordinates run bottom-up, so the region's y is flipped: in a 256-high image, sy
		// 0 with sh 64 maps to v 0.75 to 1.
		Rect coords = new Rect((float)sx / img.bg.width, 1 - (float)(sy + sh) / img.bg.height, (float)sw / img.bg.width, (float)sh / img.bg.height);
		GUI.DrawTextureWithTexCoords(toScreen(anchorX(dx, dw, anchor), anchorY(dy, dh, anchor), dw, dh), img.bg, coords);
	}
}
