/*
 * Fits a GUITexture's pixel inset from a 480x320 layout to the current screen. Start reads the
 * original inset, then resizes it. The object named "Background" is stretched over the whole
 * screen. Any other object is scaled by the width ratio and keeps its aspect ratio.
 */
using System;
using UnityEngine;

[Serializable]
public class ResizeGUI : MonoBehaviour
{
	public int imageWidth;

	public int imageHeight;

	public int imageX;

	public int imageY;

	public virtual void Start()
	{
		// A zero scale makes the pixel inset alone set the on-screen size.
		transform.localScale = new Vector3(0, 0, 0);
		imageWidth = (int)guiTexture.pixelInset.width;
		imageHeight = (int)guiTexture.pixelInset.height;
		imageX = (int)guiTexture.pixelInset.x;
		imageY = (int)guiTexture.pixelInset.y;
		if (name == "Background")
		{
			int bgWidth;
			bgWidth = Screen.width;
			Rect widthInset = guiTexture.pixelInset;
			widthInset.width = bgWidth;
			guiTexture.pixelInset = widthInset;
			int bgHeight;
			bgHeight = Screen.height;
			Rect heightInset = guiTexture.pixelInset;
			heightInset.height = bgHeight;
			guiTexture.pixelInset = heightInset;
			int bgX;
			// An x of minus half the width centres the background on the object's position.
			bgX = -Screen.width / 2;
			Rect xInset = guiTexture.pixelInset;
			xInset.x = bgX;
			guiTexture.pixelInset = xInset;
			int bgY;
			bgY = -Screen.height / 2;
			Rect yInset = guiTexture.pixelInset;
			yInset.y = bgY;
			guiTexture.pixelInset = yInset;
		}
		else
		{
			int newWidth;
			// Multiplies before the integer divide: a 960-pixel screen and imageWidth 100 give
			// 200.
			newWidth = Screen.width * imageWidth / 480;
			Rect widthInset = guiTexture.pixelInset;
			widthInset.width = newWidth;
			guiTexture.pixelInset = widthInset;
			float newHeight;
			// Height follows the new width, which keeps the aspect: 200 * 50 / 100 = 100.
			newHeight = guiTexture.pixelInset.width * imageHeight / imageWidth;
			Rect heightInset = guiTexture.pixelInset;
			heightInset.height = newHeight;
			guiTexture.pixelInset = heightInset;
			int posX;
			posX = Screen.width * imageX / 480;
			Rect xInset = guiTexture.pixelInset;
			xInset.x = posX;
			guiTexture.pixelInset = xInset;
			int posY;
			// Y scales against 320 and x against 480: a 640-pixel-tall screen and imageY 40 give
			// 80.
			posY = Screen.height * imageY / 320;
			Rect yInset = guiTexture.pixelInset;
			yInset.y = posY;
			guiTexture.pixelInset = yInset;
		}
	}
}
