/*
 * Stand-in for the SocialConnector plugin's native share sheet: prints what would be shared and
 * whether the image file exists.
 */
using System.IO;
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string imagePath)
		{
			string image = imagePath == null ? "no image" : imagePath + (File.Exists(imagePath) ? " (exists)" : " (missing)");
			Debug.Log("[share] " + text + " | url: " + (url ?? "none") + " | image: " + image);
		}
	}
}
