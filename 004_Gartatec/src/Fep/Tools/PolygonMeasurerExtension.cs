/*
 * Extension helpers for polygon measurers. They add points and arcs either by running list or
 * dictionary commands at once or by building them for later execution. New points go to index 0
 * when the measurer is reversed and to the end otherwise. Two crossing tests walk each consecutive
 * pair of points as a side, building arcs from ArcDictionary, which is keyed by a side's first
 * point in list order.
 */
using Gartatec.GeometryLib;
using System.Linq;
using Gartatec.Commands;
using Gartatec.Geometries;

namespace Gartatec.Fep.Tools
{
    public static class PolygonMeasurerExtension
    {
        public static void AddPoint(this PolygonMeasurer polygonMeasure, CommandManager commandManager,Point2d point)
        {
            // AddPoint executes the insert through the command manager right away, while the
            // CreateAddPointCommand overloads only return the command.
            var id = GetIndexForAdd(polygonMeasure);
            commandManager.ExecuteListInsert(polygonMeasure.Points, id, point);
        }

        public static Command CreateAddPointCommand(this PolygonMeasurer polygonMeasure, Point2d point)
        {
            var id = GetIndexForAdd(polygonMeasure);
            return Command.CreateListInsert(polygonMeasure.Points, id, point);
        }

        public static Command CreateAddPointCommand(this PolygonMeasurer polygonMeasure)
        {
            var id = GetIndexForAdd(polygonMeasure);
            // CurrentPoint must have a value; reading Value on an empty nullable throws
            // InvalidOperationException.
            return Command.CreateListInsert(polygonMeasure.Points, id, polygonMeasure.CurrentPoint.Value);
        }

        public static Command CreateAddArcCommand(this PolygonMeasurer measurer, Point2d point, Point2d pointOnArc)
        {
            var lastPoint = measurer.GetLastPoint().Value;
            // The arc is keyed by the point its side starts from in list order. When reversed,
            // that is the new point, since it will be inserted at index 0; otherwise it is the
            // current last point.
            var fromPoint = measurer.IsReversed ? point : lastPoint;
            return Command.CreateDictionaryAdd(measurer.ArcDictionary, fromPoint, pointOnArc);
        }

        public static int GetIndexForAdd(this PolygonMeasurer polygonMeasure)
        {
            // For example, with three points this gives 0 when reversed and 3 otherwise.
            return polygonMeasure.IsReversed ? 0 : polygonMeasure.Points.Count;
        }

        public static bool LineCrossesPolygon(this PolygonMeasurer polygonMeasure, Line2dObj line)
        {
            return polygonMeasure.LineCrossesPolygon(line.From, line.To);
        }

        public static bool LineCrossesPolygon(this PolygonMeasurer polygonMeasure, Point2d from, Point2d to)
        {
            var points = polygonMeasure.Points;
            CrossPoint2d crosspoint = new CrossPoint2d();
            // Each side runs from index to index+1, so fewer than two points means no sides and a
            // result of false.
            for (int index = 0; index < points.Count - 1; index++)
            {
                var isCross = false;
                if (polygonMeasure.IsArc(points[index]))
                {
                    var onArcPoint = polygonMeasure.ArcDictionary[points[index]];
                    isCross = GeoApiLine.Arc_Line_Crosses(new Arc2d(points[index], points[index + 1], onArcPoint), from, to, ref crosspoint, ref crosspoint, LinePart.Start, LinePart.Start) > 0;
                }
                else if (points.Count > 2 && ((index == 0 && !polygonMeasure.IsReversed) || (index == points.Count - 2 && polygonMeasure.IsReversed)))
                    isCross = GeoApiLine.Line_Crosses(points[index], points[index + 1], from, to, ref crosspoint, LinePart.Maximum, LinePart.Start);
                else if (index != 0 && index != points.Count - 2)
                    isCross = GeoApiLine.Line_Crosses(points[index], points[index + 1], from, to, ref crosspoint, LinePart.Maximum, LinePart.Maximum);
                else
                    isCross = GeoApiLine.Line_Crosses(points[index], points[index + 1], from, to, ref crosspoint, LinePart.Start, LinePart.Maximum);

                if (isCross)
                    return true;
            }
            return false;
        }

        public static ValidateResult ValidateLastLineCrosses(this PolygonMeasurer polygonMeasure, Point2d lastPoint)
        {
            // A single point has no last side yet, so there is nothing to cross.
            if (polygonMeasure.Points.Count == 1)
                return new ValidateResult() { IsValid = true };

            var points = polygonMeasure.Points;
            // The candidate last side runs from the new last point back to the last-but-one point.
            var startPoint = polygonMeasure.GetLastButOnePoint().Value;
            for (int index = 0; index < points.Count - 1; index++)
            {
                // The current last side is skipped because the candidate side replaces it.
                if (polygonMeasure.IsLastSide(index))
                    continue;

                var isCross = false;
                CrossPoint2d crosspoint = new CrossPoint2d();
                if (polygonMeasure.IsArc(points[index]))
                {
                    var onArcPoint = polygonMeasure.ArcDictionary[points[index]];
                    isCross = GeoApiLine.Arc_Line_Crosses(new Arc2d(points[index], points[index + 1], onArcPoint), lastPoint, startPoint, ref crosspoint, ref crosspoint, LinePart.Start, LinePart.Start) > 0;
                }
                else if (points.Count > 2 && ((index == 0 && !polygonMeasure.IsReversed) || (index == points.Count - 2 && polygonMeasure.IsReversed)))
                    isCross = GeoApiLine.Line_Crosses(points[index], points[index + 1], lastPoint, startPoint, ref crosspoint, LinePart.Maximum, LinePart.Start);
                else
                    isCross = GeoApiLine.Line_Crosses(points[index], points[index + 1], lastPoint, startPoint, ref crosspoint, LinePart.Start, LinePart.Start);

                // Returns at the first crossing found, with a message.
                if (isCross)
                    return new ValidateResult() { Message = "Current line cross other lines", IsValid = false };
            }

            return new ValidateResult() { IsValid = true };
        }
    }
}
