using System;
using Gartatec.Xmlable;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Line part enum.
	/// </summary>
	[Flags]
	public enum LinePart : short
	{
		None = 0,
		OnFrom = 0x0001,
		InLine = 0x0002,
		OnTo = 0x0004,

		OnLine = LinePart.OnFrom | LinePart.InLine | LinePart.OnTo,
		Extension = 0x0008,
		ReversedExt = 0x0010,
		/// <summary>
		/// Ray is 0x000F, the whole segment plus Extension without ReversedExt. All adds
		/// ReversedExt for 0x001F.
		/// </summary>
		Ray = LinePart.OnLine|LinePart.Extension,
		All = LinePart.Ray| LinePart.ReversedExt,
		/// <summary>A flag outside All: CrossPoint2d keeps its tangent and collided marks here.</summary>
		Tangent = 0x0020,
		Segment = LinePart.OnLine,
		/// <summary>All but the extensions: the segment itself.</summary>
		AllExt = LinePart.OnLine,
		AllLine = LinePart.All,
		ToInfinite = LinePart.All,
		/// <summary>The inside of the segment without its ends: sides that share an end do not cross there.</summary>
		Start = LinePart.InLine,
		/// <summary>The whole segment with both ends.</summary>
		Maximum = LinePart.OnLine,
	};

	public enum LineType
	{
		Line = 0,
		Arc = 1,
	}
}
