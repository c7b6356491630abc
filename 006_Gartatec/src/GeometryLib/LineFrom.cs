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
		// Further names the callers use for the same parts.
		Undefined = LinePart.All,
		Both = LinePart.All,
		Maximum = LinePart.OnLine,
		Whole = LinePart.OnLine,
		Body = LinePart.OnLine,
		LineSeg = LinePart.OnLine,
		Line_Part = LinePart.OnLine,
		LhsSegment = LinePart.OnLine,
		PartOfSecond = LinePart.OnLine,
		ContainEndPoints = LinePart.OnLine,
		Inner = LinePart.InLine,
		Without_StartEnd = LinePart.InLine,
		/// <summary>Start: the inside of the segment without its ends, so sides sharing an end do not
		/// cross there (the measurer's crossing tests). To: the segment with its end but not its start.</summary>
		Start = LinePart.InLine,
		To = LinePart.InLine | LinePart.OnTo,
		LinePart_R = LinePart.ReversedExt,
		/// <summary>FROM1 | FROM2 is the whole line.</summary>
		FROM1 = LinePart.Ray,
		FROM2 = LinePart.OnLine | LinePart.ReversedExt,
	};

	public enum LineType
	{
		Line = 0,
		Arc = 1,
	}
}
