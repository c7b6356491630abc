/*
 * Stores geometry values in XmlElement attributes and child elements, and reads them back. Simple
 * value types (points, vectors, intervals, sizes, angles, rectangles, PrecisionDouble) are written
 * as their ToString text into one attribute. They are read back through each type's FromString,
 * with a nullable "GetAttributeAs" reader wrapped by a getter that falls back to a default. A
 * polygon is stored as two attributes, "endPts" and "arcPts", built from its closed line set. A
 * region nests a "frame" child plus one "hole" child per hole, and a list wraps each member in an
 * "item" child. The Save/Load methods build an XmlDocument with a single root element and go
 * through the same writers and readers, so files and in-memory XML share one layout.
 */
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Gartatec.Fep.Model {
    public static class XmlGeoToolkit {
        #region 几何简单类型：Point2d
        /// <summary>XmlElement的属性添加Point2d类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Point2d value )
        {
            // The stored text is value.ToString(), and the reader parses it with
            // Point2d.FromString, so these two formats must stay in step for a value to survive a
            // round trip.
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Point2d? GetAttributeAsPoint2d( this XmlElement xmlEle, string name )
        {
            // XmlElement.GetAttribute returns an empty string rather than null when the attribute
            // is absent, so a missing attribute reaches FromString as empty text.
            string s = xmlEle.GetAttribute( name );
            return Point2d.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Point2d类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Point2d类型，则返回def。
        /// </summary>
        public static Point2d GetPoint2dAttribute( this XmlElement xmlEle, string name, Point2d def )
        {
            Point2d? val = GetAttributeAsPoint2d( xmlEle, name );
            // A null from the parser is the only thing that selects def; any value the parser
            // accepts is returned as is.
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何简单类型：Vector2d
        /// <summary>XmlElement的属性添加Vector2d类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Vector2d value )
        {
            // Same pattern as Point2d: ToString on write, Vector2d.FromString on read.
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Vector2d? GetAttributeAsVector2d( this XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return Vector2d.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Vector2d类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Vector2d类型，则返回def。
        /// </summary>
        public static Vector2d GetVector2dAttribute( this XmlElement xmlEle, string name, Vector2d def )
        {
            Vector2d? val = GetAttributeAsVector2d( xmlEle, name );
            // Falls back to def only when GetAttributeAsVector2d yields null.
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何简单类型：Interval
        /// <summary>XmlElement的属性添加Interval类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Interval value )
        {
            // Interval uses the same ToString/FromString pairing, so its text format is owned by
            // the Interval type.
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Interval? GetAttributeAsInterval( this XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return Interval.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Interval类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Interval类型，则返回def。
        /// </summary>
        public static Interval GetIntervalAttribute( this XmlElement xmlEle, string name, Interval def )
        {
            Interval? val = GetAttributeAsInterval( xmlEle, name );
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何简单类型：Size2d
        /// <summary>XmlElement的属性添加Size2d类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Size2d value )
        {
            // Size2d follows the identical write-as-text scheme.
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Size2d? GetAttributeAsSize2d( this XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return Size2d.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Size2d类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Size2d类型，则返回def。
        /// </summary>
        public static Size2d GetSize2dAttribute( this XmlElement xmlEle, string name, Size2d def )
        {
            Size2d? val = GetAttributeAsSize2d( xmlEle, name );
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何简单类型：Angle
        /// <summary>XmlElement的属性添加Angle类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Angle value )
        {
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        /// <summary>XmlElement的属性添加Angle类型：值==def时不存储</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Angle value, Angle def )
        {
            // Skipping the write when value equals def leaves the attribute absent. A later
            // GetAngleAttribute with the same def then returns def, so the value still round-trips
            // while the XML stays smaller.
            if( value == def ) return;
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Angle? GetAttributeAsAngle( this XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return Angle.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Angle类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Angle类型，则返回def。
        /// </summary>
        public static Angle GetAngleAttribute( this XmlElement xmlEle, string name, Angle def )
        {
            Angle? val = GetAttributeAsAngle( xmlEle, name );
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何简单类型：Rect2d
        /// <summary>XmlElement的属性添加Rect2d类型</summary>
        public static void SetAttribute( this XmlElement xmlEle, string name, Rect2d value )
        {
            // Rect2d is likewise stored as a single text attribute.
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        public static Rect2d? GetAttributeAsRect2d( this XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return Rect2d.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的Rect2d类型属性值。
        /// 如果此属性根本不存在，或者不能解析为Rect2d类型，则返回def。
        /// </summary>
        public static Rect2d GetRect2dAttribute( this XmlElement xmlEle, string name, Rect2d def )
        {
            Rect2d? val = GetAttributeAsRect2d( xmlEle, name );
            return val == null ? def : val.Value;
        }
        #endregion
        #region 几何对象Polygon2dObj：升级版
        #region 单一对象：Polygon2dObj & Region2dObj
        // 总认为Poly与holes是主从关系，所以都保存在主子XmlElement中

        // 所有standalone的接口，都已经处理了没有child的情况，能安全地container.BuildChild("name")
        static XmlElement ToXmlElement( IXmlContext cnt, string name, Polygon2dObj poly )
        {
            // A null polygon produces no element; every public caller checks for null before
            // appending, so no null child is added from here.
            if( poly == null ) return null;
            XmlElement ret = cnt.CreateElement( name );
            ToXmlElement( ret, poly );
            return ret;
        }
        static void ToXmlElement( XmlElement xmlEle, Polygon2dObj poly )
        {
            if( xmlEle == null || poly == null ) return;
            // 只存储Lines数据
            string pts, ats;
            // Only the two strings produced from poly.Lines are persisted. Any other state held by
            // the polygon object is not written and cannot be restored.
            GeoApiLineSet.ClosedLinesToString( poly.Lines, out pts, out ats );
            XmlToolkit.SetAttribute( xmlEle, "endPts", pts );
            XmlToolkit.SetAttribute( xmlEle, "arcPts", ats );
        }

        static Polygon2d FromXmlElementPolygon2d( XmlElement xmlEle )
        {
            if( xmlEle == null ) return null;
            // Any non-null element yields a polygon object, even when both attributes are missing.
            Polygon2d poly = new Polygon2d();
            string pts = XmlToolkit.GetAttribute( xmlEle, "endPts" );
            string ats = XmlToolkit.GetAttribute( xmlEle, "arcPts" );
            GeoApiLineSet.StringToClosedLines( pts, ats, poly.Lines );
            return poly;
        }

        //下面是完整性接口

        /// <summary>把poly的信息保存为xmlEle的一个子项。</summary>
        public static void ToChildElement( XmlElement xmlEle, IXmlContext cnt, string name, Polygon2dObj poly )
        {
            if( poly == null ) return;
            // An empty name writes the attributes directly onto xmlEle instead of creating a
            // child. FromChildElementPolygon2d mirrors this by reading xmlEle itself when name is
            // empty.
            if( string.IsNullOrEmpty( name ) )
                ToXmlElement( xmlEle, poly );
            else
                xmlEle.AppendChild( ToXmlElement( cnt, name, poly ) );
        }
        /// <summary>从xmlEle的的一个子项中提取Polygon2d信息。</summary>
        public static Polygon2d FromChildElementPolygon2d( this XmlElement xmlEle, IXmlContext cnt, string name )
        {
            // xmlEle[name] is the first child element with that name, or null if there is none; a
            // null element comes back as a null polygon.
            return FromXmlElementPolygon2d( string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name] );
        }

        static XmlElement ToXmlElement( IXmlContext cnt, string name, Region2dObj rgn )
        {
            if( rgn == null ) return null;
            XmlElement ret = cnt.CreateElement( name );
            ToXmlElement( ret, cnt, rgn );
            return ret;
        }
        static void ToXmlElement( XmlElement xmlEle, IXmlContext cnt, Region2dObj rgn )
        {
            if( xmlEle == null || rgn == null ) return;
            // The frame is written first, then the holes in index order 0..HoleCount-1, each as
            // its own "hole" child.
            XmlElement frame = ToXmlElement( cnt, "frame", rgn.Frame );
            xmlEle.AppendChild( frame );
            for( int i = 0 ; i < rgn.HoleCount ; i++ )
            {
                XmlElement hole = ToXmlElement( cnt, "hole", rgn.GetHole( i ) );
                xmlEle.AppendChild( hole );
            }
        }
        static Region2d FromXmlElementRegion2d( XmlElement xmlEle )
        {
            if( xmlEle == null ) return null;
            // A region needs a "frame" child: without one this returns null, even if "hole"
            // children exist.
            Polygon2d poly = FromXmlElementPolygon2d( xmlEle["frame"] );
            if( poly == null ) return null;
            Region2d ret = new Region2d( poly, false );
            if( ret == null ) return null;
            // SelectNodes("hole") matches only direct children named "hole", in document order, so
            // the holes are re-added in the order they were written.
            foreach( XmlElement subEle in xmlEle.SelectNodes("hole") )
            {
                if( subEle == null ) continue;
                poly = FromXmlElementPolygon2d( subEle );
                if( poly != null ) ret.AddHole( poly , false );
            }
            return ret;
        }

        //下面是完整性接口

        /// <summary>把rgn的信息保存为xmlEle的一个子项。</summary>
        public static void ToChildElement( XmlElement xmlEle, IXmlContext cnt, string name, Region2dObj rgn )
        {
            if( rgn == null ) return;
            if( string.IsNullOrEmpty( name ) )
                ToXmlElement( xmlEle, cnt, rgn );
            else
                xmlEle.AppendChild( ToXmlElement( cnt, name, rgn ) );
        }
        /// <summary>从xmlEle的的一个子项中提取Region2d信息。</summary>
        public static Region2d FromChildElementRegion2d( this XmlElement xmlEle, IXmlContext cnt, string name )
        {
            return FromXmlElementRegion2d( string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name] );
        }

        static XmlElement ToXmlElementPolyOrRgn( IXmlContext cnt, string name, Polygon2dObj poly )
        {
            if( poly == null ) return null;
            // A Holed polygon is cast to Region2dObj and written with the frame/hole layout; any
            // other type uses the plain two-attribute layout.
            if( poly.PolyType == PolyType.Holed )
                return ToXmlElement( cnt, name, poly as Region2dObj );
            else
                return ToXmlElement( cnt, name, poly );
        }
        static void ToXmlElementPolyOrRgn( XmlElement xmlEle, IXmlContext cnt, Polygon2dObj poly )
        {
            if( poly == null ) return;
            if( poly.PolyType == PolyType.Holed )
                ToXmlElement( xmlEle, cnt, poly as Region2dObj );
            else
                ToXmlElement( xmlEle, poly );
        }

        static Polygon2dObj FromXmlElementPolyOrRng( XmlElement xmlEle )
        {
            if( xmlEle == null ) return null;
            // A "frame" child is what tells the two layouts apart, because a plain polygon carries
            // only attributes. For example, <item><frame .../><hole .../></item> reads as a
            // Region2d, while <item endPts=".." arcPts=".."/> reads as a Polygon2d.
            if( xmlEle["frame"] != null )//Region2d
                return FromXmlElementRegion2d( xmlEle );
            else//Polygon2d
                return FromXmlElementPolygon2d( xmlEle );
        }

        //下面是完整性接口

        /// <summary>把poly的信息保存为xmlEle的一个子项：Polygon2d或者Region2d</summary>
        public static void ToChildElementPolyOrRgn( XmlElement xmlEle, IXmlContext cnt, string name, Polygon2dObj poly )
        {
            if( poly == null ) return;
            // As in the other ToChildElement overloads, an empty name writes into xmlEle itself.
            if( string.IsNullOrEmpty( name ) )
                ToXmlElementPolyOrRgn( xmlEle, cnt, poly );
            else
                xmlEle.AppendChild( ToXmlElementPolyOrRgn( cnt, name, poly ) );
        }
        /// <summary>从xmlEle的的一个子项中提取Polygon2d或者Region2d信息。</summary>
        public static Polygon2dObj FromChildElementPolyOrRng( this XmlElement xmlEle, IXmlContext cnt, string name )
        {
            return FromXmlElementPolyOrRng( string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name] );
        }
        #endregion
        #region 集合：IEnumerable<T>     IList<T>
        // 同XmlableList模式
        /// <summary>从多边形列表对象转存为Xml</summary>
        public static void ToChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Polygon2d> items )
        {
            // With an empty name, the items become direct "item" children of xmlEle; otherwise
            // they are collected under a new wrapper element named name.
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : cnt.CreateElement( name );
            foreach( Polygon2dObj item in items )
            {
                XmlElement subEle = ToXmlElement( cnt, "item", item );
                if( subEle != null )
                    eleList.AppendChild( subEle );
            }
            // The wrapper is appended only if it received at least one item. An empty list leaves
            // no element; on reading, xmlEle[name] is then null and the list stays cleared, so an
            // empty list and an absent one read back alike.
            if( eleList.ChildNodes.Count == 0 || eleList == xmlEle )
                return;
            xmlEle.AppendChild( eleList );
        }
        /// <summary>从Xml转存为多边形列表对象</summary>
        public static void FromChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IList<Polygon2d> lst )
        {
            // Clearing first means that a null element or a missing wrapper gives the caller an
            // empty list, not stale contents.
            lst.Clear();
            if( xmlEle == null ) return;
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name];
            if( eleList == null ) return;
            // Only "item" children are read; any other child elements are ignored.
            foreach( XmlElement subEle in eleList.SelectNodes( "item" ) )
            {
                if( subEle == null ) continue;
                Polygon2d item = FromXmlElementPolygon2d( subEle );
                if( item != null ) lst.Add( item );
            }
        }

        // 同XmlableList模式
        /// <summary>从区域列表对象转存为Xml</summary>
        public static void ToChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Region2d> items )
        {
            // Same layout as the Polygon2d list, except that each item uses the region frame/hole
            // layout.
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : cnt.CreateElement( name );
            foreach( Region2d item in items )
            {
                XmlElement subEle = ToXmlElement( cnt, "item", item );
                if( subEle != null )
                    eleList.AppendChild( subEle );
            }
            if( eleList.ChildNodes.Count == 0 || eleList == xmlEle )
                return;
            xmlEle.AppendChild( eleList );
        }
        /// <summary>从Xml转存为Region2d对象，数量自动</summary>
        public static void FromChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IList<Region2d> lst )
        {
            lst.Clear();
            if( xmlEle == null ) return;
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name];
            if( eleList == null ) return;
            foreach( XmlElement subEle in eleList.SelectNodes( "item" ) )
            {
                if( subEle == null ) continue;
                // An item without a "frame" child yields null and is skipped.
                Region2d item = FromXmlElementRegion2d( subEle );
                if( item != null ) lst.Add( item );
            }
        }

        /// <summary>从字集对象转存为Xml：Polygon2d或者Region2d</summary>
        public static void ToChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<Polygon2dObj> items )
        {
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : cnt.CreateElement( name );
            foreach( Polygon2dObj item in items )
            {
                // Each item chooses its own layout, so polygons and regions can be mixed in one
                // list.
                XmlElement subEle = ToXmlElementPolyOrRgn( cnt, "item", item );
                if( subEle != null )
                    eleList.AppendChild( subEle );
            }
            if( eleList.ChildNodes.Count == 0 || eleList == xmlEle )
                return;
            xmlEle.AppendChild( eleList );
        }
        /// <summary>从Xml转存为Polygon2dObj对象，数量自动</summary>
        public static void FromChildElement( XmlElement xmlEle, IXmlContext cnt, string name, IList<Polygon2dObj> lst )
        {
            lst.Clear();
            if( xmlEle == null ) return;
            XmlElement eleList = string.IsNullOrEmpty( name ) ? xmlEle : xmlEle[name];
            if( eleList == null ) return;
            foreach( XmlElement subEle in eleList.SelectNodes( "item" ) )
            {
                if( subEle == null ) continue;
                // Each item is decoded on its own, by checking for a "frame" child.
                Polygon2dObj item = FromXmlElementPolyOrRng( subEle );
                if( item != null ) lst.Add( item );
            }
        }
        #endregion
        #region 几何对象Poly2dInfo
        /// <summary>把poly的信息保存为xmlEle的一个子项。</summary>
        public static void ToChildElement( this XmlElement xmlEle, IXmlContext cnt, string name, Poly2dInfo info )
        {
            if( info == null ) return;
            // 同时兼容了PolyType.Soild & Holed
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            // The source polygons are filled into polys and stored as a mixed polygon/region list
            // under name.
            info.GetSourcePolygon2dObjs( polys );
            ToChildElement( xmlEle, cnt, name, polys );
        }

        /// <summary>从xmlEle的的一个子项中提取Poly2dInfo信息。</summary>
        public static Poly2dInfo FromChildElementPoly2dInfo( this XmlElement xmlEle, IXmlContext cnt, string name )
        {
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            FromChildElement( xmlEle, cnt, name, polys );
            // No decoded items gives null rather than an empty Poly2dInfo.
            if( polys.Count == 0 ) return null;
            // The Poly2dInfo is rebuilt from the decoded polygons through Poly2dInfo.GetPolyInfo.
            Poly2dInfo info = Poly2dInfo.GetPolyInfo( polys );
            return info;
        }
        #endregion
        #region 几何对象到文件的转换
        public static bool SaveM2Polys( string path, IList<Polygon2dObj> lst )
        {
            // An empty path, or a null or empty list, returns false and writes no file.
            if( string.IsNullOrEmpty( path ) || lst == null || lst.Count == 0 ) return false;
            // 新建XmlDocument
            XmlDocument doc = new XmlDocument();
            // 新建关键包装
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext( fmt, doc );
            // 我们总是保存一个<m2Polys/>，并且只保存m2Polys
            XmlElement xmlData = doc.CreateElement( "m2Polys" );
            doc.AppendChild( xmlData );
            // A null name makes every "item" a direct child of the <m2Polys> root.
            ToChildElement( xmlData, cnt, null, lst );
            // File.WriteAllText replaces any existing file at path.
            File.WriteAllText( path, doc.OuterXml );
            return true;
        }
        public static int LoadM2Polys( string path, List<Polygon2dObj> polys )
        {
            // A missing file or a null list returns 0 and leaves polys unchanged.
            if( !File.Exists( path ) || polys == null ) return 0;
            int oldLen = polys.Count;
            string onProdInfo = File.ReadAllText( path );
            XmlDocument doc = new XmlDocument();
            // Malformed XML makes LoadXml throw, and nothing here catches it.
            doc.LoadXml( onProdInfo );
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext( fmt, doc );
            // The <item> children of the root element are added after the polygons already in
            // polys.
            List<Polygon2dObj> lstNew = new List<Polygon2dObj>();
            // DocumentElement is read whatever the root's name, so a file written by SaveM2Poly
            // has no "item" children and adds nothing.
            FromChildElement( doc.DocumentElement, cnt, null, lstNew );
            polys.AddRange( lstNew );
            // Returns only the number added. For example, if polys held 3 and the file holds 2
            // items, the count becomes 5 and this returns 2.
            return polys.Count - oldLen;
        }
        public static bool SaveM2Poly( string path, Polygon2dObj poly )
        {
            // 直接保存一个多边形数据
            if( string.IsNullOrEmpty( path ) || poly == null ) return false;
            // 新建XmlDocument
            XmlDocument doc = new XmlDocument();
            // 新建关键包装
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext( fmt, doc );
            // 我们总是保存一个<m2Poly/>，并且只保存m2Poly
            XmlElement xmlData = doc.CreateElement( "m2Poly" );
            doc.AppendChild( xmlData );
            // A null name puts the polygon attributes, or the frame/hole children, directly on the
            // <m2Poly> root, with no "item" wrapper.
            ToChildElementPolyOrRgn( xmlData, cnt, null, poly );
            File.WriteAllText( path, doc.OuterXml );
            return true;
        }
        /// <summary>
        /// 使用名为path的文件，制作一个Polygon2d或者Region2d对象；
        /// 当文件不存在时，返回null
        /// </summary>
        public static Polygon2dObj LoadM2Poly( string path )
        {
            if( !File.Exists( path ) ) return null;
            string onProdInfo = File.ReadAllText( path );
            XmlDocument doc = new XmlDocument();
            doc.LoadXml( onProdInfo );
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlContext cnt = XmlableFactory.CreateXmlContext( fmt, doc );
            // The root itself is decoded, so a "frame" child under the root yields a Region2d;
            // otherwise a Polygon2d is returned.
            Polygon2dObj poly = FromChildElementPolyOrRng( doc.DocumentElement, cnt, null );
            return poly;
        }
        #endregion
        #endregion
        #region 简单类型：PrecisionDouble
        /// <summary>XmlElement的属性添加PrecisionDouble类型：值==def时不存储</summary>
        public static void SetAttribute( XmlElement xmlEle, string name, PrecisionDouble value, PrecisionDouble def )
        {
            // As with Angle, an attribute that is not written reads back as def through
            // GetPrecisionDoubleAttribute.
            if( value == def ) return;
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        /// <summary>XmlElement的属性添加PrecisionDouble类型</summary>
        public static void SetAttribute( XmlElement xmlEle, string name, PrecisionDouble value )
        {
            XmlToolkit.SetAttribute( xmlEle, name, value.ToString() );
        }
        /// <summary>
        /// Unlike the geometry helpers above, the PrecisionDouble methods are not extension
        /// methods, so callers invoke them as XmlGeoToolkit methods.
        /// </summary>
        public static PrecisionDouble? GetAttributeAsPrecisionDouble( XmlElement xmlEle, string name )
        {
            string s = xmlEle.GetAttribute( name );
            return PrecisionDouble.FromString( s );
        }
        /// <summary>
        /// xmlEle指向的XmlElement中，获得以name指定的PrecisionDouble类型属性值。
        /// 如果此属性根本不存在，或者不能解析为PrecisionDouble类型，则返回def。
        /// </summary>
        public static PrecisionDouble GetPrecisionDoubleAttribute( XmlElement xmlEle, string name, PrecisionDouble def )
        {
            PrecisionDouble? val = GetAttributeAsPrecisionDouble( xmlEle, name );
            // Falls back to def only when PrecisionDouble.FromString yields null.
            return val == null ? def : val.Value;
        }
        #endregion
    }
}
