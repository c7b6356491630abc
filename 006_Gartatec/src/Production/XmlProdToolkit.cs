/************************ Gartatec.XmlProdToolkit ********************/
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec
{
    namespace Production
    {
        using Polygon2dObj = Gartatec.GeometryLib.Polygon2dObj;
        using Region2dObj = Gartatec.GeometryLib.Region2dObj;
        using Poly2dInfo = Gartatec.GeometryLib.Poly2dInfo;
        using PrecisionDouble = Gartatec.Measurement.PrecisionDouble;

        /// <summary>
        /// Static helpers that store geometry values as XML attributes or child elements and read
        /// them back. Each Set/Get pair depends on the value type's ToString and FromString
        /// agreeing on one text form. Polygons, regions and lists of them are written as nested
        /// elements, and the Save/Load methods wrap whole files around those writers and readers.
        /// </summary>
        public static class XmlProdToolkit
        {
            /// <summary>
            /// Stores the text from Point2d.ToString, which GetAttributeAsPoint2d parses back with
            /// Point2d.FromString.
            /// </summary>
            public static void SetAttribute(XmlElement xmlEle, string name, Point2d value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            /// <summary>
            /// XmlElement.GetAttribute returns an empty string for a missing attribute, so a
            /// missing attribute and a present one both reach Point2d.FromString. The result is
            /// null whenever FromString rejects the text.
            /// </summary>
            public static Point2d? GetAttributeAsPoint2d(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Point2d.FromString(m2Str);
            }
            /// <summary>
            /// Falls back to def only when the parse gives no value, so callers choose the value
            /// used for an absent or unreadable attribute.
            /// </summary>
            public static Point2d GetPoint2dAttribute(XmlElement xmlEle, string name, Point2d def)
            {
                Point2d? m2Point = GetAttributeAsPoint2d(xmlEle, name);
                return m2Point == null ? def : m2Point.Value;
            }
            /// <summary>
            /// The Vector2d pair follows the same write-with-ToString, read-with-FromString pattern
            /// as Point2d. The Interval, Size2d, Angle and Rect2d pairs below repeat it.
            /// </summary>
            public static void SetAttribute(XmlElement xmlEle, string name, Vector2d value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static Vector2d? GetAttributeAsVector2d(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Vector2d.FromString(m2Str);
            }
            public static Vector2d GetVector2dAttribute(XmlElement xmlEle, string name, Vector2d def)
            {
                Vector2d? m2Vector = GetAttributeAsVector2d(xmlEle, name);
                return m2Vector == null ? def : m2Vector.Value;
            }
            public static void SetAttribute(XmlElement xmlEle, string name, Interval value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static Interval? GetAttributeAsInterval(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Interval.FromString(m2Str);
            }
            public static Interval GetIntervalAttribute(XmlElement xmlEle, string name, Interval def)
            {
                Interval? m2Val = GetAttributeAsInterval(xmlEle, name);
                return m2Val == null ? def : m2Val.Value;
            }
            public static void SetAttribute(XmlElement xmlEle, string name, Size2d value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static Size2d? GetAttributeAsSize2d(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Size2d.FromString(m2Str);
            }
            public static Size2d GetSize2dAttribute(XmlElement xmlEle, string name, Size2d def)
            {
                Size2d? m2Size = GetAttributeAsSize2d(xmlEle, name);
                return m2Size == null ? def : m2Size.Value;
            }
            public static void SetAttribute(XmlElement xmlEle, string name, Angle value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static Angle? GetAttributeAsAngle(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Angle.FromString(m2Str);
            }
            public static Angle GetAngleAttribute(XmlElement xmlEle, string name, Angle def)
            {
                Angle? m2Val = GetAttributeAsAngle(xmlEle, name);
                return m2Val == null ? def : m2Val.Value;
            }
            public static void SetAttribute(XmlElement xmlEle, string name, Rect2d value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static Rect2d? GetAttributeAsRect2d(XmlElement xmlEle, string name)
            {
                string m2Str = xmlEle.GetAttribute(name);
                return Rect2d.FromString(m2Str);
            }
            public static Rect2d GetRect2dAttribute(XmlElement xmlEle, string name, Rect2d def)
            {
                Rect2d? m2Box = GetAttributeAsRect2d(xmlEle, name);
                return m2Box == null ? def : m2Box.Value;
            }
            /// <summary>
            /// Returns null for a null polygon. The list writers rely on this to skip such items
            /// instead of appending anything.
            /// </summary>
            private static XmlElement ToXmlElement(IXmlContext cnt, string name, Polygon2dObj poly)
            {
                if (poly == null) return null;
                XmlElement xmlEle = cnt.CreateElement(name);
                ToXmlElement(xmlEle, poly);
                return xmlEle;
            }
            /// <summary>
            /// The outline is split into two attributes, endPts and arcPts, both produced in one
            /// ClosedLinesToString call. A reader must pass both strings back together to
            /// StringToClosedLines.
            /// </summary>
            private static void ToXmlElement(XmlElement xmlEle, Polygon2dObj poly)
            {
                if (xmlEle == null || poly == null) return;
                string lineStr, arcStr;
                GeoApiLineSet.ClosedLinesToString(poly.Lines, out lineStr, out arcStr);
                XmlToolkit.SetAttribute(xmlEle, "endPts", lineStr);
                XmlToolkit.SetAttribute(xmlEle, "arcPts", arcStr);
            }
            /// <summary>
            /// A missing element gives null. Otherwise a new Polygon2d is filled from the endPts
            /// and arcPts attributes and returned.
            /// </summary>
            private static Polygon2d FromXmlElementPolygon2d(XmlElement xmlEle)
            {
                if (xmlEle == null) return null;
                Polygon2d poly = new Polygon2d();
                string lineStr = XmlToolkit.GetAttribute(xmlEle, "endPts");
                string arcStr = XmlToolkit.GetAttribute(xmlEle, "arcPts");
                GeoApiLineSet.StringToClosedLines(lineStr, arcStr, poly.Lines, null);
                return poly;
            }
            /// <summary>
            /// With an empty name, the attributes are written straight onto xmlEle. Otherwise a new
            /// child element with that name is appended. A null polygon writes nothing.
            /// </summary>
            public static void ToChildElement(this XmlElement xmlEle, IXmlContext cnt, string name, Polygon2dObj poly)
            {
                if (poly == null) return;
                if (string.IsNullOrEmpty(name)) ToXmlElement(xmlEle, poly);
                else xmlEle.AppendChild(ToXmlElement(cnt, name, poly));
            }
            /// <summary>
            /// An empty name reads from xmlEle itself. Otherwise the indexer picks the first child
            /// element with that name, and a missing child yields null.
            /// </summary>
            public static Polygon2d FromChildElementPolygon2d(this XmlElement xmlEle, IXmlContext cnt, string name)
            {
                return FromXmlElementPolygon2d(string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name]);
            }

            private static XmlElement ToXmlElement(IXmlContext cnt, string name, Region2dObj rgn)
            {
                if (rgn == null) return null;
                XmlElement xmlEle = cnt.CreateElement(name);
                ToXmlElement(xmlEle, cnt, rgn);
                return xmlEle;
            }
            /// <summary>
            /// A region is written as one "frame" child followed by one "hole" child per hole, in
            /// hole index order. The reader tells a region from a plain polygon by that frame
            /// child.
            /// </summary>
            private static void ToXmlElement(XmlElement xmlEle, IXmlContext cnt, Region2dObj rgn)
            {
                if (xmlEle == null || rgn == null) return;
                XmlElement eleFrm = ToXmlElement(cnt, "frame", rgn.Frame);
                xmlEle.AppendChild(eleFrm);
                for (int ii = 0; ii < rgn.HoleCount; ++ii)
                {
                    XmlElement eleHole = ToXmlElement(cnt, "hole", rgn.GetHole(ii));
                    xmlEle.AppendChild(eleHole);
                }
            }
            /// <summary>
            /// Without a "frame" child the result is null. Holes are read from direct "hole"
            /// children in document order and added to the region built from the frame.
            /// </summary>
            private static Region2d FromXmlElementRegion2d(XmlElement xmlEle)
            {
                if (xmlEle == null) return null;
                Polygon2d poly = FromXmlElementPolygon2d(xmlEle["frame"]);
                if (poly == null) return null;
                Region2d rgn = new Region2d(poly, false);
                if (rgn == null) return null;
                XmlNodeList nl = xmlEle.SelectNodes("hole");
                foreach (XmlElement eleHole in nl)
                {
                    if (eleHole == null) continue;
                    poly = FromXmlElementPolygon2d(eleHole);
                    if (poly != null) rgn.AddHole(poly, false);
                }
                return rgn;
            }
            /// <summary>
            /// This follows the same name rule as the polygon overload: an empty name writes frame
            /// and hole children directly under xmlEle.
            /// </summary>
            public static void ToChildElement(XmlElement xmlEle, IXmlContext cnt, string name, Region2dObj rgn)
            {
                if (rgn == null) return;
                if (string.IsNullOrEmpty(name)) ToXmlElement(xmlEle, cnt, rgn);
                else xmlEle.AppendChild(ToXmlElement(cnt, name, rgn));
            }
            public static Region2d FromChildElementRegion2d(XmlElement xmlEle, IXmlContext cnt, string name)
            {
                return FromXmlElementRegion2d(string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name]);
            }

            /// <summary>
            /// PolyType.Holed selects the region form, with frame and hole children. Any other type
            /// is written as a polygon with endPts and arcPts attributes.
            /// </summary>
            private static XmlElement ToXmlElementPolyOrRgn(IXmlContext cnt, string name, Polygon2dObj poly)
            {
                if (poly == null) return null;
                if (poly.PolyType == PolyType.Holed) return ToXmlElement(cnt, name, poly as Region2dObj);
                else return ToXmlElement(cnt, name, poly);
            }
            private static void ToXmlElementPolyOrRgn(XmlElement xmlEle, IXmlContext cnt, Polygon2dObj poly)
            {
                if (poly == null) return;
                if (poly.PolyType == PolyType.Holed) ToXmlElement(xmlEle, cnt, poly as Region2dObj);
                else ToXmlElement(xmlEle, poly);
            }
            /// <summary>
            /// The form is decided by whether a "frame" child exists, matching
            /// ToXmlElementPolyOrRgn. For example, an element with a frame and two hole children
            /// reads back as a Region2d with two holes.
            /// </summary>
            private static Polygon2dObj FromXmlElementPolyOrRng(XmlElement xmlEle)
            {
                if (xmlEle == null) return null;
                if (xmlEle["frame"] != null) return FromXmlElementRegion2d(xmlEle);
                else return FromXmlElementPolygon2d(xmlEle);
            }
            /// <summary>
            /// With an empty name, the polygon or region is written into xmlEle itself rather than
            /// into a new child.
            /// </summary>
            public static void ToChildElementPolyOrRgn(XmlElement xmlEle, IXmlContext cnt, string name, Polygon2dObj poly)
            {
                if (poly == null) return;
                if (string.IsNullOrEmpty(name)) ToXmlElementPolyOrRgn(xmlEle, cnt, poly);
                else xmlEle.AppendChild(ToXmlElementPolyOrRgn(cnt, name, poly));
            }
            public static Polygon2dObj FromChildElementPolyOrRng(XmlElement xmlEle, IXmlContext cnt, string name)
            {
                return FromXmlElementPolyOrRng(string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name]);
            }

            /// <summary>
            /// With an empty name, "item" children go directly under xmlEle. Otherwise a group
            /// element is created and appended only if it received at least one item, so an empty
            /// list leaves no empty element behind.
            /// </summary>
            public static void ToChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Polygon2d> items)
            {
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
                foreach (Polygon2dObj poly in items)
                {
                    XmlElement eleItem = ToXmlElement(cnt, "item", poly);
                    if (eleItem != null) eleGrp.AppendChild(eleItem);
                }
                if (eleGrp.ChildNodes.Count != 0 && eleGrp != xmlEle) xmlEle.AppendChild(eleGrp);
            }
            /// <summary>
            /// The list is cleared first, so a missing element or group leaves it empty rather than
            /// holding stale entries. Only direct "item" children of the group are read.
            /// </summary>
            public static void FromChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IList<Polygon2d> lst)
            {
                lst.Clear();
                if (xmlEle == null) return;
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
                if (eleGrp == null) return;
                XmlNodeList nl = eleGrp.SelectNodes("item");
                foreach (XmlElement eleItem in nl)
                {
                    if (eleItem == null) continue;
                    Polygon2d poly = FromXmlElementPolygon2d(eleItem);
                    if (poly != null) lst.Add(poly);
                }
            }

            /// <summary>
            /// Each region item is written with frame and hole children, and the group is appended
            /// only when it is not empty.
            /// </summary>
            public static void ToChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Region2d> items)
            {
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
                foreach (Region2d poly in items)
                {
                    XmlElement eleItem = ToXmlElement(cnt, "item", poly);
                    if (eleItem != null) eleGrp.AppendChild(eleItem);
                }
                if (eleGrp.ChildNodes.Count != 0 && eleGrp != xmlEle) xmlEle.AppendChild(eleGrp);
            }
            /// <summary>
            /// Items without a readable frame are skipped, so the list can end up shorter than the
            /// number of item elements.
            /// </summary>
            public static void FromChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IList<Region2d> lst)
            {
                lst.Clear();
                if (xmlEle == null) return;
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
                if (eleGrp == null) return;
                XmlNodeList nl = eleGrp.SelectNodes("item");
                foreach (XmlElement eleItem in nl)
                {
                    if (eleItem == null) continue;
                    Region2d rgn = FromXmlElementRegion2d(eleItem);
                    if (rgn != null) lst.Add(rgn);
                }
            }

            /// <summary>
            /// In a mixed list, each item is written in its own form, polygon or region, so the
            /// items under one group may differ in shape.
            /// </summary>
            public static void ToChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Polygon2dObj> items)
            {
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
                foreach (Polygon2dObj poly in items)
                {
                    XmlElement eleItem = ToXmlElementPolyOrRgn(cnt, "item", poly);
                    if (eleItem != null) eleGrp.AppendChild(eleItem);
                }
                if (eleGrp.ChildNodes.Count != 0 && eleGrp != xmlEle) xmlEle.AppendChild(eleGrp);
            }
            /// <summary>
            /// The matching reader rebuilds each item as a region or a polygon depending on whether
            /// it has a frame child.
            /// </summary>
            public static void FromChildElement(XmlElement xmlEle, IXmlContext cnt, string name, IList<Polygon2dObj> lst)
            {
                lst.Clear();
                if (xmlEle == null) return;
                XmlElement eleGrp = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
                if (eleGrp == null) return;
                XmlNodeList nl = eleGrp.SelectNodes("item");
                foreach (XmlElement eleItem in nl)
                {
                    if (eleItem == null) continue;
                    Polygon2dObj poly = FromXmlElementPolyOrRng(eleItem);
                    if (poly != null) lst.Add(poly);
                }
            }

            /// <summary>
            /// Stores only the source polygons that info hands back through GetSourcePolygon2dObjs,
            /// written as a mixed list under name.
            /// </summary>
            public static void ToChildElement(XmlElement xmlEle, IXmlContext cnt, string name, Poly2dInfo info)
            {
                if (info == null) return;
                List<Polygon2dObj> lstPoly = new List<Polygon2dObj>();
                info.GetSourcePolygon2dObjs(lstPoly);
                ToChildElement(xmlEle, cnt, name, lstPoly);
            }
            /// <summary>
            /// Returns null when no items could be read. Otherwise the info object is rebuilt from
            /// the recovered polygons through Poly2dInfo.GetPolyInfo.
            /// </summary>
            public static Poly2dInfo FromChildElementPoly2dInfo(XmlElement xmlEle, IXmlContext cnt, string name)
            {
                List<Polygon2dObj> lstPoly = new List<Polygon2dObj>();
                FromChildElement(xmlEle, cnt, name, lstPoly);
                if (lstPoly.Count == 0) return null;
                Poly2dInfo info = Poly2dInfo.GetPolyInfo(lstPoly);
                return info;
            }
            /// <summary>
            /// Returns false for an empty path or a null or empty list without touching the file.
            /// Items go directly under the root "m2Polys" element because the name is null.
            /// File.WriteAllText replaces any existing file.
            /// </summary>
            public static bool SaveM2Polys(string path, IList<Polygon2dObj> lst)
            {
                if (string.IsNullOrEmpty(path) || lst == null || lst.Count == 0) return false;
                XmlDocument xmlDoc = new XmlDocument();
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, xmlDoc);
                XmlElement eleRoot = xmlDoc.CreateElement("m2Polys");
                xmlDoc.AppendChild(eleRoot);
                ToChildElement(eleRoot, cnt, null, lst);
                File.WriteAllText(path, xmlDoc.OuterXml);
                return true;
            }
            /// <summary>
            /// New polygons are appended after the existing entries of polys, and the return value
            /// counts only the added ones: 3 existing plus 2 read gives 5 - 3 = 2. A missing file
            /// or null list returns 0.
            /// </summary>
            public static int LoadM2Polys(string path, List<Polygon2dObj> polys)
            {
                if (!File.Exists(path) || polys == null) return 0;
                int orgCnt = polys.Count;
                string content = File.ReadAllText(path);
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops the parser from fetching external DTDs or entities
                // while loading. Malformed content still raises LoadXml's exception to the caller.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(content);
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, xmlDoc);
                List<Polygon2dObj> lstNew = new List<Polygon2dObj>();
                FromChildElement(xmlDoc.DocumentElement, cnt, null, lstNew);
                polys.AddRange(lstNew);
                return polys.Count - orgCnt;
            }
            /// <summary>
            /// The single polygon or region is written straight onto the "m2Poly" root, as
            /// attributes or as frame and hole children. LoadM2Poly reads it from the document
            /// element.
            /// </summary>
            public static bool SaveM2Poly(string path, Polygon2dObj poly)
            {
                if (string.IsNullOrEmpty(path) || poly == null) return false;
                XmlDocument xmlDoc = new XmlDocument();
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, xmlDoc);
                XmlElement eleRoot = xmlDoc.CreateElement("m2Poly");
                xmlDoc.AppendChild(eleRoot);
                ToChildElementPolyOrRgn(eleRoot, cnt, null, poly);
                File.WriteAllText(path, xmlDoc.OuterXml);
                return true;
            }
            /// <summary>
            /// Returns null when the file does not exist. Otherwise the root is read as a region if
            /// it has a frame child, and as a polygon if not.
            /// </summary>
            public static Polygon2dObj LoadM2Poly(string path)
            {
                if (!File.Exists(path)) return null;
                string content = File.ReadAllText(path);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(content);
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                IXmlContext cnt = XmlableFactory.CreateXmlContext(fmt, xmlDoc);
                return FromChildElementPolyOrRng(xmlDoc.DocumentElement, cnt, null);
            }
            /// <summary>
            /// Nothing is written when value equals def under PrecisionDouble's == operator. A
            /// reader that passes the same def to GetPrecisionDoubleAttribute still gets the value
            /// back.
            /// </summary>
            public static void SetAttribute(this XmlElement xmlEle, string name, PrecisionDouble value, PrecisionDouble def)
            {
                if (value == def) return;
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            public static void SetAttribute(this XmlElement xmlEle, string name, PrecisionDouble value)
            {
                XmlToolkit.SetAttribute(xmlEle, name, value.ToString());
            }
            /// <summary>
            /// Returns null when PrecisionDouble.FromString gives no value for the attribute text,
            /// including the empty string returned for a missing attribute.
            /// </summary>
            public static PrecisionDouble? GetAttributeAsPrecisionDouble(this XmlElement xmlEle, string name)
            {
                string pxStr = xmlEle.GetAttribute(name);
                return PrecisionDouble.FromString(pxStr);
            }
            public static PrecisionDouble GetPrecisionDoubleAttribute(this XmlElement xmlEle, string name, PrecisionDouble def)
            {
                PrecisionDouble? pxVal = GetAttributeAsPrecisionDouble(xmlEle, name);
                return pxVal == null ? def : pxVal.Value;
            }
        };
    }
}
