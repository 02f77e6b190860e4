/*
 * Helpers shared by the games: the overlap of rectangles, time as text, and text styling with
 * colours given as eight hex digits.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class ctl_utils {
	// the overlap of two rects, zero size when they don't meet
	public static Rect Intersect(Rect oA, Rect oB){
		float fX = Math.Max(oA.xMin, oB.xMin);
		float fY = Math.Max(oA.yMin, oB.yMin);
		float fW = Math.Min(oA.xMax, oB.xMax) - fX;
		float fH = Math.Min(oA.yMax, oB.yMax) - fY;
		// For example, (0,0,2,2) and (1,1,2,2) overlap in (1,1,1,1). Rectangles that do not meet
		// give zero size at the larger of the two minimum corners.
		if (fW <= 0 || fH <= 0){
			return new Rect(fX, fY, 0, 0);
		}
		return new Rect(fX, fY, fW, fH);
	}

	// seconds as "mm:ss"
	public static string formatTime3(float iTime){
		int iSeconds = (int)iTime;
		// Fractions are dropped and minutes have no cap. 125 gives "02:05" and 6000 gives
		// "100:00".
		return (iSeconds / 60).ToString("00") + ":" + (iSeconds % 60).ToString("00");
	}

	// font from Resources, colour and outline colour as hex RRGGBBAA
	public static void setTextProps(Text oText, string szFont, string szColor, string szOutlineColor){
		oText.font = Resources.Load<Font>(szFont);
		oText.color = _hexToColor(szColor);
		Outline oOutline = oText.GetComponent<Outline>();
		// An existing Outline is reused, so calling this again does not stack outlines.
		if (oOutline == null){
			oOutline = oText.gameObject.AddComponent<Outline>();
		}
		oOutline.effectColor = _hexToColor(szOutlineColor);
	}

	private static Color _hexToColor(string szHex){
		float[] aChannel = new float[4];
		for (int i = 0; i < 4; i++){
			// Each channel is read from two digits at i*2. A string shorter than eight characters
			// throws.
			aChannel[i] = int.Parse(szHex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
		}
		return new Color(aChannel[0], aChannel[1], aChannel[2], aChannel[3]);
	}
}

public static class ctl_EventType {
	public const int EVENT_RELEASE = 0;
}
