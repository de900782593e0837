/*
 * Holds an immutable text style: the font face and size, a flat color, optional gradient colors
 * and a material index.
 */
using ui.q.types;
using UnityEngine;

namespace ui.q.raw.txt
{
	public struct TextStyle
	{
		public readonly FontFace FontFace;
		public readonly double FontSize;

		public readonly Color Color;
		public readonly bool Gradient;
		public readonly Color TopColor;
		public readonly Color BottomColor;

		public readonly int MatIndex;

		/// <summary>
		/// When topColor and bottomColor are omitted they stay default(Color), which is transparent
		/// black.
		/// </summary>
		public TextStyle(
			int matIndex,
			FontFace fontFace, double fontSize, Color color, bool gradient = false, Color topColor = default(Color), Color bottomColor = default(Color)
		)
		{
			MatIndex = matIndex;
			FontFace = fontFace;
			FontSize = fontSize;
			Color = color;
			Gradient = gradient;
			TopColor = topColor;
			BottomColor = bottomColor;
		}
	}
}
