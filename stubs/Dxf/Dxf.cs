// Replacement for the DXF writer behind Gartatec.Dxf, the members the DXF export calls: a drawing of lines and
// arcs on named layers, saved as an ASCII DXF file in the R12 form (header, viewport, line type and layer
// tables, entities), which every DXF reader takes whichever version the caller names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Gartatec.Dxf.Entities;
using Gartatec.Dxf.Header;
using Gartatec.Dxf.Tables;

namespace Gartatec.Dxf
{
    public enum DxfVersion
    {
        AutoCad2004,
    }

    /// <summary>An AutoCAD colour index; 0 is "by block", 256 "by layer".</summary>
    public sealed class AciColor
    {
        public AciColor(short index)
        {
            Index = index;
        }

        public short Index { get; }

        public static AciColor ByBlock { get; } = new AciColor(0);
        public static AciColor Yellow { get; } = new AciColor(2);
        public static AciColor Cyan { get; } = new AciColor(4);
    }

    public struct VectorDxf2
    {
        public VectorDxf2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static VectorDxf2 operator *(VectorDxf2 v, double d) => new VectorDxf2(v.X * d, v.Y * d);
        public static VectorDxf2 operator /(VectorDxf2 v, double d) => new VectorDxf2(v.X / d, v.Y / d);
    }

    public struct VectorDxf3
    {
        public VectorDxf3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class DxfDocument
    {
        private readonly List<EntityObject> entities = new List<EntityObject>();

        /// <summary>
        /// The version is ignored in this stub, and the header always names AC1009 (R12), while the
        /// library writes the file in the version it is given.
        /// </summary>
        public DxfDocument(DxfVersion version)
        {
            VPorts = new List<VPort> { new VPort("*ACTIVE") };
        }

        /// <summary>Written as a comment at the top of the file.</summary>
        public string Name { get; set; }

        public HeaderVariables DrawingVariables { get; } = new HeaderVariables();

        public IList<VPort> VPorts { get; }

        public void AddEntity(EntityObject entity)
        {
            entities.Add(entity);
        }

        /// <summary>
        /// Writes the drawing as ASCII DXF (the app asks for no binary or compressed form); false when the file
        /// can't be written.
        /// </summary>
        public bool Save(string file, bool binary, bool compressed)
        {
            // Binary and compressed are ignored here and the file is always ASCII, whereas the
            // library writes binary DXF when binary is true.
            try
            {
                using (var writer = new StreamWriter(file, false))
                    Write(new DxfWriter(writer));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private void Write(DxfWriter w)
        {
            if (!string.IsNullOrEmpty(Name))
                w.Pair(999, Name);

            w.Pair(0, "SECTION");
            w.Pair(2, "HEADER");
            w.Pair(9, "$ACADVER");
            w.Pair(1, "AC1009");
            w.Pair(9, "$LUNITS");
            w.Pair(70, (int)DrawingVariables.LUnits);
            w.Pair(0, "ENDSEC");

            w.Pair(0, "SECTION");
            w.Pair(2, "TABLES");
            w.Table("VPORT", VPorts.Count);
            foreach (var vport in VPorts)
                vport.Write(w);
            w.Pair(0, "ENDTAB");
            w.Table("LTYPE", 1);
            w.Pair(0, "LTYPE");
            w.Pair(2, "CONTINUOUS");
            w.Pair(70, 0);
            w.Pair(3, "Solid line");
            w.Pair(72, 65);
            w.Pair(73, 0);
            w.Pair(40, 0.0);
            w.Pair(0, "ENDTAB");
            // Layer "0" always exists; the others are those the entities are on, in the order first used.
            var layers = new List<Layer> { new Layer("0") };
            foreach (var layer in entities.Select(e => e.Layer).Where(l => l != null))
                if (!layers.Any(l => string.Equals(l.Name, layer.Name, StringComparison.OrdinalIgnoreCase)))
                    layers.Add(layer);
            w.Table("LAYER", layers.Count);
            foreach (var layer in layers)
                layer.Write(w);
            w.Pair(0, "ENDTAB");
            w.Pair(0, "ENDSEC");

            w.Pair(0, "SECTION");
            w.Pair(2, "ENTITIES");
            foreach (var entity in entities)
                entity.Write(w);
            w.Pair(0, "ENDSEC");
            w.Pair(0, "EOF");
        }
    }

    /// <summary>Writes DXF group code / value pairs, numbers in the invariant culture.</summary>
    internal sealed class DxfWriter
    {
        private readonly TextWriter writer;

        internal DxfWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Pair(int code, string value)
        {
            writer.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.Write("\r\n");
            writer.Write(value);
            writer.Write("\r\n");
        }

        public void Pair(int code, int value) => Pair(code, value.ToString(CultureInfo.InvariantCulture));

        public void Pair(int code, double value) => Pair(code, value.ToString("0.0##############", CultureInfo.InvariantCulture));

        public void Point(int code, double x, double y, double z)
        {
            Pair(code, x);
            Pair(code + 10, y);
            Pair(code + 20, z);
        }

        internal void Table(string name, int count)
        {
            Pair(0, "TABLE");
            Pair(2, name);
            Pair(70, count);
        }
    }
}

namespace Gartatec.Dxf.Units
{
    /// <summary>The $LUNITS values.</summary>
    public enum LinearUnitType
    {
        Decimal = 2,
        Architectural = 4,
    }
}

namespace Gartatec.Dxf.Header
{
    public class HeaderVariables
    {
        public Units.LinearUnitType LUnits { get; set; } = Units.LinearUnitType.Decimal;
    }
}

namespace Gartatec.Dxf.Tables
{
    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal void Write(DxfWriter w)
        {
            w.Pair(0, "LAYER");
            w.Pair(2, Name);
            w.Pair(70, 0);
            w.Pair(62, 7);
            w.Pair(6, "CONTINUOUS");
        }
    }

    /// <summary>The dimension settings the export keeps with its lines (text height, unit, arrow size, text colour).</summary>
    public class DimensionStyle
    {
        /// <summary>
        /// These values are only held: the stub writes no DIMSTYLE table, while the library saves
        /// its dimension styles in the file.
        /// </summary>
        public DimensionStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public double DIMTXT { get; set; }
        public Units.LinearUnitType DIMLUNIT { get; set; } = Units.LinearUnitType.Decimal;
        public double DIMASZ { get; set; }
        public AciColor DIMCLRT { get; set; } = AciColor.ByBlock;
    }

    /// <summary>A viewport table entry: the view's centre and height in drawing units.</summary>
    public class VPort
    {
        public VPort(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public VectorDxf2 ViewCenter { get; set; }
        public double ViewHeight { get; set; } = 1;

        internal void Write(DxfWriter w)
        {
            w.Pair(0, "VPORT");
            w.Pair(2, Name);
            w.Pair(70, 0);
            w.Pair(10, 0.0);
            w.Pair(20, 0.0);
            w.Pair(11, 1.0);
            w.Pair(21, 1.0);
            w.Pair(12, ViewCenter.X);
            w.Pair(22, ViewCenter.Y);
            w.Pair(40, ViewHeight);
            w.Pair(41, 1.0);
        }
    }
}

namespace Gartatec.Dxf.Objects
{
    public enum PlotPaperUnits
    {
        Milimeters = 1,
    }

    public enum PlotRotation
    {
        NoRotation = 0,
    }

    /// <summary>Paper size, units, scale and placement of a layout's plot.</summary>
    public class PlotSettings
    {
        public double PrintScaleNumerator { get; set; } = 1;
        public double PrintScaleDenominator { get; set; } = 1;
        public PlotPaperUnits PaperUnits { get; set; } = PlotPaperUnits.Milimeters;
        public VectorDxf2 PaperSize { get; set; }
        public PlotRotation PaperRotation { get; set; }
        public VectorDxf2 PaperImageOrigin { get; set; }
    }

    /// <summary>The paper-space window on the model of a layout.</summary>
    public class Viewport
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public VectorDxf2 ViewCenter { get; set; }
        public double ViewHeight { get; set; } = 1;
    }

    public class Layout
    {
        /// <summary>
        /// The stub's document keeps no layouts, so these plot and viewport settings never reach
        /// the file, unlike the library, which writes them with each layout.
        /// </summary>
        public PlotSettings PlotSettings { get; } = new PlotSettings();
        public Viewport Viewport { get; } = new Viewport();
    }
}

namespace Gartatec.Dxf.Entities
{
    public abstract class EntityObject
    {
        public Layer Layer { get; set; }

