/*
 * Packs colours into 32-bit unsigned integers laid out as 0xAARRGGBB, with alpha in the top byte
 * and blue in the lowest, which is how the Get methods and FromArgb read and write them. The named
 * constants give ready-made opaque colours and one fully transparent value. The helpers split a
 * packed value into its channels, rebuild one from channels, replace its alpha, or turn it into a
 * light grey. ModelColorAttribute lets a property declare a default colour in the same packed
 * form, plus an opacity.
 */
using System;

namespace Gartatec.Fep.Model
{
	public static partial class ModelColor
	{
		/// <summary>
		/// Every named colour except Transparent has alpha 0xff, so it is fully opaque. The lower
		/// six hex digits are red, green and blue in that order: Blue = 0xff0000ff has R=0, G=0,
		/// B=255.
		/// </summary>
		public const UInt32 AliceBlue = 0xfff0f8ff;
        public const UInt32 AntiqueWhite = 0xffFAEBD7;
        public const UInt32 Aqua = 0xff00ffff;
        public const UInt32 Aquamarine = 0xff7fffd4;
        public const UInt32 Azure = 0xfff0ffff;
        public const UInt32 Beige = 0xfff5f5dc;
        public const UInt32 Bisque = 0xffffe4c4;
        public const UInt32 Black = 0xff000000;
        public const UInt32 BlanchedAlmond = 0xffffebcd;
        public const UInt32 Blue = 0xff0000ff;
        public const UInt32 BlueViolet = 0xff8a2be2;
        public const UInt32 Brown = 0xffa52a2a;
        public const UInt32 BurlyWood = 0xffDEB887;
        public const UInt32 CadetBlue = 0xff5F9EA0;
        public const UInt32 Chartreuse = 0xff7FFF00;
        public const UInt32 Chocolate = 0xffD2691E;
        public const UInt32 Coral = 0xffFF7F50;
        public const UInt32 CornflowerBlue = 0xff6495ED;
        public const UInt32 Cornsilk = 0xffFFF8DC;
        public const UInt32 Crimson = 0xffDC143C;
        public const UInt32 Cyan = 0xff00FFFF;
        public const UInt32 DarkBlue = 0xff00008B;
        public const UInt32 DarkCyan = 0xff008B8B;
        public const UInt32 DarkGoldenrod = 0xffB8860B;
        public const UInt32 DarkGray = 0xffA9A9A9;
        public const UInt32 DarkGreen = 0xff006400;
        public const UInt32 DarkKhaki = 0xffBDB76B;
        public const UInt32 DarkMagenta = 0xff8B008B;
        public const UInt32 DarkOliveGreen = 0xff556B2F;
        public const UInt32 DarkOrange = 0xffFF8C00;
        public const UInt32 DarkOrchid = 0xff9932CC;
        public const UInt32 DarkRed = 0xff8B0000;
        public const UInt32 DarkSalmon = 0xffE9967A;
        public const UInt32 DarkSeaGreen = 0xff8FBC8F;
        public const UInt32 DarkSlateBlue = 0xff483D8B;
        public const UInt32 DarkSlateGray = 0xff2F4F4F;
        public const UInt32 DarkTurquoise = 0xff00CED1;
        public const UInt32 DarkViolet = 0xff9400D3;
        public const UInt32 DeepPink = 0xffFF1493;
        public const UInt32 DeepSkyBlue = 0xff00BFFF;
        public const UInt32 DimGray = 0xff696969;
        public const UInt32 DodgerBlue = 0xff1E90FF;
        public const UInt32 Firebrick = 0xffB22222;
        public const UInt32 FloralWhite = 0xffFFFAF0;
        public const UInt32 ForestGreen = 0xff228B22;
        public const UInt32 Fuchsia = 0xffFF00FF;
        public const UInt32 Gainsboro = 0xffDCDCDC;
        public const UInt32 GhostWhite = 0xffF8F8FF;
        public const UInt32 Gold = 0xffFFD700;
        public const UInt32 Goldenrod = 0xffDAA520;
        public const UInt32 Gray = 0xff808080;
        public const UInt32 Green = 0xff008000;
        public const UInt32 GreenYellow = 0xffADFF2F;
        public const UInt32 Honeydew = 0xfff0fff0;
        public const UInt32 HotPink = 0xffFF69B4;
        public const UInt32 IndianRed = 0xffCD5C5C;
        public const UInt32 Indigo = 0xff4B0082;
        public const UInt32 Ivory = 0xfffffff0;
        public const UInt32 Khaki = 0xfff0e68c;
        public const UInt32 Lavender = 0xffE6E6FA;
        public const UInt32 LavenderBlush = 0xffFFF0F5;
        public const UInt32 LawnGreen = 0xff7CFC00;
        public const UInt32 LemonChiffon = 0xffFFFACD;
        public const UInt32 LightBlue = 0xffADD8E6;
        public const UInt32 LightCoral = 0xffF08080;
        public const UInt32 LightCyan = 0xffE0FFFF;
        public const UInt32 LightGoldenrodYellow = 0xffFAFAD2;
        public const UInt32 LightGray = 0xffD3D3D3;
        public const UInt32 LightGreen = 0xff90EE90;
        public const UInt32 LightPink = 0xffFFB6C1;
        public const UInt32 LightSalmon = 0xffFFA07A;
        public const UInt32 LightSeaGreen = 0xff20B2AA;
        public const UInt32 LightSkyBlue = 0xff87CEFA;
        public const UInt32 LightSlateGray = 0xff778899;
        public const UInt32 LightSteelBlue = 0xffB0C4DE;
        public const UInt32 LightYellow = 0xffFFFFE0;
        public const UInt32 Lime = 0xff00FF00;
        public const UInt32 LimeGreen = 0xff32CD32;
        public const UInt32 Linen = 0xffFAF0E6;
        public const UInt32 Magenta = 0xffFF00FF;
        public const UInt32 Maroon = 0xff800000;
        public const UInt32 MediumAquamarine = 0xff66CDAA;
        public const UInt32 MediumBlue = 0xff0000CD;
        public const UInt32 MediumOrchid = 0xffBA55D3;
        public const UInt32 MediumPurple = 0xff9370DB;
        public const UInt32 MediumSeaGreen = 0xff3CB371;
        public const UInt32 MediumSlateBlue = 0xff7B68EE;
        public const UInt32 MediumSpringGreen = 0xff00FA9A;
        public const UInt32 MediumTurquoise = 0xff48D1CC;
        public const UInt32 MediumVioletRed = 0xffC71585;
        public const UInt32 MidnightBlue = 0xff191970;
        public const UInt32 MintCream = 0xfff5fffa;
        public const UInt32 MistyRose = 0xffFFE4E1;
        public const UInt32 Moccasin = 0xffFFE4B5;
        public const UInt32 NavajoWhite = 0xffFFDEAD;
        public const UInt32 Navy = 0xff000080;
        public const UInt32 OldLace = 0xffFDF5E6;
        public const UInt32 Olive = 0xff808000;
        public const UInt32 OliveDrab = 0xff6b8e23;
        public const UInt32 Orange = 0xffFFA500;
        public const UInt32 OrangeRed = 0xffFF4500;
        public const UInt32 Orchid = 0xffDA70D6;
        public const UInt32 PaleGoldenrod = 0xffEEE8AA;
        public const UInt32 PaleGreen = 0xff98FB98;
        public const UInt32 PaleTurquoise = 0xffAFEEEE;
        public const UInt32 PaleVioletRed = 0xffDB7093;
        public const UInt32 PapayaWhip = 0xffFFEFD5;
        public const UInt32 PeachPuff = 0xffFFDAB9;
        public const UInt32 Peru = 0xffCD853F;
        public const UInt32 Pink = 0xffFFC0CB;
        public const UInt32 Plum = 0xffDDA0DD;
        public const UInt32 PowderBlue = 0xffB0E0E6;
        public const UInt32 Purple = 0xff800080;
        public const UInt32 Red = 0xffff0000;
        public const UInt32 RosyBrown = 0xffBC8F8F;
        public const UInt32 RoyalBlue = 0xff4169E1;
        public const UInt32 SaddleBrown = 0xff8B4513;
        public const UInt32 Salmon = 0xffFA8072;
        public const UInt32 SandyBrown = 0xffF4A460;
        public const UInt32 SeaGreen = 0xff2E8B57;
        public const UInt32 SeaShell = 0xffFFF5EE;
        public const UInt32 Sienna = 0xffA0522D;
        public const UInt32 Silver = 0xffC0C0C0;
        public const UInt32 SkyBlue = 0xff87CEEB;
        public const UInt32 SlateBlue = 0xff6A5ACD;
        public const UInt32 SlateGray = 0xff708090;
        public const UInt32 Snow = 0xfffffafa;
        public const UInt32 SpringGreen = 0xff00FF7F;
        public const UInt32 SteelBlue = 0xff4682B4;
        public const UInt32 Tan = 0xffD2B48C;
        public const UInt32 Teal = 0xff008080;
        public const UInt32 Thistle = 0xffD8BFD8;
        public const UInt32 Tomato = 0xffFF6347;
        /// <summary>
        /// Alpha is 0 and the RGB channels are all 0xff. SetA also uses this value as a bit mask,
        /// because ANDing with it clears the alpha byte and keeps the colour channels.
        /// </summary>
        public const UInt32 Transparent = 0x00ffffff;
        public const UInt32 Turquoise = 0xff40E0D0;
        public const UInt32 Violet = 0xffEE82EE;
        public const UInt32 Wheat = 0xffF5DEB3;
        public const UInt32 White = 0xffffffff;
        public const UInt32 WhiteSmoke = 0xffF5F5F5;
        public const UInt32 Yellow = 0xffffff00;
        public const UInt32 YellowGreen = 0xff9ACD32;

