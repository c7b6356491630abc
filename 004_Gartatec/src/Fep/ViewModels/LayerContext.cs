/*
 * Holds the view state of one layer: a coordinate mapping, the selection, and lists of hidden,
 * highlighted and floating shapes. Each list is exposed through a read-only wrapper over the live
 * list, so readers see every change. Public selection calls only forward to a static controller
 * shared by all contexts, while the internal methods change the list and raise ShapeSelected or
 * ShapeUnselected. It also finds shapes under a point, and lays out prism walls or stair regions
 * beside their source shape as translation matrices.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Handle = Gartatec.Fep.Handles.Handle;

namespace Gartatec.Fep.ViewModels
{
    /// <summary>
    /// Each ReadOnlyCollection wraps the matching private list and is created once in the
    /// constructor, so the private lists must be cleared in place and never reassigned.
    /// </summary>
    public class LayerContext
    {
        private readonly ILayer _layer;
        private Coordinate _coordinate;
        private List<IShape> _hiddenShapes;
        private List<IShape> _highlightShapes;
        private List<FloatingShape> _floatingShapes;
        private List<IShape> _selection;

        public ReadOnlyCollection<IShape> HiddenShapes { get; private set; }
        public ReadOnlyCollection<IShape> HighlightShapes { get; private set; }
        public ReadOnlyCollection<FloatingShape> FloatingShapes { get; private set; }
        public Collection<Handle> Handles { get; private set; } = new Collection<Handle>();
        public ReadOnlyCollection<IShape> Selection { get; private set; }

        public event EventHandler<ShapeEventArgs> ShapeUnselected;
        public event EventHandler<ShapeEventArgs> ShapeSelected;

        /// <summary>
        /// Static, so one controller is shared by every LayerContext; while it is null, Select,
        /// SelectMany and Clear do nothing.
        /// </summary>
        public static LayerSelectionController SelectionController { get; set; }

        public ILayer Layer
        {
            get { return _layer; }
        }

        public Coordinate Coordinate
        {
            get { return _coordinate; }
        }

        public int SelectionCount
        {
            get { return _selection.Count; }
        }

        /// <summary>
        /// The coordinate offset starts at the centre of the client area; an 800 by 600 client
        /// gives offset (400, 300).
        /// </summary>
        public LayerContext(ILayer layer, Size2d clientSize)
        {
            _layer = layer ?? throw new ArgumentNullException("layer is null");

            _coordinate = new Coordinate() { Offset = new Point2d(clientSize.Width / 2.0, clientSize.Height / 2.0) };
            _selection = new List<IShape>();
            Selection = new ReadOnlyCollection<IShape>(_selection);

            _highlightShapes = new List<IShape>();
            HighlightShapes = new ReadOnlyCollection<IShape>(_highlightShapes);

            _floatingShapes = new List<FloatingShape>();
            FloatingShapes = new ReadOnlyCollection<FloatingShape>(_floatingShapes);

            _hiddenShapes = new List<IShape>();
            HiddenShapes = new ReadOnlyCollection<IShape>(_hiddenShapes);
        }

        /// <summary>
        /// The base version has no handles to test and returns null; subclasses can override it.
        /// </summary>
        public virtual Handle HitTestHandle(Point2d devicePoint)
        {
            return null;
        }

        public void Select(IShape shape)
        {
            SelectionController?.Select(shape, this);
        }

        public void SelectMany(IEnumerable<IShape> shapes)
        {
            SelectionController?.SelectMany(this, shapes);
        }

        public void Clear()
        {
            SelectionController?.Clear(this);
        }

        /// <summary>
        /// Adding a shape that is already selected changes nothing and raises no event.
        /// </summary>
        internal void SelectShape(IShape shape)
        {
            if (shape == null) throw new ArgumentNullException();
            if (!_selection.Contains(shape))
            {
                _selection.Add(shape);
                OnSelectShape(new IShape[] { shape });
            }
        }

        /// <summary>
        /// Except works as a set difference, so duplicates within the input are also dropped before
        /// they are added and reported.
        /// </summary>
        internal void SelectShapes(IEnumerable<IShape> shapes)
        {
            if (shapes == null) throw new ArgumentNullException();
            IShape[] others = shapes.Except(_selection).ToArray();
            if (others.Any())
            {
                _selection.AddRange(others);
                OnSelectShape(others);
            }
        }

        internal void UnselectShape(IShape shape)
        {
            if (_selection.Contains(shape))
            {
                _selection.Remove(shape);
                OnUnselectShape(new IShape[] { shape });
            }
        }

        /// <summary>
        /// Every passed shape is reported in ShapeUnselected, even one that was not selected or an
        /// empty sequence, and the sequence is enumerated twice.
        /// </summary>
        internal void UnselectShape(IEnumerable<IShape> shapes)
        {
            foreach (IShape shape in shapes)
                _selection.Remove(shape);

            OnUnselectShape(shapes.ToArray());
        }

        /// <summary>
        /// A selected shape whose Model is null counts as invalid; the unselect event is raised
        /// only when at least one such shape is found.
        /// </summary>
        internal void ClearInvalidSelection()
        {
            IShape[] invalidShapes = Selection.Where(s => s.Model == null).ToArray();
            if (invalidShapes.Length != 0)
                UnselectShape(invalidShapes);
        }

        internal void ClearSelection()
        {
            // The selection is copied before clearing so the event still carries the shapes that
            // were removed.
            if (_selection.Count > 0)
            {
                IShape[] shapes = _selection.ToArray();
                _selection.Clear();
                OnUnselectShape(shapes);
            }
        }
        public void ClearHiddenShapes()
        {
            _hiddenShapes.Clear();
        }

        public void AddHiddenShape(IShape shape)
        {
            if (shape == null || _hiddenShapes.Contains(shape)) return;
            _hiddenShapes.Add(shape);
        }

        public bool RemoveHiddenShape(IShape shape)
        {
            if (shape == null) return false;
            return _hiddenShapes.Remove(shape);
        }

        /// <summary>
        /// Without append the new shape replaces all current highlights; with append it is added
        /// unless already present.
        /// </summary>
        public void HighlightShape(IShape shape, bool append = false)
        {
            if (shape == null) throw new ArgumentNullException();

            if (!append)
                _highlightShapes.Clear();

            if (!_highlightShapes.Contains(shape))
                _highlightShapes.Add(shape);
        }

        public void ClearHighlight()
        {
            _highlightShapes.Clear();
        }

        public void AddFloatShape(FloatingShape shape)
        {
            _floatingShapes.Add(shape);
        }

        public void AddFloatShapes(IEnumerable<FloatingShape> shapes)
        {
            _floatingShapes.AddRange(shapes);
        }

        public void ClearFloatingShapes()
        {
            _floatingShapes.Clear();
        }

        /// <summary>
        /// Lays the prism's walls out in rows to the right of the floor and adds them as floating
        /// shapes; a null prism or one with no walls leaves the floating list untouched, even when
        /// append is false.
        /// </summary>
        public void FloatPrismWalls(IPrism prism, bool append = false)
        {
            if (prism == null) return;

            int wallsCount = prism.Walls.Count();
            if (wallsCount == 0)
            {
                return;
            }
            if (!append)
                _floatingShapes.Clear();

            // Gap put between walls in a row and between rows, derived from 10 through
            // Coordinate.DeviceToLogicalNormal.
            double extraX = Coordinate.DeviceToLogicalNormal(10);
            double extraY = Coordinate.DeviceToLogicalNormal(10);

            double totalWidth = 0.0;
            double widthLimit = totalWidth;
            List<Size2d> unitSizeList = new List<Size2d>();

            double maxHeight = 0;

            foreach (var wall in prism.Walls)
            {
                Size2d sizeCache = wall.GeoRegion.BoundingRect.Size;
                unitSizeList.Add(sizeCache);
                // maxHeight takes the widest wall width, which keeps widthLimit at least as large
                // as any single wall.
                maxHeight = Math.Max(sizeCache.Width, maxHeight);
                totalWidth += sizeCache.Width;
            }

            // Target row width is total width over the square root of the wall count; for four
            // walls 4 wide, 16 / 2 = 8, raised to the widest wall (4) if smaller, plus 0.1, giving
            // 8.1. The floor on the limit matters: a wall wider than the limit would close an
            // empty row, step back to itself and repeat forever.
            widthLimit = totalWidth / Math.Sqrt(wallsCount);
            widthLimit = Math.Max(maxHeight, widthLimit) + 100 / 1000.0;

            List<Vector2d> layoutOffset = new List<Vector2d>();
            double xOffset = 0.0;
            double yOffset = 0.0;
            double maxYBefore = 0.0;
            int lastYIdx = 0;
            double maxX = 0.0;
            // Walls accumulate into a row until the next one would pass widthLimit; then the row
            // is closed, its walls are given positions, and i-- makes the overflowing wall start
            // the next row. With widths 4,4,4,4 and limit 8.1, walls 0 and 1 form the first row
            // and walls 2 and 3 the second.
            for (int i = 0; i < unitSizeList.Count; i++)
            {

                Size2d now = unitSizeList[i];
                // The last wall always closes the current row and is placed on it, even if it
                // pushes the row past widthLimit.
                if (xOffset + now.Width > widthLimit || i == unitSizeList.Count - 1)
                {
                    if (i == unitSizeList.Count - 1)
                        maxYBefore = Math.Max(maxYBefore, now.Height);
                    // Row y is the running offset after subtracting the row's tallest wall, so
                    // rows stack downward in order.
                    yOffset -= maxYBefore;
                    double xOfsetT = 0.0;
                    if (i == unitSizeList.Count - 1)
                        ++i;
                    for (int j = lastYIdx; j < i; j++)
                    {
                        layoutOffset.Add(new Vector2d(xOfsetT, yOffset));
                        xOfsetT += unitSizeList[j].Width;
                        // Gaps go only between walls, so a row's extent is the sum of its widths
                        // plus one gap fewer than its wall count; maxX keeps the widest row.
                        if (j != i - 1)
                            xOfsetT += extraX;
                    }
                    maxX = Math.Max(maxX, xOfsetT);

                    // After a final row i has already moved past the end, so this test holds there
                    // too and extraY is subtracted after every row.
                    if (i != unitSizeList.Count - 1)
                        yOffset -= extraY;
                    lastYIdx = i;
                    xOffset = 0;
                    maxYBefore = 0;

                    i--;
                }
                else
                {
                    maxYBefore = Math.Max(maxYBefore, now.Height);
                    xOffset += now.Width;
                }
            }

            Rect2d floorRect = prism.Floor.GeoRegion.BoundingRect;
            // x starts one gap right of the floor's right edge, since the two maxX / 2 terms
            // cancel; y is raised by half the total, negative, height so the block is vertically
            // centred on the floor's centre.
            Vector2d offset = floorRect.Center + new Vector2d(floorRect.Width / 2.0 + extraX + maxX / 2.0, 0) - new Point2d(maxX / 2.0, yOffset / 2.0);
            for (int i = 0; i < layoutOffset.Count; i++)
            {
                Vector2d currentOffset = layoutOffset[i] + offset;
                double translateX = currentOffset.I;
                double translateY = currentOffset.J;
                var mat = new Matrix2d(1, 0, 0, 1, translateX, translateY);
                // layoutOffset is filled in wall order, so index i pairs with the i-th wall.
                FloatingShape fs = new FloatingShape(prism.Walls.ElementAt(i), mat);
                _floatingShapes.Add(fs);
            }
        }

        public virtual IEnumerable<IShape> GetAllShapes()
        {
            return _layer.Rooms.Cast<IShape>()
                .Concat(_layer.Stairs.Cast<IShape>())
                .Concat(_layer.DrawImages.Cast<IShape>())
                .Concat(_layer.Notes.Cast<IShape>())
                .Concat(_layer.Dimensions.Cast<IShape>())
                .Concat(_layer.Handwritings.Cast<IShape>());
        }

        /// <summary>
        /// Each collection is reversed and they are chained from handwritings down to rooms, so
        /// later items come first; DrawImages, unlike in GetAllShapes, are not hit-tested.
        /// </summary>
        public virtual IEnumerable<IShape> GetShapesToHitTest()
        {
            return _layer.Handwritings.Reverse().Cast<IShape>()
                .Concat(_layer.Dimensions.Reverse())
                .Concat(_layer.Notes.Reverse())
                .Concat(_layer.Stairs.Reverse())
                .Concat(_layer.Rooms.Reverse());
        }

        public IEnumerable<IShape> GetUnselectedShapes()
        {
            return GetAllShapes().Where(s => !Selection.Contains(s));
        }

        /// <summary>
        /// Shapes whose Contains test fails at the point and tolerance are dropped first, and the
        /// rest go with the predicate to the HitTestAny extension.
        /// </summary>
        public virtual IShape HitTest(Point2d point, Func<IShape, bool> predicate = null, double tolerence = 0)
        {
            return GetShapesToHitTest()
                .Where(s => s.Contains(_coordinate, point, tolerence))
                .HitTestAny(_coordinate, point, predicate, tolerence);
        }

        protected virtual void OnSelectShape(params IShape[] shapes)
        {
            ShapeSelected?.Invoke(this, new ShapeEventArgs(shapes));
        }

        protected virtual void OnUnselectShape(params IShape[] shapes)
        {
            ShapeUnselected?.Invoke(this, new ShapeEventArgs(shapes));
        }

        public IEnumerable<IShape> GetValidSelectedShapes()
        {
            return _selection.Where(s => s.Model != null);
        }

        public Rect2d GetBounds()
        {
            return GetAllShapes().GetBounds(Coordinate);
        }

        /// <summary>
        /// The coordinate is replaced only when GetFitCoordinate returns a non-null value;
        /// otherwise the current mapping stays.
        /// </summary>
        public void ZoomToFit(Rect2d bounds, float margin = 8)
        {
            Coordinate c = GetAllShapes().GetFitCoordinate(Coordinate, bounds, margin);
            if (c != null) _coordinate = c;
        }

        /// <summary>
        /// Uses the same row layout as FloatPrismWalls but returns device-space translation
        /// matrices instead of adding floating shapes: null for a null prism, an empty list when
        /// there are no walls.
        /// </summary>
        public virtual List<Matrix2d> GetPrismWallsLayout(IPrism prism)
        {
            if (prism == null) return null;

            int wallsCount = prism.Walls.Count();
            if (wallsCount == 0)
            {
                return new List<Matrix2d>();
            }

            double extraX = Coordinate.DeviceToLogicalNormal(10);
            double extraY = Coordinate.DeviceToLogicalNormal(10);

            double totalWidth = 0.0;
            double widthLimit = totalWidth;
            List<Size2d> unitSizeList = new List<Size2d>();

            double maxHeight = 0;

            foreach (var wall in prism.Walls)
            {
                Size2d sizeCache = wall.GeoRegion.BoundingRect.Size;
                unitSizeList.Add(sizeCache);
                maxHeight = Math.Max(sizeCache.Width, maxHeight);
                totalWidth += sizeCache.Width;
            }

            widthLimit = totalWidth / Math.Sqrt(wallsCount);
            widthLimit = Math.Max(maxHeight, widthLimit) + 100 / 1000.0;

            List<Vector2d> layoutOffset = new List<Vector2d>();
            double xOffset = 0.0;
            double yOffset = 0.0;
            double maxYBefore = 0.0;
            int lastYIdx = 0;
            double maxX = 0.0;
            // Row-wrapping loop identical to the one in FloatPrismWalls; any change to one should
            // be made to both so the previews and floating walls agree.
            for (int i = 0; i < unitSizeList.Count; i++)
            {

                Size2d now = unitSizeList[i];
                if (xOffset + now.Width > widthLimit || i == unitSizeList.Count - 1)
                {
                    if (i == unitSizeList.Count - 1)
                        maxYBefore = Math.Max(maxYBefore, now.Height);
                    yOffset -= maxYBefore;
                    double xOfsetT = 0.0;
                    if (i == unitSizeList.Count - 1)
                        ++i;
                    for (int j = lastYIdx; j < i; j++)
                    {
                        layoutOffset.Add(new Vector2d(xOfsetT, yOffset));
                        xOfsetT += unitSizeList[j].Width;
                        if (j != i - 1)
                            xOfsetT += extraX;
                    }
                    maxX = Math.Max(maxX, xOfsetT);

                    if (i != unitSizeList.Count - 1)
                        yOffset -= extraY;
                    lastYIdx = i;
                    xOffset = 0;
                    maxYBefore = 0;

                    i--;
                }
                else
                {
                    maxYBefore = Math.Max(maxYBefore, now.Height);
                    xOffset += now.Width;
                }
            }

            List<Matrix2d> matList = new List<Matrix2d>();

            Rect2d floorRect = prism.Floor.GeoRegion.BoundingRect;
            Vector2d offset = floorRect.Center + new Vector2d(floorRect.Width / 2.0 + extraX + maxX / 2.0, 0) - new Point2d(maxX / 2.0, yOffset / 2.0);
            for (int i = 0; i < layoutOffset.Count; i++)
            {
                Vector2d currentOffset = layoutOffset[i] + offset;
                // Offsets are converted from logical to device units, and y is negated because the
                // logical layout stacks rows toward negative y.
                float translateX = (float)_coordinate.LogicalToDevice(currentOffset.I);
                float translateY = (float)(-_coordinate.LogicalToDevice(currentOffset.J));
                var mat = new Matrix2d(1, 0, 0, 1, translateX, translateY);
                matList.Add(mat);
            }
           
            return matList;
        }

        /// <summary>
        /// Places each stair region in one column to the right of the rightmost stair unit and
        /// returns device-space translations, null for a null stairway and empty when there are no
        /// regions.
        /// </summary>
        public virtual List<Matrix2d> GetStairWayLayout(IFepStairway stairway)
        {
            if (stairway == null) return null;

            int children = stairway.StairRegions.Count();
            if (children == 0)
            {
                return new List<Matrix2d>();
            }

            double extraX = Coordinate.DeviceToLogicalNormal(10);
            double extraY = Coordinate.DeviceToLogicalNormal(10);

            double totalWidth = 0.0;
            List<Size2d> unitSizeList = new List<Size2d>();

            double maxHeight = 0;

            foreach (var child in stairway.StairRegions)
            {
                Size2d sizeCache = child.GeoRegion.BoundingRect.Size;
                unitSizeList.Add(sizeCache);
                maxHeight = Math.Max(sizeCache.Width, maxHeight);
                totalWidth += sizeCache.Width;
            }

            List<Vector2d> layoutOffset = new List<Vector2d>();
            double yOffset = 0.0;
            double maxX = 0.0;
            // Each region moves the running offset down by its height plus the gap before it is
            // recorded; heights 2 and 3 with a gap of 1 give y offsets -3 and -7.
            for (int i = 0; i < unitSizeList.Count; i++)
            {

                Size2d current = unitSizeList[i];
                yOffset -= current.Height + extraY;

                layoutOffset.Add(new Vector2d(0, yOffset));
            }

            List<Matrix2d> matList = new List<Matrix2d>();

            Rect2d bRect = default(Rect2d);
            int k = 0;

            //取x最大值，表示约到最右侧
            foreach (IStairUnit u in stairway.Units)
            {
                // The first unit seeds bRect, and later units replace it only when their
                // bounding-box centre lies further right; with no units bRect stays the default
                // Rect2d.
                if (k == 0)
                    bRect = u.GeoRegion.BoundingRect;
                else if (u.GeoRegion.BoundingRect.Center.X > bRect.Center.X)
                    bRect = u.GeoRegion.BoundingRect;
                k++;
            }

            // maxX is still zero here, so x is one gap right of the anchor's right edge; y is
            // raised by half the stack height, 3.5 for the -7 example, centring the column on the
            // anchor.
            Vector2d offset = bRect.Center + new Vector2d(bRect.Width / 2.0 + extraX + maxX / 2.0, 0) - new Point2d(maxX / 2.0, yOffset / 2.0);
            for (int i = 0; i < layoutOffset.Count; i++)
            {
                Vector2d currentOffset = layoutOffset[i] + offset;
                float translateX = (float)_coordinate.LogicalToDevice(currentOffset.I);
                float translateY = (float)(-_coordinate.LogicalToDevice(currentOffset.J));
                var mat = new Matrix2d(1, 0, 0, 1, translateX, translateY);
                matList.Add(mat);
            }

            return matList;
        }
    }
}
