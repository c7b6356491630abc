/*
 * Creates every Fep model object: each inherited ShapeFactory creation call is overridden to build
 * the matching Fep shape, and extra virtual creators cover production objects such as assignments,
 * seams, cuts, roll cuts, plan lines, plan regions and counts. Callers reach it through the shared
 * static Instance, which a subclass instance may replace. Most methods pass their arguments
 * straight to a constructor. A few do real work: the line-or-arc methods choose an arc or a
 * straight line from IsValidArc, the stair-unit methods build outline geometry through StairPoly
 * before filling in tread width and step count, and CreateModel configures a new model, adds its
 * first layer and then raises ModelCreated.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	// This class is an implementation of abstract factory
	// to provide model and shapes instantiation
	public class FepShapeFactory : ShapeFactory
	{
		/// <summary>
		/// Built eagerly when the type loads, so Instance is never null unless a caller assigns
		/// null; assigning a derived factory changes what every later reader of Instance gets.
		/// </summary>
		private static FepShapeFactory _instance = new FepShapeFactory();
		public static FepShapeFactory Instance {
			get { return _instance; }
			set { _instance = value; }
		}

		/// <summary>
		/// Protected so outside code cannot construct one directly; it obtains the shared Instance
		/// or derives a subclass.
		/// </summary>
		protected FepShapeFactory() {}

		//
		// Production
		//
		public virtual IAssignment CreateAssignment(AssignType type, IPlanShape shape)
		{
			return new Assignment(type, shape);
		}

		/// <summary>
		/// Same arguments as CreateAssignment, but the returned object's one-argument CanAssign
		/// always calls the two-argument overload with true.
		/// </summary>
		public virtual IAssignment CreateAllowTileAssignment(AssignType type, IPlanShape shape)
		{
			return new AllowTileAssignment(type, shape);
		}

		/// <summary>
		/// Private to the factory, so callers only ever see it as IAssignment through
		/// CreateAllowTileAssignment.
		/// </summary>
		private class AllowTileAssignment : Assignment
		{
			public AllowTileAssignment(AssignType type, IPlanShape shape) : base (type, shape) {}

			public override bool CanAssign(IProduct prod)
			{
				return CanAssign(prod, true);
			}
		}

		//
		// Floor
		//
		public override IFloor CreateFloor(IPrism prism)
		{
			return new FepFloor(prism);
		}
		
		public override IFloor CreateFloor(IPrism prism, Polygon2dObj rhs, bool copyLineData = false)
		{
			return new FepFloor(prism, rhs, copyLineData);
		}
		
		public override IFloorLine CreateFloorArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
		{
			return new FepFloorArc(ptFrom, ptTo, ptOn);
		}
		
		public override IFloorLine CreateFloorArc(Arc2dAbs rhs)
		{
			return new FepFloorArc(rhs);
		}
		
		public override IFloorLine CreateFloorLine(Point2d ptFrom, Point2d ptTo)
		{
			return new FepFloorLine(ptFrom, ptTo);
		}
		
		public override IFloorLine CreateFloorLine(Line2dAbs rhs)
		{
			return new FepFloorLine(rhs);
		}
		
		/// <summary>
		/// When IsValidArc is true the line is converted with 'as', so it must really be an
		/// Arc2dAbs. Otherwise only From and To are passed on, and any other data on the line is
		/// dropped.
		/// </summary>
		public override IFloorLine CreateFloorLineOrArc(Line2dObj ln)
		{
			return ln.IsValidArc ? CreateFloorArc(ln as Arc2dAbs) : CreateFloorLine(ln.From, ln.To);
		}

		//
		// Layer
		//
		public override ILayer CreateLayer(string name, Size2d size)
		{
			return new FepLayer(name, size);
		}

		//
		// Room
		//
		public override IRoom CreateRoom(Polygon2dObj rhs, bool copyLineData = false)
		{
			return new FepRoom(rhs, copyLineData);
		}

		//
		// Ceiling
		// 
		public override ICeilingLine CreateCeilingArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
		{
			return new FepCeilingArc(ptFrom, ptTo, ptOn);
		}
		
		public override ICeilingLine CreateCeilingLine(Point2d ptFrom, Point2d ptTo)
		{
			return new FepCeilingLine(ptFrom, ptTo);
		}
		
		public override ICeiling CreateCeiling(IRoom rm)
		{
			return new FepCeiling(rm);
		}

		//
		// Elevation
		// 
		public override ITopElevation CreateTopElevation(Polygon2dObj rhs, double height, bool copyLineData = false)
		{
			return new FepTopElevation(rhs, height, copyLineData);
		}

		public override IElevation CreateElevation(Polygon2dObj rhs, double height, bool copyLineData = false)
		{
			return new FepElevation(rhs, height, copyLineData);
		}
		
		public override ElevationUpdater CreateElevationUpdater(IAreaShape deck, IList<IElevation> eles, bool delayedUpdate)
		{
			return new FepElevationUpdater(deck, eles, delayedUpdate);
		}
		
		//
		// Wall
		// 
		public override IWall CreateWall(IFloorLine fl)
		{
			return new FepWall(fl);
		}
		
		public override IWallLayerLine CreateWallLayerLine(double postion, bool isHorizontal, bool isWallbaseLine = false)
		{
			return new FepWallLayerLine(postion, isHorizontal, isWallbaseLine);
		}
		
		public override IWallLayerSplitLine CreateWallLayerSplitLine(Point2d ptFrom, Point2d ptTo)
		{
			return new FepWallLayerSplitLine(ptFrom, ptTo);
		}
		
		public override IWallLayerSplitLine CreateWallLayerSplitLine(Line2dAbs rhs)
		{
			return new FepWallLayerSplitLine(rhs);
		}
		
		public override IWallLayer CreateWallLayer(IList<Polygon2dObj> rgns, Rect2d rc, bool isWallbase)
		{
			return new FepWallLayer(rgns, rc, isWallbase);
		}
		
		public override IWallLayerRegion CreateWallLayerRegion(Polygon2dObj rgn)
		{
			return new FepWallLayerRegion(rgn);
		}

		public override IWallLayerBorder CreateWallLayerBorder(Point2d from, Point2d to)
		{
			return new FepWallLayerBorder(from, to);
		}
		
		public override IWallSection CreateWallSection(IFloorLine fl)
		{
			return new FepWallSection(fl);
		}

		//
		// Door and Window
		// 
		public override IDoor CreateDoor()
		{
			return new FepDoor();
		}

		public override IWindow CreateWindow()
		{
			return new FepWindow();
		}

		// 
		// Note and Dimension
		// 
		public override INote CreateNote(Point2d notePos, Point2d labelPos, string label)
		{
			return new FepNote(notePos, labelPos, label);
		}
		
		public override ITopNote CreateTopNote(Point2d notePos, Point2d labelPos, string label)
		{
			return new FepTopNote(notePos, labelPos, label);
		}

		public override IHandwriting CreateHandwriting(Point2d notePos, Point2d labelPos)
		{
			return new FepHandwriting(notePos, labelPos);
		}
	
		public override ITopHandwriting CreateTopHandwriting(Point2d notePos, Point2d labelPos)
		{
			return new FepTopHandwriting(notePos, labelPos);
		}
		
		public override IHandwriting CreateHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps)
		{
			return new FepHandwriting(notePos, labelPos, pps);
		}
	
		public override ITopHandwriting CreateTopHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps)
		{
			return new FepTopHandwriting(notePos, labelPos, pps);
		}
		
		public override IDimensioning CreateDimension(Point2d from, Point2d to)
		{
			return new FepDimensioning(from, to);
		}

		public override ITopDimensioning CreateTopDimension(Point2d from, Point2d to)
		{
			return new FepTopDimensioning(from, to);
		}

		//
		// Segment
		// 
		public override ISegmentLine CreateSegmentArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
		{
			return new FepSegmenArc(ptFrom, ptTo, ptOn);
		}

		public override ISegmentLine CreateSegmentArc(Arc2dAbs rhs)
		{
			return new FepSegmenArc(rhs);
		}
		
		public override ISegmentLine CreateSegmentLine(Point2d ptFrom, Point2d ptTo)
		{
			return new FepSegmentLine(ptFrom, ptTo);
		}
		
		public override ISegmentLine CreateSegmentLine(Line2dAbs rhs)
		{
			return new FepSegmentLine(rhs);
		}
		
		//
		// Polyline
		//
		public override IPolyLine CreatePolyLine()
		{
			return new FepPolyLine();
		}

		public override IPolyLine CreatePolyLine(IList<Line2dObj> lines)
		{
			return new FepPolyLine(lines);
		}

		public override ITopPolyLine CreateTopPolyLine()
		{
			return new FepTopPolyLine();
		}
		
		public override ITopPolyLine CreateTopPolyLine(IList<Line2dObj> lines)
		{
			return new FepTopPolyLine(lines);
		}

		//
		// Stair 
		// 
		public override IStairLine CreateStairArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
		{
			return new FepStairArc(ptFrom, ptTo, ptOn);
		}
		
		public override IStairLine CreateStairArc(Arc2dAbs rhs)
		{
			return new FepStairArc(rhs);
		}
		
		public override IStairLine CreateStairLine(Point2d ptFrom, Point2d ptTo)
		{
			return new FepStairLine(ptFrom, ptTo);
		}
		
		public override IStairLine CreateStairLine(Line2dAbs rhs)
		{
			return new FepStairLine(rhs);
		}

		public override IStairStringer CreateStairStringer(Point2d ptFrom, Point2d ptTo)
		{
			return new FepStairStringer(ptFrom, ptTo);
		}
		
		public override IStairStringer CreateStairStringer(Line2dAbs rhs)
		{
			return new FepStairStringer(rhs);
		}
		
		public override IStairStep CreateStairStep(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
		{
			return new FepStairStep(poly, treadLine, riseLine);
		}
		
		/// <summary>
		/// The outline is stairWidth wide and treadWidth * stepCount long, so 10 steps with a tread
		/// of 0.25 give a run of 2.5. StairPoly returns the tread and rise lines through out
		/// parameters, and the unit needs them at construction. TreadWidth and StepCount are set
		/// afterwards because the constructor does not take them.
		/// </summary>
		public override IStairUnit CreateStairUnitRegular(int stepCount, double stairWidth, double treadWidth)
		{
			Line2dObj treadLine, riseLine;
			Polygon2dObj poly = StairPoly.CreateRegularPoly(stairWidth, treadWidth * stepCount, out treadLine, out riseLine);
			var unit = new FepStairUnit(StairUnitStyle.Regular, poly, treadLine, riseLine);
			unit.TreadWidth = treadWidth;
			unit.StepCount = stepCount;
			return unit;
		}

		/// <summary>
		/// The arc flag changes only the style tag; both styles use the same polygon. The landing
		/// counts as one step, and its tread width equals the stair width.
		/// </summary>
		public override IStairUnit CreateStairUnitRightAngleLanding(double stairWidth, bool arc)
		{
			Line2dObj treadLine, riseLine;
			Polygon2dObj poly = StairPoly.CreateRightAngleLandingPoly(stairWidth, out treadLine, out riseLine);
			var unit = new FepStairUnit(arc ? StairUnitStyle.RightAngleLandingArc : StairUnitStyle.RightAngleLanding, poly, treadLine, riseLine);
			unit.StepCount = 1;
			unit.TreadWidth = stairWidth;
			return unit;
		}

		/// <summary>
		/// With arc set, the outline comes from the arc builder, which ignores treadWidth.
		/// TreadWidth is still stored on the unit in both cases.
		/// </summary>
		public override IStairUnit CreateStairUnitStraightLanding(double stairWidth, double treadWidth, bool arc)
		{
			Line2dObj treadLine, riseLine;
			Polygon2dObj poly = arc ? StairPoly.CreateStraightLandingPolyArc(stairWidth, out treadLine, out riseLine) :
				StairPoly.CreateStraightLandingPoly(stairWidth, treadWidth, out treadLine, out riseLine);
			var unit = new FepStairUnit(arc ? StairUnitStyle.StraightLandingArc : StairUnitStyle.StraightLanding, poly, treadLine, riseLine);
			unit.StepCount = 1;
			unit.TreadWidth = treadWidth;
			return unit;
		}

		/// <summary>
		/// stepCount does not shape the polygon here; it is only recorded on the unit. Tread width
		/// is set to the stair width.
		/// </summary>
		public override IStairUnit CreateStairUnitRightAngleTurn(int stepCount, double stairWidth, bool arc)
		{
			Line2dObj treadLine, riseLine;
			Polygon2dObj poly = arc ? StairPoly.CreateRightAngleTurnPolyArc(stairWidth, out treadLine, out riseLine) :
				StairPoly.CreateRightAngleTurnPoly(stairWidth, out treadLine, out riseLine);
			var unit = new FepStairUnit(arc ? StairUnitStyle.RightAngleTurnArc : StairUnitStyle.RightAngleTurn, poly, treadLine, riseLine);
			unit.TreadWidth = stairWidth;
			unit.StepCount = stepCount;
			return unit;
		}

		public override IStairway CreateStairway(IStairUnit unit)
		{
			return new FepStairway(unit);
		}

		// 
		// (Model)
		// 
		public override event EventHandler ModelCreated;

		/// <summary>
		/// Order matters. The model comes from the CreateFepModel hook. Three addon settings are
		/// copied from the general settings. The default layer is added inside the CommandMgr.Init
		/// scope. Modified is then reset, and only after that are subscribers notified.
		/// </summary>
		public override IModel CreateModel()
		{
			FepModel model = CreateFepModel();
			model.AddonUsageByParentBox = FepShapeSettings.GeneralSetting.AddonUsageByParentBox;
			model.CapAddonByProdUsageWaste = FepShapeSettings.GeneralSetting.CapAddonByProdUsageWaste;
			model.AddonByProdUsageWasteCap = FepShapeSettings.GeneralSetting.AddonByProdUsageWasteCap;
			// The layer is added while the scope returned by Init() is open, and that scope is
			// disposed before Modified is reset.
			using (var init = model.CommandMgr.Init())
			{
				var layer0 = CreateLayer(Shape.Settings.DefaultLayerName, Shape.Settings.DefaultLayerSize);
				((ICollection<ILayer>)model.Layers).Add(layer0);
			}
			// Reset after the layer is added, so a freshly created model starts out unmodified
			// whatever the layer addition did.
			model.Modified = false;

			// When nothing is subscribed the event is null and the check skips the call.
			if (ModelCreated != null) { ModelCreated(model, EventArgs.Empty); }

			return model;
		}
		
		/// <summary>
		/// Override point for returning a derived FepModel; CreateModel still applies the same
		/// settings, layer and event to whatever this returns.
		/// </summary>
		protected virtual FepModel CreateFepModel()
		{
			return new FepModel();
		}

		// 
		// Seam
		// 
		public virtual ISeamLine CreateSeamLine(Point2d ptFrom, Point2d ptTo)
		{
			return new SeamLine(ptFrom, ptTo);
		}
		
		public virtual ISeamLine CreateSeamLine(Line2dAbs rhs)
		{
			return new SeamLine(rhs);
		}
			
		public virtual ISeam CreateSeam(SeamType type, IEnumerable<Line2dAbs> lines)
		{
			return new Seam(type, lines);
		}

		public virtual ICut CreateCut(Polygon2dObj rgn)
		{
			return new Cut(rgn);
		}
		
		//
		// RollCut
		//
		public virtual IRollCut CreateRollCut(IRoll roll, Rect2d rc)
		{
			return new RollCut(roll, rc);
		}

		//
		// Plan
		//
		public virtual IPlanLine CreatePlanArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
		{
			return new PlanArc(ptFrom, ptTo, ptOn);
		}
		
		public virtual IPlanLine CreatePlanArc(Arc2dAbs rhs)
		{
			return new PlanArc(rhs);
		}
		
		public virtual IPlanLine CreatePlanLine(Point2d ptFrom, Point2d ptTo)
		{
			return new PlanLine(ptFrom, ptTo);
		}
		
		public virtual IPlanLine CreatePlanLine(Line2dAbs rhs)
		{
			return new PlanLine(rhs);
		}
		
		/// <summary>
		/// Works like CreateFloorLineOrArc. The cast to IPlanLine gives both branches of the
		/// conditional a common type.
		/// </summary>
		public virtual IPlanLine CreatePlanLineOrArc(Line2dObj rhs)
		{
			return rhs.IsValidArc ? (IPlanLine)new PlanArc(rhs as Arc2dAbs) : new PlanLine(rhs.From, rhs.To);
		}
		
		public virtual IPlanRegion CreatePlanRegion()
		{
			return new PlanRegion();
		}
		
		public virtual IPlanRegion CreatePlanRegion(Polygon2dObj rhs, bool copyLineData = false)
		{
			return new PlanRegion(rhs, copyLineData);
		}

		/// <summary>
		/// New stair plan regions always get Angle.Down as their layout direction. The property is
		/// set through the IPlanRegion interface.
		/// </summary>
		public virtual IStairPlanRegion CreateStairPlanRegion()
		{
			IStairPlanRegion region = new StairPlanRegion();
			((IPlanRegion)region).LayoutDirection = Angle.Down;
			return region;
		}
		
		/// <summary>
		/// Gives the same Angle.Down layout direction as the parameterless overload, so both ways
		/// of creating a stair region agree.
		/// </summary>
		public virtual IStairPlanRegion CreateStairPlanRegion(Polygon2dObj rhs)
		{
			IStairPlanRegion region = new StairPlanRegion(rhs);
			((IPlanRegion)region).LayoutDirection = Angle.Down;
			return region;
		}
		
		public virtual IPlanCount CreatePlanCount()
		{
			return new PlanCount();
		}
		
		public virtual ITopPlanCount CreateTopPlanCount()
		{
			return new TopPlanCount();
		}
		
		public virtual IEstimateArea CreateEstimateArea(IFepModel model, ITopShapesContainer topShapes)
		{
			return new EstimateArea(model, topShapes);
		}
		
		//
		// Table
		// 
		public override ITable CreateTable(int rowCnt, int colCnt, double rowHeight, double colWidth, ModelFont font, uint background)
		{
			return new FepTable(rowCnt, colCnt, rowHeight, colWidth, font, background);
		}
		
		/// <summary>
		/// Cells made here are always left aligned horizontally; only the font and background come
		/// from the caller.
		/// </summary>
		public override ICell CreateCell(ModelFont font, uint background)
		{
			return new FepCell(font, background, CellHoriAlign.Left);
		}

		//
		// Highlighter
		// 
		public override ITopHighlighter CreateTopHighlighter()
		{
			return new FepTopHighlighter();
		}

		public override ITopHighlighter CreateTopHighlighter(IList<Point2d> pts)
		{
			return new FepTopHighlighter(pts);
		}

		public override IHighlighter CreateHighlighter()
		{
			return new FepHighlighter();
		}

		public override IHighlighter CreateHighlighter(IList<Point2d> pts)
		{
			return new FepHighlighter(pts);
		}

		//
		// Markup
		//
		public override ITopMarkup CreateTopMarkup()
		{
			return new FepTopMarkup();
		}

		public override ITopMarkup CreateTopMarkup(IList<Point2d> pts)
		{
			return new FepTopMarkup(pts);
		}

		public override IMarkup CreateMarkup()
		{
			return new FepMarkup();
		}

		public override IMarkup CreateMarkup(IList<Point2d> pts)
		{
			return new FepMarkup(pts);
		}
	}
}
