/*
 * Make a closed polygon storable as XML by writing its closed line set as two string attributes,
 * "points" and "arcPts", and parsing them back into _lines. The constructors only pass their
 * arguments on to Polygon2d.
 */
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;

using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    [Xmlable("XmlPolygon2d", IsUnique = false, OnlyRefByOwner = true)]
    public class XmlPolygon2d : Polygon2d, IXmlable
    {
        #region construction
        public XmlPolygon2d() {
        }
        public XmlPolygon2d(List<Point2d> pts, bool checkAntiClockwise) : base(pts,checkAntiClockwise) {
        }
        public XmlPolygon2d(Polygon2dObj rhs,bool copyLineData) :base(rhs, copyLineData) {
        }
        #endregion

        #region ToXml FromXml
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            string buf = XmlToolkit.GetAttribute(xmlEle, "points");
            string arcPts = XmlToolkit.GetAttribute(xmlEle, "arcPts");
            // If the strings cannot be parsed, _lines is cleared, so a bad element loads as an
            // empty polygon. It does not keep whatever lines the polygon held before.
            if (!GeoApiLineSet.StringToClosedLines(buf, arcPts, _lines, null)) _lines.Clear();
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            string points, arcPts;
            // Produces both strings from the current lines, which FromXml parses back with
            // StringToClosedLines.
            GeoApiLineSet.ClosedLinesToString(_lines,out points,out arcPts);
            XmlToolkit.SetAttribute(xmlEle, "points", points);
            XmlToolkit.SetAttribute(xmlEle, "arcPts", arcPts);
        }
        #endregion
    }
}
