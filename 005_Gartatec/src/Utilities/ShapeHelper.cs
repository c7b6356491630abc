/*
 * Helpers for model shapes: XML round trips through the Xmlable formatter, fitting a Coordinate to
 * a shape's bounds, building labels and descriptions for labelled shapes, and deleting dimensions,
 * notes and handwriting from whichever layer or annotation area owns them, each removal going
 * through that parent's Commit.
 */
using System.Xml;
using Android.Content;
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.M2CloudData;
using Gartatec.Revertible;
using Gartatec.Utilities;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Resource = Gartatec.ValvoLio.Resource;
using Gartatec.Measurement;

namespace Gartatec.Utilities
{
    public static class ShapeHelper
    {
        public static string ShapeToXml(IShape shape)
        {
            IXmlFormatter xf = XmlableFactory.CreateXmlFormatter();
            XmlDocument doc = new XmlDocument();
            xf.Serialize(doc, shape);
            // The shape is written into a fresh document and its markup returned as one string,
            // the form XmlToShape reads back.
            return doc.InnerXml;
        }

        public static IShape XmlToShape(string doc)
        {
            IXmlFormatter xf = XmlableFactory.CreateXmlFormatter();
            XmlDocument document = new XmlDocument();
            // With no XmlResolver set, external resources referenced by the text are not fetched
            // during loading.
            document.XmlResolver = null;
            document.LoadXml(doc);
            // "as" yields null when the document does not deserialize to an IShape.
            return xf.Deserialize(document) as IShape;
        }

        public static void AdjustCoordinate(this IShape shape, int width, int height, Coordinate coordinate)
        {
            if (coordinate == null)
            {
                return;
            }
            // Scale 1 and a zero offset make the first bounds measurement independent of earlier
            // view state.
            coordinate.Scale = 1;
            coordinate.Offset = new Point2d(0, 0);
            RectF rectF = coordinate.LogicalToDevice(shape.GetBounds(coordinate)).ToRectF();
            // Fit factor: bounds of 200×100 into a 100×100 box give min(0.5, 1) = 0.5, so the
            // wider side fills the box.
            var scale = Math.Min(width / rectF.Width(), height / rectF.Height());
            coordinate.Scale = scale * coordinate.Scale;
            // After rescaling, doors are measured by their GeoRegion bounding rectangle rather
            // than GetBounds.
            if (shape is IDoor)
            {
                rectF = coordinate.LogicalToDevice(((IDoor)shape).GeoRegion.BoundingRect).ToRectF();
            }
            else
            {
                rectF = coordinate.LogicalToDevice(shape.GetBounds(coordinate)).ToRectF();
            }

            // Negating the new top-left corner moves it to the device origin.
            coordinate.Offset = new Point2d(0 - rectF.Left, 0 - rectF.Top);
        }

        public static int GetDuplication(this ILabelShape shape)
        {
            if (shape is ITopLevelShape tShape)
            {
                return tShape.Duplication;
            }
            // -1 marks shapes that are not top-level.
            return -1;
        }

        public static string GetShapeLabel(this ILabelShape shape, Context context)
        {
            // A missing label becomes a type name plus "#" for rooms, stairways, elevations and
            // polylines; other shape types return Label unchanged, even when null or empty.
            if (string.IsNullOrEmpty(shape.Label))
            {
                if (shape is IFepRoom)
                {
                    return context.GetString(Resource.String.room) + "#";
                }
                else if (shape is IStairway)
                {
                    return context.GetString(Resource.String.stair) + "#";
                }
                else if (shape is ITopElevation)
                {
                    return context.GetString(Resource.String.elevation) + "#";
                }
                else if (shape is ITopPolyLine)
                {
                    return context.GetString(Resource.String.segment) + "#";
                }
            }

            return shape.Label;
        }

        public static string GetLabelShapeDescription(this ILabelShape shape)
        {
            // Rooms and elevations yield "area, perimeter", an elevation using its floor region's
            // signed area; polylines give summed segment lengths; any other shape gives an empty
            // string.
            if (shape is IRoom room)
            {
                var area = Measure.AreaToString(RoomHelper.GetArea(room));
                var perimeter = Measure.LengthToString(RoomHelper.GetPemimeter(room));
                return area + ", " + perimeter;
            }
            else if (shape is ITopElevation gable)
            {
                var area = Measure.AreaToString(gable.Floor.GeoRegion.SignedArea);
                var perimeter = Measure.LengthToString(gable.Floor.GeoRegion.Perimeter);
                return area + ", " + perimeter;
            }
            else if (shape is ITopPolyLine polyLine)
            {
                var length = Measure.LengthToString(polyLine.Segments.Sum(s => s.GeoLine.Length));
                return length;
            }

            return string.Empty;
        }

        public static void Delete(this IDimensioning dimensioning)
        {
            // Top-level items owned by a layer are removed through that layer's Commit and return;
            // otherwise an annotation-area parent does the removal, and with neither parent
            // nothing happens.
            if (dimensioning is ITopDimensioning topDimensioning)
            {
                if (topDimensioning.Parent is ILayer layer)
                {
                    layer.Commit(topDimensioning, (l, d) => { l.Dimensions.Remove(d); });
                    return;
                }
            }
            if (dimensioning.Parent is IAnnotationArea area)
            {
                area.Commit(dimensioning, (l, n) => { l.Dimensions.Remove(n); });
            }

        }

        public static void Delete(this INote note)
        {
            // Same layer-then-annotation-area order as dimension deletion, applied to Notes.
            if (note is ITopNote topNote)
            {
                if (topNote.Parent is ILayer layer)
                {
                    layer.Commit(topNote, (l, n) => { l.Notes.Remove(n); });
                    return;
                }
            }
            if (note.Parent is IAnnotationArea area)
            {
                area.Commit(note, (l, n) => { l.Notes.Remove(n); });
            }


        }

        public static void Delete(this IHandwriting handwriting)
        {
            // Same order again, applied to Handwritings.
            if (handwriting is ITopHandwriting topHandwriting)
            {
                if (topHandwriting.Parent is ILayer layer)
                {
                    layer.Commit(topHandwriting, (l, n) => { l.Handwritings.Remove(n); });
                    return;
                }
            }
            if (handwriting.Parent is IAnnotationArea area)
            {
                area.Commit(handwriting, (l, n) => { l.Handwritings.Remove(n); });
            }
        }
    }
}
