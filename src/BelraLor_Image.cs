/*
 * Wraps a texture loaded from resources; after release, drawScaleRegion skips the image.
 */
using UnityEngine;

//--------------------------------------------------
//! リソースから読み込んだ画像
//--------------------------------------------------
public class BelraLor_Image {
	public Texture2D bg;

	public BelraLor_Image(Texture2D tex) {
		this.bg = tex;
	}

	public void release() {
		this.bg = null;
	}
}
