using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of polyline shape.
	/// </summary>
	public interface IPolyLine : IAnnotation, ILabelShape, ITextShape
	{
		/// <summary>
		/// Gets list of lines in <code>PolyLine</code>. 
		/// such as a box includes 4 lines, the 4th const of the array is the 1st point.
		/// </summary>
		IList<ISegmentLine> Segments { get; }

		/// <summary>
		/// Gets pen of the polyline.
		/// </summary>
		ModelPen LinePen { get;}
	}

}
