/*
 * Writes floor-plan layers to a DXF drawing file as plain lines and arcs. Export sets the unit
 * from the caller's system unit and takes the coordinate divisor from GetScale. For each non-empty
 * input layer it builds a named layer group and finds the union of room, stairway and
 * top-elevation bounds. It then calls the room, stairway and top-elevation writers, which gather
 * LineData or RiseLineData records and turn each one into an entity through the ConvertToEntities
 * overloads. The shared static _exportUnit must be set before GetScale, GetDimensionUnit and
 * GetDimensionTextHeight are read, so Export calls SetExportUnit first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gartatec.Droid.Utils;
using Gartatec.Dxf;
using Gartatec.Dxf.Entities;
using Gartatec.Dxf.Header;
using Gartatec.Dxf.Objects;
using Gartatec.Dxf.Tables;
using Gartatec.Dxf.Units;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using DimensionStyle = Gartatec.Dxf.Tables.DimensionStyle;

namespace Gartatec.Fep.Export
{
    public static class DxfExport
    {
        /// <summary>
        /// Shared by every export in the process; Feet is the value until SetExportUnit runs.
        /// </summary>
        static DxfExportUnit _exportUnit = DxfExportUnit.Feet;
        public static DxfExportUnit ExportUnit
        {
            get => _exportUnit;
            // Only SetExportUnit writes this; an equal value returns early and leaves the field as
            // it is.
            private set
            {
                if (_exportUnit == value)
                    return;
                _exportUnit = value;
            }
        }

        #region DimensionStyle
        /// <summary>
        /// Base text height, divided by the unit scale: Feet gives 127 / 25.4 = 5, Centimeter 12.7,
        /// Millimeter 127, Meter 0.127.
        /// </summary>
        const double _dimensionTextHeight = 127.0;
        public static double GetDimensionTextHeight()
        {
            double scale = GetScale();
            return _dimensionTextHeight / scale;
        }
        /// <summary>
        /// Feet, and any value not listed, use architectural dimension units; the metric units use
        /// decimal.
        /// </summary>
        public static LinearUnitType GetDimensionUnit()
        {
            switch (_exportUnit)
            {
                case DxfExportUnit.Feet:
                    return LinearUnitType.Architectural;
                case DxfExportUnit.Centimeter:
                    return LinearUnitType.Decimal;
                case DxfExportUnit.Millimeter:
                    return LinearUnitType.Decimal;
                case DxfExportUnit.Meter:
                    return LinearUnitType.Decimal;
                default:
                    return LinearUnitType.Architectural;
            }
        }
        /// <summary>
        /// Every exported coordinate, radius and height is divided by this value; for example, a
        /// 2540-long wall becomes 100 under Feet and 254 under Centimeter. Unknown units fall back
        /// to 1, which leaves coordinates unchanged.
        /// </summary>
        public static double GetScale()
        {
            switch (_exportUnit)
            {
                case DxfExportUnit.Feet:
                    return 25.4;
                case DxfExportUnit.Centimeter:
                    return 10.0;
                case DxfExportUnit.Millimeter:
                    return 1.0;
                case DxfExportUnit.Meter:
                    return 1000.0;
                default:
                    return 1.0;
            }
        }
        /// <summary>
        /// Inch has no export unit of its own and maps to Feet, so it shares the Feet divisor and
        /// architectural dimension units; any unit not listed falls back to Millimeter.
        /// </summary>
        private static void SetExportUnit(Gartatec.Dimensions.Units units)
        {
            DxfExportUnit exportUnit;
            switch (units)
            {
                case Gartatec.Dimensions.Units.Millimeter:
                    exportUnit = DxfExportUnit.Millimeter;
                    break;
                case Gartatec.Dimensions.Units.Centimeter:
                    exportUnit = DxfExportUnit.Centimeter;
                    break;
                case Gartatec.Dimensions.Units.Meter:
                    exportUnit = DxfExportUnit.Meter;
                    break;
                case Gartatec.Dimensions.Units.Feet:
                    exportUnit = DxfExportUnit.Feet;
                    break;
                case Gartatec.Dimensions.Units.Inch:
                    exportUnit = DxfExportUnit.Feet;
                    break;
                default:
                    exportUnit = DxfExportUnit.Millimeter;
                    break;
            }
            ExportUnit = exportUnit;
        }
        /// <summary>
        /// The style values come from GetDimensionTextHeight and GetDimensionUnit as they evaluate
        /// during the class's static initialization, when _exportUnit holds whatever it holds at
        /// that moment.
        /// </summary>
        private static readonly DimensionStyle RoomStyle = new DimensionStyle("Room")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.ByBlock,
        };
        private static readonly DimensionStyle StairwayStyle = new DimensionStyle("Stairway")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.ByBlock,
        };
        private static readonly DimensionStyle SkeletonStyle = new DimensionStyle("Skeleton")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.ByBlock,
        };
        /// <summary>
        /// Elevation text is cyan; room, stairway and skeleton text use ByBlock, and door and
        /// window text uses yellow.
        /// </summary>
        private static readonly DimensionStyle ElevationStyle = new DimensionStyle("Elevation")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.Cyan,
        };
        private static readonly DimensionStyle DoorStyle = new DimensionStyle("Door")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.Yellow,
        };
        private static readonly DimensionStyle WindowStyle = new DimensionStyle("Window")
        {
            DIMTXT = GetDimensionTextHeight(),
            DIMLUNIT = GetDimensionUnit(),
            DIMASZ = 0,
            DIMCLRT = AciColor.Yellow,
        };
        #endregion

        #region Layer
        /// <summary>
        /// Holds the seven layers made for one input layer: one for drawn geometry and one per
        /// dimension category.
        /// </summary>
        sealed private class LayerGroup
        {
            public readonly Layer layerCommon;
            public readonly Layer layerDimensionRoom;
            public readonly Layer layerDimensionStairway;
            public readonly Layer layerDimensionSkeleton;
            public readonly Layer layerDimensionDoor;
            public readonly Layer layerDimensionWindow;
            public readonly Layer layerDimensionElevation;

            public LayerGroup(Layer layerCommon, Layer layerDimensionRoom
                , Layer layerDimensionStairway, Layer layerDimensionSkeleton
                , Layer layerDimensionDoor, Layer layerDimensionWindow
                , Layer layerDimensionElevation)
            {
                this.layerCommon = layerCommon;
                this.layerDimensionRoom = layerDimensionRoom;
                this.layerDimensionStairway = layerDimensionStairway;
                this.layerDimensionSkeleton = layerDimensionSkeleton;
                this.layerDimensionDoor = layerDimensionDoor;
                this.layerDimensionWindow = layerDimensionWindow;
                this.layerDimensionElevation = layerDimensionElevation;
            }
        }
        /// <summary>
        /// Layer names start with the 1-based position of the input layer and its name; for
        /// example, index 2 and name "Ground" give "2_Ground_Common", "2_Ground_D_Room" and so on.
        /// Identical names and indices give identical layer names.
        /// </summary>
        private static LayerGroup CreateLayerGroup(int index, string name)
        {
            Layer layerC = new Layer($"{index}_{name}_Common");
            Layer layerDR = new Layer($"{index}_{name}_D_Room");
            Layer layerDS = new Layer($"{index}_{name}_D_Stairway");
            Layer layerDSk = new Layer($"{index}_{name}_D_Skeleton");
            Layer layerDD = new Layer($"{index}_{name}_D_Door");
            Layer layerDW = new Layer($"{index}_{name}_D_Window");
            Layer layerDE = new Layer($"{index}_{name}_D_Elevation");
            return new LayerGroup(layerC, layerDR, layerDS, layerDSk,
                layerDD, layerDW, layerDE);
        }
        #endregion

        #region AutoCad layout setting
        /// <summary>
        /// Paper is 841 by 594 and the plot scale is 1:48 for imperial or 1:50 otherwise; every
        /// size is then multiplied by that denominator.
        /// </summary>
        private static void SetLayoutProperties(Layout layout)
        {
            layout.PlotSettings.PrintScaleNumerator = 1.0;
            if (Measure.CurrentSystem == MeasureSystem.Imperial)
            {
                layout.PlotSettings.PaperUnits = PlotPaperUnits.Milimeters;
                layout.PlotSettings.PrintScaleDenominator = 48.0;
            }
            else
            {
                layout.PlotSettings.PaperUnits = PlotPaperUnits.Milimeters;
                layout.PlotSettings.PrintScaleDenominator = 50.0;
            }
            layout.PlotSettings.PaperSize = new VectorDxf2(841, 594);
            // For example, the metric case gives scale 50, image origin (420.5, 297) * 50 =
            // (21025, 14850) and a viewport of 42050 by 29700.
            double scale = (double)layout.PlotSettings.PrintScaleDenominator / (double)layout.PlotSettings.PrintScaleNumerator;
            layout.PlotSettings.PaperRotation = PlotRotation.NoRotation;
            layout.PlotSettings.PaperImageOrigin = layout.PlotSettings.PaperSize / 2 * scale;

            layout.Viewport.Width = layout.PlotSettings.PaperSize.X * scale;
            layout.Viewport.Height = layout.PlotSettings.PaperSize.Y * scale;
            layout.Viewport.ViewCenter = new VectorDxf2(layout.Viewport.Width / 2, layout.Viewport.Height / 2);
            // Multiplies the viewport's existing ViewHeight and does not set a fixed one.
            layout.Viewport.ViewHeight = layout.Viewport.ViewHeight * 2 * scale;
        }
        #endregion

        #region FepLayer Exporting
        /// <summary>
        /// Returns the union of all room floors, stairway bounds and top-elevation floors, or null
        /// when all three lists are empty. Each group either starts the rectangle or expands the
        /// one built by the groups before it.
        /// </summary>
        private static Rect2d? GetFepLayerBoundingRect(IList<IRoom> rooms, IList<IStairway> stairways, IList<ITopElevation> topElevations)
        {
            Rect2d? fepLayerBoundingRect = null;
            if (rooms.Count > 0)
            {
                // Rect2d is a value type here (it is used as Rect2d?), so rect is a local copy and
                // ExpandToInclude changes only that copy.
                Rect2d rect = rooms[0].Floor.GeoRegion.BoundingRect;
                for (int i = 1; i < rooms.Count; i++)
                {
                    rect.ExpandToInclude(rooms[i].Floor.GeoRegion.BoundingRect);
                }
                fepLayerBoundingRect = rect;
            }
            if (stairways.Count > 0)
            {
                var boundRect = StairwayHelper.GetStairwayBounds(stairways[0]);
                Rect2d rect;
                // Stairways alone start a new rectangle; otherwise the room rectangle is widened
                // to include them.
                if (!fepLayerBoundingRect.HasValue)
                {
                    rect = boundRect;
                }
                else
                {
                    rect = fepLayerBoundingRect.Value;
                    rect.ExpandToInclude(boundRect);
                }
                for (int i = 1; i < stairways.Count; i++)
                {
                    rect.ExpandToInclude(StairwayHelper.GetStairwayBounds(stairways[i]));
                }
                fepLayerBoundingRect = rect;
            }
            if (topElevations.Count > 0)
            {
                var boundRect = topElevations[0].Floor.GeoRegion.BoundingRect;
                Rect2d rect;
                if (!fepLayerBoundingRect.HasValue)
                {
                    rect = boundRect;
                }
                else
                {
                    rect = fepLayerBoundingRect.Value;
                    rect.ExpandToInclude(boundRect);
                }
                for (int i = 1; i < topElevations.Count; i++)
                {
                    rect.ExpandToInclude(topElevations[i].Floor.GeoRegion.BoundingRect);
                }
                fepLayerBoundingRect = rect;
            }
            return fepLayerBoundingRect;
        }
        /// <summary>
        /// Draws every room outline, wall-frame rectangle, nested floor elevation, door and window
        /// of one layer. Each geometry is shifted so the layer's bounding rectangle starts at the
        /// origin, then divided by scale.
        /// </summary>
        private static void WriteRoomContoursToDXF(DxfDocument dxf, LayerGroup g, Rect2d boundingRect, IRoom[] rooms, double scale = 1)
        {
            //计算偏移量，负偏移
            Point2d offset = new Point2d(boundingRect.BottomLeft.X * -1, boundingRect.BottomLeft.Y * -1);
            //墙体轮廓线
            LineData[] roomContours = rooms.SelectMany(rm => rm.Floor.GeoRegion.PolyInfo.PolyLines)
                .Select(ln => new LineData(ln, RoomStyle, g.layerCommon, g.layerDimensionRoom))
                .ToArray();
            //组成墙体的矩形框
            LineData[] internalContours = rooms.Where(r => r.WallSectionFrame != null && r.WallSectionFrame.SignedArea > 0)
                .Select(rm => rm.WallSectionFrame).SelectMany(rgn => rgn.PolyInfo.PolyLines)
                .Select(ln => new LineData(ln, SkeletonStyle, g.layerCommon, g.layerDimensionSkeleton) { IsShowDimension = false })
                .ToArray();
            //门洞线
            LineData[] elevations = rooms.SelectMany(rm => GetAllElevationsOnFloor(rm))
                .SelectMany(ele => ele.Floor.GeoRegion.PolyInfo.PolyLines).Select(ln => CreateLineReverse(ln))
                .Select(ln => new LineData(ln, ElevationStyle, g.layerCommon, g.layerDimensionElevation))
                .ToArray();
            //门
            LineData[] doors = rooms.SelectMany(rm => rm.OwnWallUnits).OfType<IDoor>().SelectMany(door => CreateDoorLineDatas(door, g))
                .ToArray();
            //窗户
            LineData[] winodws = rooms.SelectMany(rm => rm.OwnWallUnits).OfType<IWindow>()
                .SelectMany(wu => ((IAreaShape)wu).GeoRegion.PolyInfo.PolyLines).Select(ln => CreateLineReverse(ln))
                .Select(ln => new LineData(ln, WindowStyle, g.layerCommon, g.layerDimensionWindow))
                .ToArray();

            // Entities are added in this order: room outlines, frames, elevations, doors, windows.
            LineData[] allLines = new LineData[0].Concat(roomContours).Concat(internalContours)
                .Concat(elevations).Concat(doors).Concat(winodws)
                .ToArray();
            foreach (var item in allLines)
            {
                Line2dObj ln = item.line;
                DimensionStyle dimensionStyle = item.style;
                Layer layerCommon = item.layerCommon;
                Layer layerDimension = item.layerDimension;
                EntityObject en = ConvertToEntities(ln, offset, scale);
                // Every entity goes on the common layer of the group; the dimension layer carried
                // by the record is not assigned here.
                en.Layer = layerCommon;
                dxf.AddEntity(en);
            }

        }
        /// <summary>
        /// Returns a door's reversed outline plus the leaf shapes and swing arcs chosen by its
        /// style. The door region needs at least three edges, because edge 0 is taken as the front
        /// and edge 2 as the back.
        /// </summary>
        private static LineData[] CreateDoorLineDatas(IDoor door, LayerGroup g)
        {
            List<LineData> lines = new List<LineData>();
            //门轮廓
            lines.AddRange(door.GeoRegion.PolyInfo.PolyLines.Select(ln => CreateLineReverse(ln))
                .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor)));

            //门扇
            var lnFront = door.GeoRegion.Lines[0];
            var lnBack = door.GeoRegion.Lines[2];
            // An inward door hinges on the front edge; OpenLeft swaps its endpoints and turns the
            // leaf left. An outward door hinges on the back edge with the turn mirrored, so
            // OpenLeft keeps the endpoints and turns right.
            bool isDirectionLeft = false;
            Point2d doorFrom = lnFront.From;
            Point2d doorTo = lnFront.To;
            Point2d doorMidPt = lnFront.MidPoint;
            if (door.OpenIn)
            {
                doorMidPt = lnFront.MidPoint;
                if (door.OpenLeft)
                {
                    isDirectionLeft = true;
                    doorFrom = lnFront.To;
                    doorTo = lnFront.From;
                }
                else
                {
                    isDirectionLeft = false;
                    doorFrom = lnFront.From;
                    doorTo = lnFront.To;
                }
            }
            else
            {
                doorMidPt = lnBack.MidPoint;
                if (door.OpenLeft)
                {
                    isDirectionLeft = false;
                    doorFrom = lnBack.From;
                    doorTo = lnBack.To;
                }
                else
                {
                    isDirectionLeft = true;
                    doorFrom = lnBack.To;
                    doorTo = lnBack.From;
                }
            }

            switch (door.Style)
            {
                // One leaf spans the whole opening, from the hinge end to the far end, and gets a
                // swing arc.
                case Model.DoorStyle.Common:
                    {
                        GetDoorCommonLeaf(doorFrom, doorTo, isDirectionLeft, out Polygon2d leafRegion, out Arc2d movementArc);
                        lines.AddRange(leafRegion.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.Add(new LineData(movementArc, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false });
                    }
                    break;
                // A French (double) door has two leaves that each span from one jamb to the midpoint,
                // turning to opposite sides.
                case Model.DoorStyle.French:
                    {
                        GetDoorCommonLeaf(doorFrom, doorMidPt, isDirectionLeft, out Polygon2d leafRegion, out Arc2d movementArc);
                        GetDoorCommonLeaf(doorTo, doorMidPt, !isDirectionLeft, out Polygon2d leafRegion2, out Arc2d movementArc2);
                        lines.AddRange(leafRegion.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.Add(new LineData(movementArc, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false });
                        lines.AddRange(leafRegion2.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.Add(new LineData(movementArc2, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false });
                    }
                    break;
                // An inward folding door folds from doorFrom with the chosen turn; an outward one
                // starts from the other end and turns the other way.
                case Model.DoorStyle.Folding:
                    {
                        GetDoorFoldingLeaf(door.OpenIn ? doorFrom : doorTo, door.OpenIn ? doorTo : doorFrom, door.OpenIn ? isDirectionLeft : !isDirectionLeft
                            , out Polygon2d leadRegion, out Polygon2d leadRegion2);
                        lines.AddRange(leadRegion.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.AddRange(leadRegion2.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                    }
                    break;
                // Each half of the opening gets its own folding pair, starting from opposite ends
                // toward the midpoint with opposite turns; no arcs are drawn.
                case Model.DoorStyle.DoubleFolding:
                    {
                        GetDoorFoldingLeaf(doorFrom, doorMidPt, isDirectionLeft
                            , out Polygon2d leadRegion, out Polygon2d leadRegion2);
                        GetDoorFoldingLeaf(doorTo, doorMidPt, !isDirectionLeft
                            , out Polygon2d leadRegion3, out Polygon2d leadRegion4);
                        lines.AddRange(leadRegion.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.AddRange(leadRegion2.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.AddRange(leadRegion3.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                        lines.AddRange(leadRegion4.PolyInfo.PolyLines
                            .Select(ln => new LineData(ln, DoorStyle, g.layerCommon, g.layerDimensionDoor) { IsShowDimension = false }));
                    }
                    break;
                // Sliding doors, and any style not listed, keep only their outline.
                case Model.DoorStyle.Sliding:
                    break;
                default:
                    break;
            }
            return lines.ToArray();
        }
        /// <summary>
        /// Builds the leaf as a four-corner polygon: hinge p1, p2 at the end of the turned opening
        /// vector, and a 50-thick side along the opening direction. The swing arc runs from p2 to
        /// doorTo.
        /// </summary>
        private static void GetDoorCommonLeaf(Point2d doorFrom, Point2d doorTo, bool isTurnLeft
            , out Polygon2d leafRegion, out Arc2d movementArc)
        {
            double doorLength = 50;
            var unitDoorVector = doorTo - doorFrom;
            double width = unitDoorVector.Length;
            Vector2d turnDirectionDoorVt = unitDoorVector;
            if (isTurnLeft)
            {
                turnDirectionDoorVt.TurnLeft();

            }
            else
            {
                turnDirectionDoorVt.TurnRight();
            }
            var p1 = doorFrom;
            var p2 = doorFrom + turnDirectionDoorVt;
            Vector2d edgeVt = unitDoorVector;
            edgeVt.SetLength(doorLength);
            var p3 = p2 + edgeVt;
            var p4 = p1 + edgeVt;
            List<Point2d> points = new List<Point2d>() { p1, p2, p3, p4 };

            // The arc's middle point starts halfway between p2 and doorTo and is pushed out to the
            // opening width from the hinge, so it lies on the circle around p1. For example, from
            // (0,0) to (900,0) with a turned vector of (0,900), the midpoint (450,450) becomes
            // about (636.4, 636.4).
            Point2d arcMidPoint = p2 + (doorTo - p2) / 2;
            var arcMovementtVt = arcMidPoint - p1;
            arcMovementtVt.SetLength(width);
            arcMidPoint = p1 + arcMovementtVt;
            leafRegion = new Polygon2d(points, false);
            movementArc = new Arc2d(p2, doorTo, arcMidPoint);
        }

        /// <summary>
        /// Halves the span first, so each panel is half as long as the given span. The second panel
        /// is the first moved 50 further along the opening direction. For example, (0,0) to (900,0)
        /// gives 450-long panels whose bases start at (0,0) and (50,0).
        /// </summary>
        private static void GetDoorFoldingLeaf(Point2d doorFrom, Point2d doorTo, bool isTurnLeft
            , out Polygon2d leafRegion1, out Polygon2d leafRegion2)
        {
            double doorLength = 50;
            doorTo = doorFrom + (doorTo - doorFrom) / 2;
            var unitDoorVector = doorTo - doorFrom;
            var width = unitDoorVector.Length;
            Vector2d turnDirectionDoorVt = unitDoorVector;
            if (isTurnLeft)
            {
                turnDirectionDoorVt.TurnLeft();

            }
            else
            {
                turnDirectionDoorVt.TurnRight();
            }
            var p1 = doorFrom;
            var p2 = doorFrom + turnDirectionDoorVt;

            Vector2d edgeVt = unitDoorVector;
            edgeVt.SetLength(doorLength);
            var p3 = p2 + edgeVt;
            var p4 = p1 + edgeVt;
            List<Point2d> points = new List<Point2d>() { p1, p2, p3, p4 };

            leafRegion1 = new Polygon2d(points, false);
            leafRegion2 = new Polygon2d(points.Select(pt => pt + edgeVt).ToList(), false);
        }

        /// <summary>
        /// Draws each top elevation's floor outline and all the elevations nested beneath it. It
        /// uses the same bottom-left shift as the room writer, so all of a layer's geometry shares
        /// one origin.
        /// </summary>
        private static void WriteTopElevationToDXF(DxfDocument dxf, LayerGroup g, Rect2d boundingRect, ITopElevation[] topElevations, double scale = 1)
        {
            //计算偏移量，负偏移
            Point2d offset = new Point2d(boundingRect.BottomLeft.X * -1, boundingRect.BottomLeft.Y * -1);
            //墙体轮廓线
            LineData[] lvposContours = topElevations.SelectMany(te => te.Floor.GeoRegion.PolyInfo.PolyLines)
                .Select(pl => new LineData(pl, ElevationStyle, g.layerCommon, g.layerDimensionSkeleton))
                .ToArray();
            //门洞线
            LineData[] lvElevationLines = topElevations.SelectMany(te => GetAllElevationsOnFloor(te))
                .SelectMany(ele => ele.Floor.GeoRegion.PolyInfo.PolyLines).Select(ln => CreateLineReverse(ln))
                .Select(ln => new LineData(ln, ElevationStyle, g.layerCommon, g.layerDimensionElevation))
                .ToArray();
            // Outlines go in before the reversed elevation lines, and every entity is placed on
            // the common layer.
            LineData[] allLines = new LineData[0].Concat(lvposContours).Concat(lvElevationLines).ToArray();

            foreach (var item in allLines)
            {
                Line2dObj ln = item.line;
                DimensionStyle dimensionStyle = item.style;
                Layer layerCommon = item.layerCommon;
                Layer layerDimension = item.layerDimension;
                EntityObject en = ConvertToEntities(ln, offset, scale);
                en.Layer = layerCommon;
                dxf.AddEntity(en);
            }
        }
        /// <summary>
        /// Draws stair steps in 3D: each step outline is raised to the running height of its
        /// stairway, and a vertical rise segment is added at both ends of its tread line.
        /// </summary>
        private static void WriteStairwayToDXF(DxfDocument dxf, LayerGroup g, Rect2d boundingRect, IStairway[] stairways, double scale = 1)
        {
            //计算偏移量，负偏移
            Point2d offset = new Point2d(boundingRect.BottomLeft.X * -1, boundingRect.BottomLeft.Y * -1);
            List<Tuple<LineData, double>> lines = new List<Tuple<LineData, double>>();
            List<RiseLineData> riseLines = new List<RiseLineData>();
            foreach (var stair in stairways)
            {
                // Height restarts at zero for each stairway and grows by the unit's RiseHeight
                // before each step is drawn. For example, a unit of rise 170 with 3 steps followed
                // by one of rise 160 with 2 steps puts the steps at 170, 340, 510, 670 and 830.
                double currentHeight = 0;
                foreach (var stairUnit in stair.Units)
                {
                    double step = stairUnit.RiseHeight;
                    foreach (var stairStep in stairUnit.Steps)
                    {
                        currentHeight += step;
                        foreach (var line in stairStep.GeoRegion.Lines)
                        {
                            LineData lineData = new LineData(line, StairwayStyle, g.layerCommon, g.layerDimensionStairway);
                            lines.Add(new Tuple<LineData, double>(lineData, currentHeight));
                        }
                        Line2dObj line2 = stairStep.TreadLine.GeoLine;
                        // Each rise segment runs from the previous height up to this step's
                        // height, at the tread line's start point and again at its end point.
                        RiseLineData riseLineData = new RiseLineData(Tuple.Create(new Point3D(line2.From.X, line2.From.Y, currentHeight - step), new Point3D(line2.From.X, line2.From.Y, currentHeight)), StairwayStyle, g.layerCommon, g.layerDimensionStairway);
                        riseLines.Add(riseLineData);
                        RiseLineData riseLineData2 = new RiseLineData(Tuple.Create(new Point3D(line2.To.X, line2.To.Y, currentHeight - step), new Point3D(line2.To.X, line2.To.Y, currentHeight)), StairwayStyle, g.layerCommon, g.layerDimensionStairway);
                        riseLines.Add(riseLineData2);
                    }
                }
            }

            foreach (var item in lines)
            {
                LineData lineData = item.Item1;
                Line2dObj ln = lineData.line;
                Layer layerCommon = lineData.layerCommon;
                // The height travels in the offset's Z, so the 3D overload gives both endpoints
                // that elevation divided by scale.
                Point3D offset3D = new Point3D(offset.X, offset.Y, item.Item2);
                EntityObject en = ConvertToEntities(ln, offset3D, scale);
                en.Layer = layerCommon;
                dxf.AddEntity(en);
            }
            foreach (var line in riseLines)
            {
                var ln = line.line;
                Layer layerCommon = line.layerCommon;
                // Rise segments go through the tuple overload, which keeps each point's own Z.
                EntityObject en = ConvertToEntities(ln, offset, scale);
                en.Layer = layerCommon;
                dxf.AddEntity(en);
            }
        }

        /// <summary>
        /// Reverses the line returned by CloneAsLine2dArc2d rather than the line that was passed
        /// in.
        /// </summary>
        private static Line2dObj CreateLineReverse(Line2dObj line)
        {
            Line2dObj lnReverse = GeoApiLine.CloneAsLine2dArc2d(line);
            lnReverse.ReverseDirection();
            return lnReverse;
        }
        /// <summary>
        /// Walks the nested elevations depth first, yielding each elevation before the ones beneath
        /// it. Each elevation is itself treated as a prism, and the sequence is produced lazily as
        /// it is enumerated.
        /// </summary>
        private static IEnumerable<IElevation> GetAllElevationsOnFloor(IPrism prism)
        {
            foreach (var ele in prism.FloorElevations)
            {
                yield return (ele);
                IEnumerable<IElevation> eles = GetAllElevationsOnFloor(ele);
                foreach (var ele2 in eles)
                {
                    yield return ele2;
                }
            }
        }

        #region Convert to Entity

        /// <summary>
        /// Adds the 2D offset to X and Y only, and divides all three coordinates, Z included, by
        /// scale.
        /// </summary>
        private static Dxf.Entities.EntityObject ConvertToEntities(Tuple<Point3D, Point3D> ln, Point2d offset, double scale = 1)
        {
            var pointFrom = new VectorDxf3((offset.X + ln.Item1.X) / scale, (offset.Y + ln.Item1.Y) / scale, ln.Item1.Z / scale);
            var pointTo = new VectorDxf3((offset.X + ln.Item2.X) / scale, (offset.Y + ln.Item2.Y) / scale, ln.Item2.Z / scale);
            return new Dxf.Entities.Line(pointFrom, pointTo);
        }
        /// <summary>
        /// Every output point takes offset.Z / scale as its elevation, so one call draws at a
        /// single height.
        /// </summary>
        private static Dxf.Entities.EntityObject ConvertToEntities(Line2dObj ln, Point3D offset, double scale = 1)
        {
            EntityObject en;
            if (ln is Line2dAbs lna)
            {
                var pointFrom = new VectorDxf3((offset.X + ln.From.X) / scale, (offset.Y + ln.From.Y) / scale, offset.Z / scale);
                var pointTo = new VectorDxf3((offset.X + ln.To.X) / scale, (offset.Y + ln.To.Y) / scale, offset.Z / scale);
                en = new Dxf.Entities.Line(pointFrom, pointTo);
            }
            else
            {
                // Any shape that is not Line2dAbs must be an Arc2dAbs, or this cast throws.
                Arc2dAbs ar = (Arc2dAbs)ln;
                var center = new VectorDxf3((offset.X + ar.Center.X) / scale
                    , (offset.Y + ar.Center.Y) / scale, offset.Z / scale);
                double radius = ar.Radius / scale;
                double startAngle = (ar.From - ar.Center).Angle.Degree;
                double endAngle = (ar.To - ar.Center).Angle.Degree;
                // DXF arcs run counter-clockwise from start angle to end angle, so a clockwise arc
                // is written with its angles swapped to cover the same sweep.
                en = ar.IsClockwise ? new Dxf.Entities.Arc(center, radius, endAngle, startAngle) : new Dxf.Entities.Arc(center, radius, startAngle, endAngle);
            }
            return en;
        }
        /// <summary>
        /// Makes flat entities: endpoints and the arc centre are shifted by offset and divided by
        /// scale, and the radius is divided by scale. Angles are measured from the centre in
        /// degrees and are not scaled.
        /// </summary>
        private static Dxf.Entities.EntityObject ConvertToEntities(Line2dObj ln, Point2d offset, double scale = 1)
        {
            EntityObject en;
            if (ln is Line2dAbs lna)
            {
                var pointFrom = new VectorDxf2((offset.X + ln.From.X) / scale, (offset.Y + ln.From.Y) / scale);
                var pointTo = new VectorDxf2((offset.X + ln.To.X) / scale, (offset.Y + ln.To.Y) / scale);
                var angle = (ln.To - ln.From).Angle.Degree;
                en = new Dxf.Entities.Line(pointFrom, pointTo);
            }
            else
            {
                Arc2dAbs ar = (Arc2dAbs)ln;
                var center = new VectorDxf2((offset.X + ar.Center.X) / scale
                    , (offset.Y + ar.Center.Y) / scale);
                double radius = ar.Radius / scale;
                double startAngle = (ar.From - ar.Center).Angle.Degree;
                double endAngle = (ar.To - ar.Center).Angle.Degree;
                en = ar.IsClockwise ? new Dxf.Entities.Arc(center, radius, endAngle, startAngle) : new Dxf.Entities.Arc(center, radius, startAngle, endAngle);
            }
            return en;
        }

        /// <summary>
        /// One drawable shape together with the style and the two layers chosen for it.
        /// IsShowDimension starts true; wall frames and door leaves set it to false.
        /// </summary>
        sealed private class LineData
        {
            public readonly Line2dObj line;
            public readonly DimensionStyle style;
            public readonly Layer layerCommon;
            public readonly Layer layerDimension;
            bool isShowDimension = true;
            public bool IsShowDimension { get => isShowDimension; set => isShowDimension = value; }

            public LineData(Line2dObj line, DimensionStyle style, Layer layerCommon, Layer layerDimension)
            {
                this.line = line;
                this.style = style;
                this.layerCommon = layerCommon;
                this.layerDimension = layerDimension;
            }
        }
        /// <summary>
        /// Same role as LineData, but holds a 3D segment given by two points, used for stair
        /// risers.
        /// </summary>
        sealed private class RiseLineData
        {
            public readonly Tuple<Point3D, Point3D> line;
            public readonly DimensionStyle style;
            public readonly Layer layerCommon;
            public readonly Layer layerDimension;
            public bool IsShowDimension { get; set; } = true;

            public RiseLineData(Tuple<Point3D, Point3D> line, DimensionStyle style, Layer layerCommon, Layer layerDimension)
            {
                this.line = line;
                this.style = style;
                this.layerCommon = layerCommon;
                this.layerDimension = layerDimension;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns the result of Save; an array in which every layer is empty still writes a
        /// document with no entities.
        /// </summary>
        public static bool Export(string path, ILayer[] fepLayers, Gartatec.Dimensions.Units systemUnit = Gartatec.Dimensions.Units.Feet)
        {
            SetExportUnit(systemUnit);
            double scale = GetScale();
            // The drawing's linear units follow the export unit: architectural for Feet, decimal
            // for metric.
            DxfDocument dxf = new DxfDocument(DxfVersion.AutoCad2004);
            dxf.DrawingVariables.LUnits = GetDimensionUnit();
            dxf.Name = "ValvoLio";
            List<Rect2d> rect2ds = new List<Rect2d>();
            for (int i = 0; i < fepLayers.Length; i++)
            {
                var fepLayer = fepLayers[i];
                // Layers with no rooms, stairs or top elevations are skipped, yet the numbering
                // below still uses their array position; for example, if the first layer is empty,
                // the second gets prefix "2_".
                if (fepLayer.Rooms.Count + fepLayer.Stairs.Count + fepLayer.TopElevations.Count == 0)
                    continue;
                var index = i + 1;
                var name = fepLayer.Name;
                var g = CreateLayerGroup(index, name);
                // Each layer is shifted by its own bounding rectangle, so all layers start at the
                // origin and overlap in the drawing.
                var boundingRect = GetFepLayerBoundingRect(fepLayer.Rooms, fepLayer.Stairs, fepLayer.TopElevations);
                if (!boundingRect.HasValue)
                    continue;
                rect2ds.Add(boundingRect.Value);
                if (fepLayer.Rooms.Count > 0)
                {
                    WriteRoomContoursToDXF(dxf, g, boundingRect.Value, fepLayer.Rooms.ToArray(), scale);
                }
                if (fepLayer.Stairs.Count > 0)
                {
                    WriteStairwayToDXF(dxf, g, boundingRect.Value, fepLayer.Stairs.ToArray(), scale);
                }
                if (fepLayer.TopElevations.Count > 0)
                {
                    WriteTopElevationToDXF(dxf, g, boundingRect.Value, fepLayer.TopElevations.ToArray(), scale);
                }

            }
            // The view is sized from the largest layer. For example, widths 12000 and 9000 with
            // height 8000 at scale 10 give width 1200 and height 800, a centre of (400, 400) and a
            // view height of 1200.
            if (rect2ds.Count > 0)
            {
                var vport = dxf.VPorts.ElementAt(0);
                var width = rect2ds.Max(rc => rc.Width) / scale;
                var height = rect2ds.Max(rc => rc.Height) / scale;
                vport.ViewCenter = new VectorDxf2(width / 3, height / 2);
                vport.ViewHeight = Math.Max(width, height);
            }
            // Creates the target file before the document is saved to the same path.
            FileUtil.CreateFile(path);
            return dxf.Save(path, false, false);
        }

        [Flags]
        public enum DxfExportUnit
        {
            /// <summary>
            /// Feet is 0, which makes it the default of an unset DxfExportUnit.
            /// </summary>
            Feet = 0,
            Meter = 1,
            Centimeter = 2,
            Millimeter = 3,
        }
    }
}