        internal abstract void Write(DxfWriter w);

        internal void WriteHead(DxfWriter w, string type)
        {
            w.Pair(0, type);
            w.Pair(8, Layer?.Name ?? "0");
        }
    }

    public class Line : EntityObject
    {
        public Line(VectorDxf2 start, VectorDxf2 end) : this(new VectorDxf3(start.X, start.Y, 0), new VectorDxf3(end.X, end.Y, 0))
        {
        }

        public Line(VectorDxf3 start, VectorDxf3 end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        public VectorDxf3 StartPoint { get; }
        public VectorDxf3 EndPoint { get; }

        /// <summary>
        /// Only the layer and the two points are written, with no handle, colour or line type,
        /// which the library writes for every entity.
        /// </summary>
        internal override void Write(DxfWriter w)
        {
            WriteHead(w, "LINE");
            w.Point(10, StartPoint.X, StartPoint.Y, StartPoint.Z);
            w.Point(11, EndPoint.X, EndPoint.Y, EndPoint.Z);
        }
    }

    /// <summary>An arc counterclockwise from the start to the end angle, in degrees.</summary>
    public class Arc : EntityObject
    {
        public Arc(VectorDxf2 center, double radius, double startAngle, double endAngle)
            : this(new VectorDxf3(center.X, center.Y, 0), radius, startAngle, endAngle)
        {
        }

        public Arc(VectorDxf3 center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public VectorDxf3 Center { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }

        internal override void Write(DxfWriter w)
        {
            // Likewise only the layer, centre, radius and angles go out here, without the other
            // entity properties the library writes.
            WriteHead(w, "ARC");
            w.Point(10, Center.X, Center.Y, Center.Z);
            w.Pair(40, Radius);
            w.Pair(50, StartAngle);
            w.Pair(51, EndAngle);
        }
    }
}
