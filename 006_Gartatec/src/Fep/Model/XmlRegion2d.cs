/*
 * A Region2d that serializes itself through IXmlable. ToXml writes the frame's closed lines as
 * "points" and "arcPts" attributes on the given element, and each hole as a "hole" child with the
 * same two attributes. FromXml reads them back into the inherited _frame and _holes. The frame
 * attribute here is "points" rather than the "endPts" that XmlGeoToolkit uses, so the two layouts
 * cannot be read by each other's code.
 */
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Fep.Model {
    [Xmlable( "XmlRegion2d", IsUnique = false, OnlyRefByOwner = true )]
    public class XmlRegion2d : Region2d, IXmlable {
        #region 构造
        protected XmlRegion2d() : base( new Polygon2d() ) { }
        protected XmlRegion2d( Polygon2d frame ) : base( frame ) { }
        public XmlRegion2d( Polygon2dObj frame , bool copyLineData ) : base( frame, copyLineData ) { }
        public XmlRegion2d( Region2dObj rhs , bool copyLineData ) : base( rhs, copyLineData ) { }
        /// <summary>
        /// A Solid input goes to the Polygon2dObj constructor; any other type is cast to
        /// Region2dObj, so its holes are carried along.
        /// </summary>
        public static XmlRegion2d XmlFromRegion( Polygon2dObj poly, bool copyLineData )
        {
            if( poly.PolyType == PolyType.Solid )
                return new XmlRegion2d( poly, copyLineData );
            else
                return new XmlRegion2d( poly as Region2dObj, copyLineData );
        }
        public static XmlRegion2d XmlCreateDirect( Polygon2d poly )
        {
            return new XmlRegion2d( poly );
        }
        #endregion
        #region IXmlable 成员

        public virtual void FromXml( XmlElement xmlEle, IXmlContext cnt )
        {
            // 内容是两个string属性：边界点串，边界弧线串
            string pts = XmlToolkit.GetAttribute( xmlEle, "points" );
            string ats = XmlToolkit.GetAttribute( xmlEle, "arcPts" );
            // When parsing fails, the frame's lines are cleared, so the frame ends with no lines.
            if( !GeoApiLineSet.StringToClosedLines( pts, ats, _frame.Lines ) )
                _frame.Lines.Clear();

            foreach( XmlElement eleHole in xmlEle.SelectNodes("hole") )
            {
                if( eleHole == null ) continue;
                // InitHolesList is called inside the loop, so it runs only when at least one
                // "hole" element is present.
                InitHolesList();
                pts = XmlToolkit.GetAttribute( eleHole, "points" );
                ats = XmlToolkit.GetAttribute( eleHole, "arcPts" );
                Polygon2d poly1 = new Polygon2d();
                // A hole whose strings fail to parse is dropped rather than added empty.
                if( GeoApiLineSet.StringToClosedLines( pts, ats, poly1.Lines ) )
                    _holes.Add( poly1 );

            }
        }
        public virtual void ToXml( XmlElement xmlEle, IXmlContext cnt )
        {
            string pts, ats;
            GeoApiLineSet.ClosedLinesToString( _frame.Lines, out pts, out ats );
            XmlToolkit.SetAttribute( xmlEle, "points", pts );
            XmlToolkit.SetAttribute( xmlEle, "arcPts", ats );
            // _holes can be null; then only the frame attributes are written.
            if( _holes != null )
                foreach( Polygon2d poly1 in _holes )
                {
                    XmlElement eleHole = cnt.CreateElement( "hole" );
                    GeoApiLineSet.ClosedLinesToString( poly1.Lines, out pts, out ats );
                    XmlToolkit.SetAttribute( eleHole, "points", pts );
                    XmlToolkit.SetAttribute( eleHole, "arcPts", ats );

                    xmlEle.AppendChild( eleHole );
                }
        }
        #endregion
    }
}
