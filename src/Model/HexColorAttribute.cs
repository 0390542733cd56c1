/*
 * An attribute that turns a hex string into a Unity color, parsing it on first read and caching
 * the result.
 */
using System;
using UnityEngine;

namespace Model
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HexColorAttribute : Attribute
	{
		private readonly string hexColor;
		private Color? color;

		public HexColorAttribute(string hexColor)
		{
			this.hexColor = hexColor;
		}

		public Color Color => color.HasValue ? color.Value : CreateColor();

		private Color CreateColor()
		{
			// Each pair of hex digits becomes one channel scaled to 0–1. For example, "FF8000"
			// gives r 1, g about 0.502 and b 0, with alpha at 1.
			color = new Color(
				r: Convert.ToInt32(hexColor.Substring(0, 2), 16) / 255f,
				g: Convert.ToInt32(hexColor.Substring(2, 2), 16) / 255f,
				b: Convert.ToInt32(hexColor.Substring(4, 2), 16) / 255f
			);

			return color.Value;
		}
	}
}
