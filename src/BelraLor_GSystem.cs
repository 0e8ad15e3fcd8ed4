/*
 * Shared helpers handed to the game code. It builds textures and sprites from PNG bytes stored as
 * TextAssets under Resources, packs boolean flags into int arrays, and reads and writes byte files
 * under the persistent data path. It also AES-CBC-encrypts those bytes, packs big-endian integers,
 * and tracks one mouse or touch pointer. touchProc must run once each frame before any check
 * method, because they read the state it leaves, and pushNow is true only in the frame the button
 * is released.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

//--------------------------------------------------
//! 共通システム : リソース画像、フラグ、データファイル、タッチ状態
//--------------------------------------------------
public class BelraLor_GSystem {

	// 保存データの暗号鍵
	private static readonly byte[] aesKey = { 0x20, 0x3D, 0x15, 0x33, 0x35, 0x55, 0x08, 0x26, 0x4F, 0x25, 0x3F, 0x57, 0x04, 0x60, 0x10, 0x45 };
	private static readonly byte[] aesIV = { 0x47, 0x53, 0x79, 0x73, 0x74, 0x65, 0x6D, 0x49, 0x56, 0x32, 0x30, 0x31, 0x35, 0x30, 0x34, 0x32 };

	// タッチ状態 (座標は画面左上からのピクセル)
	public int fps = 60;
	/// <summary>
	/// Each pp array has one slot, so ctPP can only be 0 without an out-of-range index.
	/// </summary>
	public int ctPP = 0;
	/// <summary>
	/// ppTimer counts the frames the button has been held (0 while up); ppEx and ppEy hold the
	/// latest position, and ppSx and ppSy hold where the press began.
	/// </summary>
	public int[] ppTimer = new int[1];
	public int[] ppEx = new int[1];
	public int[] ppEy = new int[1];
	public int[] ppOldY = new int[1];
	private int[] ppSx = new int[1];
	private int[] ppSy = new int[1];
	private bool pushNow;
	private bool touchDisable;

	public BelraLor_GSystem() {
	}

	//	リソースのPNG(TextAsset)から画像を作る
	private static Texture2D createResourceTexture(string path) {
		TextAsset ta = Resources.Load(path) as TextAsset;
		if(ta == null) {
			Debug.LogError("resource not found: " + path);
			return null;
		}
		// The 2x2 size is only a placeholder, because LoadImage resizes the texture to the decoded
		// PNG.
		Texture2D tex = new Texture2D(2, 2);
		tex.name = path;
		tex.LoadImage(ta.bytes);
		return tex;
	}

	/// <summary>
	/// type 0 : SpriteRenderer用(中心基準)、type 1 : UI Image用(左上基準)
	/// </summary>
	public static Sprite createResourceSprite(string path, int type) {
		Texture2D tex = createResourceTexture(path);
		if(tex == null) return null;
		// Sprite pivots are normalised from the bottom-left, so type 0 gives the centre (0.5, 0.5)
		// and any other type gives the top-left (0, 1).
		Vector2 pivot = (type == 0) ? Vector2.one * 0.5f : new Vector2(0, 1);
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), pivot);
	}

	public BelraLor_Image createResIDImage(string name) {
		return new BelraLor_Image(createResourceTexture(name));
	}

	//	フラグ no は ef[no/32] の no%32 ビット目
	public bool checkFlag(int[] ef, int no) {
		// Example: flag 37 is bit 5 of ef[1].
		return ((ef[no / 32] >> (no % 32)) & 1) != 0;
	}

	public bool flagOn(int[] ef, int no) {
		// flagOn and flagOFF both return the state the flag had before the change.
		bool old = checkFlag(ef, no);
		ef[no / 32] |= 1 << (no % 32);
		return old;
	}

	public bool flagOFF(int[] ef, int no) {
		bool old = checkFlag(ef, no);
		ef[no / 32] &= ~(1 << (no % 32));
		return old;
	}

	//	データファイル (Application.persistentDataPath)
	private string dataPath(string name) {
		return Path.Combine(Application.persistentDataPath, name);
	}

	public bool CheckDataFile(string name) {
		return File.Exists(dataPath(name));
	}

	public bool LoadDataFile(string name, byte[] buf, bool check) {
		if(!CheckDataFile(name)) return false;
		byte[] data = File.ReadAllBytes(dataPath(name));
		// A file longer than buf is cut to buf's length, and a shorter one leaves the rest of buf
		// unchanged; false comes back only when the file is absent.
		Array.Copy(data, buf, Math.Min(data.Length, buf.Length));
		return true;
	}

	public void SaveDataFile(string name, byte[] buf) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(dataPath(name), buf);
	}

	//	AES 暗号化(true) / 復号(false)。長さは16の倍数のまま変わらない
	public byte[] bytesToAESEncodeBytes(byte[] data, bool encode) {
		using(Aes aes = Aes.Create()) {
			aes.Key = aesKey;
			// With PaddingMode.None, data whose length is not a multiple of 16 throws instead of
			// being padded.
			if(encode) return aes.EncryptCbc(data, aesIV, PaddingMode.None);
			return aes.DecryptCbc(data, aesIV, PaddingMode.None);
		}
	}

	//	int を len バイト(ビッグエンディアン)で読み書き
	public void ConnectWrite(int value, byte[] buf, int idx, int len) {
		for(int i = 0; i < len; i++) {
			// Example: ConnectWrite(0x1234, buf, 0, 3) writes 00 12 34, and ConnectRead(buf, 0, 3)
			// gives 0x1234 back.
			buf[idx + i] = (byte)(value >> (8 * (len - 1 - i)));
		}
	}

	public int ConnectRead(byte[] buf, int idx, int len) {
		int value = 0;
		for(int i = 0; i < len; i++) {
			value = (value << 8) | buf[idx + i];
		}
		return value;
	}

	//	毎フレーム Input からタッチ状態を更新する
	public void touchProc() {
		int x = (int)Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom, so it is flipped to count from the top:
		// with a 1920-high screen, y 1900 becomes 20.
		int y = Screen.height - (int)Input.mousePosition.y;
		pushNow = false;
		if(Input.GetMouseButton(0)) {
			// The first held frame records the start point; later frames move the previous y into
			// ppOldY, so ppEy - ppOldY is the movement in the last frame.
			if(ppTimer[ctPP] == 0) {
				ppSx[ctPP] = x;
				ppSy[ctPP] = y;
				ppOldY[ctPP] = y;
			}else{
				ppOldY[ctPP] = ppEy[ctPP];
			}
			ppTimer[ctPP]++;
			ppEx[ctPP] = x;
			ppEy[ctPP] = y;
		}else{
			// A release counts as a push only if disableTouch was not called during the press;
			// touchDisable is cleared on release so the next press works.
			if(ppTimer[ctPP] > 0 && !touchDisable) {
				pushNow = true;
				ppEx[ctPP] = x;
				ppEy[ctPP] = y;
			}
			ppTimer[ctPP] = 0;
			touchDisable = false;
		}
	}

	private bool inRect(int px, int py, int x, int y, int w, int h) {
		return px >= x && px < x + w && py >= y && py < y + h;
	}

	public bool checkTouchRect(int x, int y, int w, int h) {
		return ppTimer[ctPP] > 0 && !touchDisable && inRect(ppEx[ctPP], ppEy[ctPP], x, y, w, h);
	}

	public bool checkStartRect(int x, int y, int w, int h) {
		return ppTimer[ctPP] > 0 && !touchDisable && inRect(ppSx[ctPP], ppSy[ctPP], x, y, w, h);
	}

	public bool checkPushRect(int x, int y, int w, int h) {
		return pushNow && inRect(ppEx[ctPP], ppEy[ctPP], x, y, w, h);
	}

	//	0 : なし、1 : 範囲内をタッチ中、2 : 範囲内で離した
	public int checkTouchTapRect(int x, int y, int w, int h) {
		// 2 comes only in the release frame, since ppTimer is already 0 then and checkTouchRect
		// fails.
		if(checkPushRect(x, y, w, h)) return 2;
		if(checkTouchRect(x, y, w, h)) return 1;
		return 0;
	}

	//	今のタッチを離すまで無効にする
	public void disableTouch() {
		// Until the button is released, the check methods fail and the release gives no push.
		touchDisable = true;
		pushNow = false;
	}

	public bool checkClick() {
		return pushNow;
	}
}
