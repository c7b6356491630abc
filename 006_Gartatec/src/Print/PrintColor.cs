/*
 * Holds a color value for print objects that can be read from and written to XML, plus a table of
 * named color constants. A color starts as Transparent. It can be set directly, from a uint
 * through an implicit conversion, or by name while reading XML. For a name, GetPredefined looks it
 * up among the public uint constants, found by reflection and cached in a dictionary on first use.
 * Converting back to uint? turns a null PrintColor into null. Writing XML stores only Id and the
 * numeric Color, so a color read by name is written back as its value.
 */
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
	[Xmlable("PrintColor", IsUnique = false)]
	public sealed class PrintColor : IXmlable
	{
		// Predefined values
		public const uint AliceBlue = 4293982463;
		public const uint AntiqueWhite = 4294634455;
		/// <summary>
		/// Aqua and Cyan share one value, and so do Fuchsia and Magenta; lookup goes by field name,
		/// so both spellings resolve.
		/// </summary>
		public const uint Aqua = 4278255615;
		public const uint Aquamarine = 4286578644;
		public const uint Azure = 4293984255;
		public const uint Beige = 4294309340;
		public const uint Bisque = 4294960324;
		public const uint Black = 4278190080;
		public const uint BlanchedAlmond = 4294962125;
		public const uint Blue = 4278190335;
		public const uint BlueViolet = 4287245282;
		public const uint Brown = 4289014314;
		public const uint BurlyWood = 4292786311;
		public const uint CadetBlue = 4284456608;
		public const uint Chartreuse = 4286578432;
		public const uint Chocolate = 4291979550;
		public const uint Coral = 4294934352;
		public const uint CornflowerBlue = 4284782061;
		public const uint Cornsilk = 4294965468;
		public const uint Crimson = 4292613180;
		public const uint Cyan = 4278255615;
		public const uint DarkBlue = 4278190219;
		public const uint DarkCyan = 4278225803;
		public const uint DarkGoldenrod = 4290283019;
		public const uint DarkGray = 4289309097;
		public const uint DarkGreen = 4278215680;
		public const uint DarkKhaki = 4290623339;
		public const uint DarkMagenta = 4287299723;
		public const uint DarkOliveGreen = 4283788079;
		public const uint DarkOrange = 4294937600;
		public const uint DarkOrchid = 4288230092;
		public const uint DarkRed = 4287299584;
		public const uint DarkSalmon = 4293498490;
		public const uint DarkSeaGreen = 4287609999;
		public const uint DarkSlateBlue = 4282924427;
		public const uint DarkSlateGray = 4281290575;
		public const uint DarkTurquoise = 4278243025;
		public const uint DarkViolet = 4287889619;
		public const uint DeepPink = 4294907027;
		public const uint DeepSkyBlue = 4278239231;
		public const uint DimGray = 4285098345;
		public const uint DodgerBlue = 4280193279;
		public const uint Firebrick = 4289864226;
		public const uint FloralWhite = 4294966000;
		public const uint ForestGreen = 4280453922;
		public const uint Fuchsia = 4294902015;
		public const uint Gainsboro = 4292664540;
		public const uint GhostWhite = 4294506751;
		public const uint Gold = 4294956800;
		public const uint Goldenrod = 4292519200;
		public const uint Gray = 4286611584;
		public const uint Green = 4278222848;
		public const uint GreenYellow = 4289593135;
		public const uint Honeydew = 4293984240;
		public const uint HotPink = 4294928820;
		public const uint IndianRed = 4291648604;
		public const uint Indigo = 4283105410;
		public const uint Ivory = 4294967280;
		public const uint Khaki = 4293977740;
		public const uint Lavender = 4293322490;
		public const uint LavenderBlush = 4294963445;
		public const uint LawnGreen = 4286381056;
		public const uint LemonChiffon = 4294965965;
		public const uint LightBlue = 4289583334;
		public const uint LightCoral = 4293951616;
		public const uint LightCyan = 4292935679;
		public const uint LightGoldenrodYellow = 4294638290;
		public const uint LightGray = 4292072403;
		public const uint LightGreen = 4287688336;
		public const uint LightPink = 4294948545;
		public const uint LightSalmon = 4294942842;
		public const uint LightSeaGreen = 4280332970;
		public const uint LightSkyBlue = 4287090426;
		public const uint LightSlateGray = 4286023833;
		public const uint LightSteelBlue = 4289774814;
		public const uint LightYellow = 4294967264;
		public const uint Lime = 4278255360;
		public const uint LimeGreen = 4281519410;
		public const uint Linen = 4294635750;
		public const uint Magenta = 4294902015;
		public const uint Maroon = 4286578688;
		public const uint MediumAquamarine = 4284927402;
		public const uint MediumBlue = 4278190285;
		public const uint MediumOrchid = 4290401747;
		public const uint MediumPurple = 4287852763;
		public const uint MediumSeaGreen = 4282168177;
		public const uint MediumSlateBlue = 4286277870;
		public const uint MediumSpringGreen = 4278254234;
		public const uint MediumTurquoise = 4282962380;
		public const uint MediumVioletRed = 4291237253;
		public const uint MidnightBlue = 4279834992;
		public const uint MintCream = 4294311930;
		public const uint MistyRose = 4294960353;
		public const uint Moccasin = 4294960309;
		public const uint NavajoWhite = 4294958765;
		public const uint Navy = 4278190208;
		public const uint OldLace = 4294833638;
		public const uint Olive = 4286611456;
		public const uint OliveDrab = 4285238819;
		public const uint Orange = 4294944000;
		public const uint OrangeRed = 4294919424;
		public const uint Orchid = 4292505814;
		public const uint PaleGoldenrod = 4293847210;
		public const uint PaleGreen = 4288215960;
		public const uint PaleTurquoise = 4289720046;
		public const uint PaleVioletRed = 4292571283;
		public const uint PapayaWhip = 4294963157;
		public const uint PeachPuff = 4294957753;
		public const uint Peru = 4291659071;
		public const uint Pink = 4294951115;
		public const uint Plum = 4292714717;
		public const uint PowderBlue = 4289781990;
		public const uint Purple = 4286578816;
		public const uint Red = 4294901760;
		public const uint RosyBrown = 4290547599;
		public const uint RoyalBlue = 4282477025;
		public const uint SaddleBrown = 4287317267;
		public const uint Salmon = 4294606962;
		public const uint SandyBrown = 4294222944;
		public const uint SeaGreen = 4281240407;
		public const uint SeaShell = 4294964718;
		public const uint Sienna = 4288696877;
		public const uint Silver = 4290822336;
		public const uint SkyBlue = 4287090411;
		public const uint SlateBlue = 4285160141;
		public const uint SlateGray = 4285563024;
		public const uint Snow = 4294966010;
		public const uint SpringGreen = 4278255487;
		public const uint SteelBlue = 4282811060;
		public const uint Tan = 4291998860;
		public const uint Teal = 4278222976;
		public const uint Thistle = 4292394968;
		public const uint Tomato = 4294927175;
		/// <summary>
		/// Transparent is also the starting value of _color, so a PrintColor built with no argument
		/// holds it.
		/// </summary>
		public const uint Transparent = 16777215;
		public const uint Turquoise = 4282441936;
		public const uint Violet = 4293821166;
		public const uint Wheat = 4294303411;
		public const uint White = 4294967295;
		public const uint WhiteSmoke = 4294309365;
		public const uint Yellow = 4294967040;
		public const uint YellowGreen = 4288335154;


		/// <summary>
		/// Name-to-value cache filled by GetPredefined; it stays null until the first lookup with a
		/// non-null name.
		/// </summary>
		private static Dictionary<string, uint> _dictPrefine;
		/// <summary>
		/// Returns the constant whose field name equals name exactly, or null when name is null or
		/// unknown. Matching is case-sensitive because the dictionary uses the default string
		/// comparer, so "Red" resolves but "red" does not.
		/// </summary>
		public static uint? GetPredefined(string name)
		{
			if (name == null)
				return null;

			uint v;
			// The reflection scan runs once; later calls only read the filled dictionary.
			if (_dictPrefine == null)
			{
				_dictPrefine = new Dictionary<string, uint>();
				var fields = typeof(PrintColor)
					.GetFields(System.Reflection.BindingFlags.FlattenHierarchy
					| System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.Static);

				foreach (var fi in fields)
				{
					// IsLiteral together with !IsInitOnly selects const fields and leaves out
					// static readonly ones. The uint check leaves out consts of any other type, so
					// only the color table enters the dictionary.
					if (fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(uint))
					{
						// GetValue(null) reads a static field; the boxed result is unboxed to
						// uint.
						_dictPrefine[fi.Name] = (uint)fi.GetValue(null);
					}
				}
			}
			if (!_dictPrefine.TryGetValue(name, out v))
				return null;
			return v;
		}


		/// <summary>
		/// _id stays empty unless XML supplies one; _color falls back to Transparent when nothing
		/// sets it.
		/// </summary>
		private string _id = string.Empty;
		private uint _color = Transparent;
		public PrintColor() { }

		public PrintColor(uint clr)
		{
			_color = clr;
		}

		/// <summary>
		/// Lets a uint constant such as PrintColor.Red be used wherever a PrintColor is expected;
		/// each conversion creates a new instance.
		/// </summary>
		public static implicit operator PrintColor(uint clr)
		{
			return new PrintColor(clr);
		}

		/// <summary>
		/// A null reference becomes a null uint? instead of failing on the Color access.
		/// </summary>
		public static implicit operator uint?(PrintColor clr)
		{
			if (clr == null)
				return null;
			return clr.Color;
		}

		internal string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		public uint Color
		{
			get { return _color; }
			set { _color = value; }
		}
		/// <summary>
		/// Write-only and private, so only FromXml uses it; an unknown or null name leaves _color
		/// as it was instead of resetting it.
		/// </summary>
		private string Name
		{
			set
			{
				var v = GetPredefined(value);
				if (v != null)
					_color = (uint)v;
			}
		}

		/// <summary>
		/// Order matters: Name is applied first, then the Color attribute is parsed with the
		/// current Color as the second argument. The value chosen by Name is therefore what
		/// UintColorFromString receives alongside the Color text.
		/// </summary>
		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_id = PrintObj.GetAttribute(xmlEle, "Id", true);
			Name = PrintObj.GetAttribute(xmlEle, "Name", true);
			Color = PrintObj.UintColorFromString(PrintObj.GetAttribute(xmlEle, "Color", true), Color);
		}

		/// <summary>
		/// Name is not written, only Id and the hex form of Color, so a color loaded by name is
		/// read back later through the Color attribute.
		/// </summary>
		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			PrintObj.SetAttribute(xmlEle, "Id", _id, true);
			PrintObj.SetAttribute(xmlEle, "Color", PrintObj.UintColorToHexString(Color), true);
		}

	}
}