		/// <summary>
		/// Moves the top byte down to the bottom. For 0x80ff0000 this gives 0x80 (128).
		/// </summary>
		public static byte GetA(UInt32 color)
		{
			return (byte)((color >> 24) & 0xFF);
		}

		/// <summary>
		/// Replaces only the alpha byte, in place, and leaves RGB untouched. Clearing comes first
		/// because OR on its own could only add bits. Example: 0xff112233 with a = 0x40 becomes
		/// 0x00112233 after the mask, then 0x40112233.
		/// </summary>
		public static void SetA(ref UInt32 color, byte a)
		{
			color = color & Transparent;
		    color = color | ((uint)a << 24);
		}

        /// <summary>
        /// Red sits in bits 16-23. GetG and GetB read bits 8-15 and 0-7 the same way.
        /// </summary>
        public static byte GetR(UInt32 color)
		{
			return (byte)((color >> 16) & 0xFF);
		}

        public static byte GetG(UInt32 color)
		{
			return (byte)((color >> 8) & 0xFF);
		}

        public static byte GetB(UInt32 color)
		{
			return (byte)(color & 0xFF);
		}

		/// <summary>
		/// Shifts each component into its own byte, so (255, 0, 128, 0) gives 0xff008000. No
		/// component is masked, so each argument needs to be in 0..255; a larger value would spill
		/// into the bits of the neighbouring channel.
		/// </summary>
		public static UInt32 FromArgb(int alpha, int red, int green, int blue)
		{
			return (UInt32)(red << 16 | green << 8 | blue | alpha << 24);
		}
		
