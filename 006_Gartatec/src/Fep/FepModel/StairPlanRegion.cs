/*
 * A plan region belonging to a stairway, stored under the unique XML name "StairPlanRegion". It
 * reports automatic layout direction as off and resets the layout direction when the surface
 * product's category changes. It exposes its parent as a stairway and a fold base. A private
 * helper maps a point onto the depth and height of the stair step that sources the region.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib.G3d;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
	[Xmlable( "StairPlanRegion", IsUnique = true )]
	class StairPlanRegion : PlanRegion, IStairPlanRegion
	{
		public StairPlanRegion() {}
		public StairPlanRegion( Polygon2dObj rhs ) : base( rhs, false ) {}
        /// <summary>
        /// The getter always reports false, while the setter still passes the value to the base.
        /// </summary>
        public override bool AutoLayoutDir { 
		get { return false; }
		set { base.AutoLayoutDir = value; }
	}
	public override void OnAssignmentChanged( IAssignment ag, IProduct oldFirst, bool surface ) {
		base.OnAssignmentChanged( ag, oldFirst, surface );
		ProductCategory c1 = oldFirst == null ? ProductCategory.None : ProductTypeExt.GetCategory(oldFirst.ProdTypeExt.ProdType);
		IProduct p = SurfaceProduct;
		ProductCategory c2 = p == null ? ProductCategory.None : ProductTypeExt.GetCategory(p.ProdTypeExt.ProdType);
		// Direction is reset only when the category changes, so swapping one roll product for
		// another keeps the current direction; rolls lay out Down, every other category Right.
		if( c1!=c2 ) {
			switch( c2 ) {
			case ProductCategory.Roll:
				LayoutDirection = GeometryLib.Angle.Down;
				break;
			default:
				LayoutDirection = GeometryLib.Angle.Right;
				break;
			}
		}
	}

	public IFepStairway Stair { get { return Parent as IFepStairway; } }
	public IFoldBase FoldBase { get { return Parent as IFoldBase; } }
	public Rect2d FoldableRect { get { return GeoRegion.BoundingRect; } }
	
	private Point3d ToStairLineSpace( Point3d pt ) {
		var st = Parent as IFepStairway;
		if( st==null ) return pt;
		System.Collections.Generic.IList<IShape> shapes = st.GetStairRegionSource( this );
		if( shapes == null || shapes.Count == 0 ) return pt;
		// The middle source shape stands for the region's step; a stair line is replaced by its
		// parent step.
		IShape sh = shapes[shapes.Count/2];
		IStairLine sl = sh as IStairLine;
		IFepStairStep step = ( sl != null ) ? sl.Parent as IFepStairStep : sh as IFepStairStep;
		if( step == null ) return pt;
		double y, z;
		GetStepYZ( st, step, out y, out z );
		return new Point3d( pt.X, y, z );
	}
	
	private static bool GetStepYZ( IStairway st, IStairStep step, out double y, out double z ) {
		y = 0; z = 0;
		IStairUnit unit = step.Parent as IStairUnit;
		if( unit == null || st == null ) return false;
		int iu = st.Units.IndexOf( unit ); if( iu < 0 ) return false;
		int ist = unit.Steps.IndexOf( step ); if( ist < 0 ) return false;
		// Example: one earlier unit with 4 steps, tread 0.3 and rise 0.2, then step index 2 in a
		// unit with the same sizes, gives y=1.2+0.6=1.8 and z=0.8+0.4=1.2.
		for( int i = 0; i < iu; i++ ) {
			IStairUnit un = st.Units[i];
			y += un.StepCount * un.TreadWidth;
			z += un.Steps.Count * un.RiseHeight;
		}
		y += ist * unit.TreadWidth;
		z += ist * unit.RiseHeight;
		return true;
	}

    /// <summary>
    /// Only offsetX is reset; offsetY keeps the caller's value and no base line is returned.
    /// </summary>
    public GeometryLib.Line2dObj GetExpandBaseLine ( ref double offsetX, ref double offsetY ) { offsetX = 0; return null; }
	}
}
