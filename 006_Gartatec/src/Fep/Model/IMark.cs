using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of mark which includes polylines, regions and images.
	/// </summary>
	public interface IMark : IAnnotation
	{
		/// <summary>
		/// Gets or sets width size of mark.
		/// </summary>
		/// According to the demand of polyline, region and image, the thinkness is a double value, and to the model layout defination file wich the width is a double.
		double Thickness { get; set; }

		/// <summary>
		/// Gets or sets color of mark, such as 0xfffff000.
		/// </summary>
		uint Color { get; set; }

		/// <summary>
		/// Gets default width size of mark.
		/// </summary>
		double DefThickness { get; }

		/// <summary>
		/// Gets default color of mark, such as 0xfffff000.
		/// </summary>
		uint DefColor { get; }

		/// <summary>
		/// Clears all points and arc points of mark.
		/// </summary>
		void InitValues();

		/// <summary>
		/// Gets points list of mark.
		/// </summary>
		IList<Point2d> Points { get; }

		/// <summary>
		/// Gets list of arc points of mark.
		/// </summary>
		IList<ArcMidPt> ArcPts { get; }

		/// <summary>
		/// Set points and arc points of mark to <i>this</i>, which are in <i>src</i>.
		/// </summary>
		/// <param name="src">parameter that is used to
		/// appoint points in current mark.</param>
		void SetPoints(IMark src);

		/// <summary>
		/// This method expends or shrinks <i>this</i> so that itself wraps <i>rc</i>.
		/// </summary>
		/// <param name="rc">parameter that is used to
		/// set rect points of mark.</param>
		void SetRectPoints(Rect2d rc);

		///<summary>
		/// Gets boolean value that signifies it is a closed or not.
		///</summary>
		bool IsClosed { get; }

		///<summary>
		/// Gets boolean value that signifies it can have arc midle point or not
		///</summary>
		bool CanHaveArc { get; }

		/// <summary>
		/// It return a <code>Polygon2dObj</code> object when <code>this</code> is closed. It always return null when <code>this</code> is not closed.
		/// </summary>
		/// <returns></returns>
		Polygon2dObj GetPolygon();

		/// <summary>
		/// Gets list of lines in <i>this</i>.
		/// </summary>
		IList<Line2dObj> GetLines();

		/// <summary>
		/// Gets line of <i>this</i> by line index on array.
		/// </summary>
		/// <param name="index">parameter that is used to
		/// appoint index in <code>this</code>.</param>
		Line2dObj GetLine(int index);

		/// <summary>
		/// Gets intersected rect including <i>this</i>.
		/// </summary>
		Nullable<Rect2d> BoundingRect { get; }

		/// <summary>
		/// Gets boolean value that signifies MidPos is out the rect or not.
		/// </summary>
		bool IsValid { get; }
	}

}