		/// <summary>
		/// Turns a colour into a pale grey that keeps the source alpha. A luminance value is
		/// computed first and then squeezed into the 192..255 band, so the result is light no
		/// matter how dark the source was.
		/// </summary>
		public static UInt32 GetGrayscale(UInt32 src)
		{
			byte r = ModelColor.GetR(src);
			byte g = ModelColor.GetG(src);
			byte b = ModelColor.GetB(src);

			// A weighted sum using the luma weights 0.299, 0.587 and 0.114. These add up to 1, so
			// the sum stays within 0..255 before it is truncated to a byte.
			byte gray = (byte)(r * 0.299 + g * 0.587 + b * 0.114);
			// Maps 0..255 onto 192..255 by adding a quarter of the luma to 192. For pure red
			// 0xffff0000: luma = 255 × 0.299 = 76.245, truncated to 76; then 192 + 76 × 0.25 = 211
			// (0xD3), giving 0xffd3d3d3. Black maps to 192, and white to 192 + 63.75, which
			// truncates to 255.
			gray = (byte)(192 + gray * (64.0 / 256));

			return FromArgb(
					  ModelColor.GetA(src),
					  gray,
					  gray,
					  gray
				  );
		}
	}

	/// <summary>
	/// Declares a default colour for a property. Only one is allowed per property, and it is not
	/// inherited by overriding properties.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.Property,
		 AllowMultiple = false,
		 Inherited = false)]
	public class ModelColorAttribute : System.Attribute
	{
		public UInt32 Color
		{
			get;
			set;
		}

		/// <summary>
		/// Kept apart from the alpha byte in Color and defaults to 1.0. Nothing in this class
		/// combines the two.
		/// </summary>
		public double Opacity
		{
			get;
			set;
		}

		/// <summary>
		/// With no named arguments, the attribute gives opaque black at opacity 1.0.
		/// </summary>
		public ModelColorAttribute()
		{
            Color = ModelColor.Black;			
			Opacity = 1.0;
		}
	}
}
