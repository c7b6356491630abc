/*
 * Provides static helpers for the shape model: walking a shape tree through a delegate-backed
 * IShapeEnumerator, climbing Parent chains to find models, layers, elevations and foldables,
 * attaching and detaching shapes with model notifications, gating deferred updates,
 * tolerance-based length comparisons, and adding, removing, copying and repairing annotations.
 * Factory is one static shared by all threads, while Settings and XmlUnzipImageResolver are
 * [ThreadStatic]. Each thread therefore starts with null for those two and must assign its own
 * Settings before AreEqual or the other Geo comparisons run. SetParent, SetLabel and
 * UpdateDelayShape are where these helpers report shape changes to the owning IModel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    public static class Shape
    {
        public static IShape DumbShape {
            get { return Shapes.EmptyShape.Instance; }
        }
        /// <summary>
        /// Shared by every thread; AddAnnotation dereferences it, so it must be assigned before
        /// annotations are added.
        /// </summary>
        static ShapeFactory _factory;
        public static ShapeFactory Factory { get { return _factory; } set { _factory = value; } }

        [ThreadStatic]
        static ShapeSettings _settings;
        public static ShapeSettings Settings { get { return _settings; } set { _settings = value; } }

        /// <summary>
        /// Null counts as empty and surrounding whitespace is ignored before a case-insensitive
        /// compare, so " a1 " and "A1" match.
        /// </summary>
        public static bool ArePhaseEqual(string lhs, string rhs)
        {
            lhs = lhs == null ? string.Empty : lhs;
            rhs = rhs == null ? string.Empty : rhs;
            return string.Compare(lhs.Trim(), rhs.Trim(), true) == 0;
        }

        #region Duplicated

        /// <summary>
        /// Clamps to a minimum of one, so 0 or -3 become 1 while 4 stays 4.
        /// </summary>
        internal static int ValidateDuplication(int value)
        {
            value = Math.Max(value, 1);
            return value;
        }

        /// <summary>
        /// Multiplies the shape's own duplication by its parent layer's: a top shape with 3 on a
        /// layer with 2 yields 6. A parent that is not an ILayer contributes 1, and a null shape
        /// gives 1.
        /// </summary>
        public static int GetDuplication(this ITopLevelShape top)
        {
            if (top == null)
                return 1;
            int cur = top.Duplication;
            var layer = top.Parent as ILayer;
            int layerDup = (layer == null ? 1 : layer.Duplication);
            return cur * layerDup;
        }
        #endregion
        #region Traverse

        /// <summary>
        /// Callbacks in this class return true once they have found what they look for and false to
        /// keep going; DetectPhoto depends on that true surfacing as TraverseShape's result.
        /// </summary>
        public delegate bool EnumrateShapeDelegate(IShape shape);

        /// <summary>
        /// Adapts the callback and optional skip predicate to IShapeEnumerator; it never asks to
        /// skip lines and ignores enter and leave notifications.
        /// </summary>
        private class SimpleShapeEnumerator : IShapeEnumerator
        {
            public SimpleShapeEnumerator(EnumrateShapeDelegate fun, EnumrateShapeSkip skip = null)
            {
                Debug.Assert(fun != null);
                _fun = fun;
                _skip = skip;
            }

            #region IShapeEnumerator Members

            public bool EnumrateShape(IShape shape)
            {
                return _fun(shape);
            }

            public bool Skip(IShape shape)
            {
                // Without a skip predicate no shape is skipped.
                return _skip == null ? false : _skip(shape);
            }

            public bool SkipLines
            {
                get { return false; }
            }

            public void OnEnter(IShape shape, Type type)
            {
            }

            public void OnLeave(IShape Shape, Type type)
            {
            }

            #endregion

            private EnumrateShapeDelegate _fun;
            private EnumrateShapeSkip _skip;
        }

        public delegate bool EnumrateShapeSkip(IShape shape);

        /// <summary>
        /// A null shape or callback returns false without visiting anything; otherwise the shape's
        /// own Traverse drives the walk and its result is returned unchanged.
        /// </summary>
        public static bool TraverseShape(IShape shape, EnumrateShapeDelegate fun, EnumrateShapeSkip skip = null)
        {
            if (shape == null || fun == null)
                return false;
            var se = new SimpleShapeEnumerator(fun, skip);
            return shape.Traverse(se);
        }

        /// <summary>
        /// The callback always returns false, so every reachable shape is examined and each one
        /// that is a T is added in visiting order.
        /// </summary>
        public static IList<T> GetAllChildren<T>(IShape shape) where T : IShape
        {
            var lst = new List<T>();
            TraverseShape(shape, (s) =>
            {
                if (s is T)
                    lst.Add((T)s);
                return false;
            });
            return lst;
        }

        /// <summary>
        /// Returns true at the first match to stop the search; default(T) comes back when nothing
        /// matches or shape is null.
        /// </summary>
        public static T GetFirstChild<T>(IShape shape) where T : IShape
        {
            T ret = default(T);
            TraverseShape(shape, (s) =>
            {
                if (s is T)
                {
                    ret = (T)s;
                    return true;
                }
                else
                    return false;
            });
            return ret;
        }

        /// <summary>
        /// IsAssignableFrom lets derived or implementing types match the requested type; a null
        /// type yields null before any traversal starts.
        /// </summary>
        public static IShape GetFirstChild(IShape shape, Type type)
        {
            IShape ret = null;
            if (null == type)
                return null;
            TraverseShape(shape, (s) =>
            {
                if ((s != null) && type.IsAssignableFrom(s.GetType()))
                {
                    ret = s;
                    return true;
                }
                else
                    return false;
            });
            return ret;
        }

        /// <summary>
        /// Visits the list from last to first and returns true as soon as one element's Traverse
        /// does; an empty list gives false.
        /// </summary>
        public static bool TraverseShapes<T>(IList<T> shapes, IShapeEnumerator se) where T : IShape
        {
            for (int x = shapes.Count - 1; x >= 0; x--)
            {
                if (shapes[x].Traverse(se))
                    return true;
            }
            return false;
        }

        #endregion

        #region Field

        /// <summary>
        /// Reads the backing parent field passed by reference, the counterpart of SetParent.
        /// </summary>
        public static IShape GetParent(ref IShape field)
        {
            return field;
        }

        /// <summary>
        /// A shape cannot move straight from one parent to another. It must first be set to null,
        /// which raises OnShapeRemoving on the old model, and then be given the new parent, which
        /// raises OnShapeAdded. Assigning the current parent again does nothing.
        /// </summary>
        public static void SetParent(IShape shape, ref IShape field, IShape parent)
        {
            if (field == parent)
                return;
            if (field != null && parent != null)
                throw new ShapeException("Shape should be removed before be added to other shape.");

            // Exactly one side is null at this point, so attaching takes the model from the new
            // parent's root and detaching takes it from the old parent's root.
            IModel old_model = field == null ? GetModel(parent) : GetModel(field);
            // Removal is announced while the field still links the shape to its old parent.
            if (old_model != null && parent == null)
                old_model.OnShapeRemoving(shape);

            field = parent;

            // Announced only after the field is assigned, the reverse of the removal order above.
            if (old_model != null && parent != null)
                old_model.OnShapeAdded(shape);
        }

        #endregion

        #region Modify

        /// <summary>
        /// Checks the shape itself and then each ancestor; one EverInModel flag anywhere up the
        /// chain is enough. Null gives false.
        /// </summary>
        public static bool IsEverInModel(this IShape shape)
        {
            for (var temp = shape; temp != null; temp = temp.Parent)
            {
                if (temp.EverInModel)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Acts as a guard by throwing ShapeException when the shape or any ancestor was ever in a
        /// model.
        /// </summary>
        public static void NotModifyShapeEverInModel(IShape owner)
        {
            if (IsEverInModel(owner))
                throw new ShapeException("NotModifyShapeEverInModel: The shape ever in model should not be modified");
        }

        public delegate void UpdateDelayInnerFun(bool delayedUpdate);

        /// <summary>
        /// Static for all threads, so after the first logged stack trace later refused updates stay
        /// silent.
        /// </summary>
        private static bool _updateEverInModelLogged = false;

        /// <summary>
        /// There are three outcomes, checked in order. A delay request on a shape with a model is
        /// queued through AddDelayedUpdate. Otherwise a shape ever in a model is refused. Otherwise
        /// Delayed is cleared and updateInner runs. A delay request on a shape without a model
        /// falls through to an immediate update.
        /// </summary>
        public static void UpdateDelayShape(IDelayUpdate shape, bool delay, UpdateDelayInnerFun updateInner)
        {
            if (shape == null)
                return;
            if (delay && shape.Model != null)
            {
                shape.Model.AddDelayedUpdate(shape);
                return;
            }
            if (IsEverInModel(shape))
            {
                if (!_updateEverInModelLogged)
                {
                    LogModel.LogError("UpdatingEverInModel: \r\n" + new StackTrace().ToString());
                    _updateEverInModelLogged = true;
                }
                return;
            }
            // Delayed is cleared before updateInner runs, and its previous value is passed in so
            // the inner update can tell a previously deferred run from a direct one.
            bool last_delayed = shape.Delayed;
            shape.Delayed = false;
            updateInner(last_delayed);
        }

        #endregion

        #region Getters

        /// <summary>
        /// Returns the root of the parent chain if that root is an IModel, otherwise null; shape
        /// must not be null because GetTopestShape reads its Parent.
        /// </summary>
        public static IModel GetModel(IShape shape)
        {
            return GetTopestShape(shape) as IModel;
        }

        /// <summary>
        /// A shape with no parent is its own root.
        /// </summary>
        public static IShape GetTopestShape(IShape shape)
        {
            var ret = shape;
            for (var p = shape.Parent; p != null; p = p.Parent)
            {
                ret = p;
            }
            return ret;
        }

        /// <summary>
        /// Starts at the shape itself, so a top-level shape returns itself; null when neither it
        /// nor any ancestor qualifies.
        /// </summary>
        public static ITopLevelShape GetTopLevelShape(this IShape shape)
        {
            for (; shape != null; shape = shape.Parent)
            {
                var ret = shape as ITopLevelShape;
                if (ret != null)
                    return ret;
            }
            return null;
        }

        /// <summary>
        /// Also matches the starting shape, which is why IsShapeOnCeiling called on a ceiling
        /// returns that same ceiling.
        /// </summary>
        public static IShape GetParentShape(this IShape shape, ShapeType type)
        {
            for (; shape != null; shape = shape.Parent)
            {
                if (shape.ShapeType == type)
                    return shape;
            }
            return null;
        }

        /// <summary>
        /// Only strict ancestors count: the walk starts at spring's parent, so a shape is never
        /// related to itself.
        /// </summary>
        public static bool HasRelationship(IShape ancestor, IShape spring)
        {
            if (ancestor == null || spring == null)
                return false;
            for (var parent = spring.Parent; parent != null; parent = parent.Parent)
            {
                if (parent == ancestor)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Typed counterpart of the lookup by ShapeType, again testing the starting shape first.
        /// </summary>
        public static T GetParentShape<T>(this IShape shape) where T : class, IShape
        {
            for (; shape != null; shape = shape.Parent)
            {
                T ret = shape as T;
                if (ret != null)
                    return ret;
            }
            return null;
        }

        /// <summary>
        /// Stops at the nearest shape that is an IFoldable or an IFoldBase. If one shape is both,
        /// IFoldable wins; a fold base answers with its UpLevelFoldable.
        /// </summary>
        public static IFoldable GetFirstParentFoldable(IShape shape)
        {
            IFoldable fold = null;
            IFoldBase foldBase = null;
            // shape advances once more after a match, but the loop then ends on the condition
            // check with fold or foldBase already captured.
            for (; shape != null && fold == null && foldBase == null; shape = shape.Parent)
            {
                fold = shape as IFoldable;
                foldBase = shape as IFoldBase;
            }
            if (fold != null)
                return fold;
            if (foldBase != null)
                return foldBase.UpLevelFoldable;
            return null;
        }

        /// <summary>
        /// Collects foldables nearest first. After a foldable the walk continues at its Parent,
        /// while an IFoldBase jumps to its UpLevelFoldable, which the next pass adds; any other
        /// shape just moves to its Parent.
        /// </summary>
        public static IList<IFoldable> GetAllUplevelFoldables(IShape shape)
        {
            var lst = new List<IFoldable>();
            while (shape != null)
            {
                IFoldable f = shape as IFoldable;
                if (f != null)
                {
                    lst.Add(f);
                    shape = f.Parent;
                }
                else
                {
                    var fb = shape as IFoldBase;
                    if (fb != null)
                    {
                        shape = fb.UpLevelFoldable;
                    }
                    else
                        shape = shape.Parent;
                }
            }
            return lst;
        }

        /// <summary>
        /// A ceiling ancestor is returned directly. Otherwise the walk goes from each elevation to
        /// the next enclosing elevation and returns the first deck that is a ceiling. It stops at
        /// an elevation with no deck or whose deck is stopDeck.
        /// </summary>
        public static ICeiling IsShapeOnCeiling(IShape shape, IAreaShape stopDeck = null)
        {
            var ceiling = GetParentShape(shape, ShapeType.Ceiling) as ICeiling;
            if (ceiling != null)
                return ceiling;
            var ele = GetParentShape(shape, ShapeType.Elevation) as IElevation;
            while (ele != null && ele.Deck != null && (stopDeck == null || ele.Deck != stopDeck))
            {
                if (ele.Deck.ShapeType == ShapeType.Ceiling)
                    return ele.Deck as ICeiling;
                ele = GetParentShape(ele.Parent, ShapeType.Elevation) as IElevation;
            }
            return null;
        }

        /// <summary>
        /// Same climb as IsShapeOnCeiling, looking for a wall ancestor or an elevation whose deck
        /// is a wall.
        /// </summary>
        public static IWall IsShapeOnWall(this IShape shape, IAreaShape stopDeck = null)
        {
            var wall = GetParentShape(shape, ShapeType.Wall) as IWall;
            if (wall != null)
                return wall;
            var ele = GetParentShape(shape, ShapeType.Elevation) as IElevation;
            while (ele != null && ele.Deck != null && (stopDeck == null || ele.Deck != stopDeck))
            {
                if (ele.Deck.ShapeType == ShapeType.Wall)
                    return ele.Deck as IWall;
                ele = GetParentShape(ele.Parent, ShapeType.Elevation) as IElevation;
            }
            return null;
        }

        /// <summary>
        /// Gives the wall's position counted backwards over floor lines that have walls. With L0
        /// (fl), L1 missing, L2 and L3, ret ends at 0 and validWall at 3, so the result is 3 - 1 -
        /// 0 = 2, and the last walled line would get 0. A missing wall, a non-IFloor parent, or a
        /// line absent from FloorLines yields -1.
        /// </summary>
        public static int GetWallIndex(IFloorLine fl)
        {
            if (fl == null || fl.MissingWall)
                return -1;
            var floor = fl.Parent as IFloor;
            if (floor == null)
                return -1;
            bool found = false;
            int ret = -1;
            int validWall = 0;
            foreach (var i in floor.FloorLines)
            {
                if (!i.MissingWall)
                {
                    validWall++;
                    // ret counts walled lines up to and including fl, while validWall keeps
                    // counting every walled line to the end.
                    if (!found)
                        ret++;
                }
                if (i == fl)
                    found = true;
            }
            return found ? validWall - 1 - ret : -1;
        }

        #endregion

        #region Tools

        public static readonly Vector2d DefaultArrorBorderVector = new Vector2d(600, 600);

        /// <summary>
        /// Shapes without any top-level ancestor count as active.
        /// </summary>
        public static bool IsTopLevelActive(IShape shape)
        {
            ITopLevelShape top = GetTopLevelShape(shape);
            return top == null || top.IsActive;
        }

        /// <summary>
        /// Finds the outline edge before or after the wall's own floor line and returns that edge's
        /// wall. Null when the wall is not in a prism with a floor, or when the neighbour is not an
        /// IFloorLine, has no wall, or is marked MissingWall.
        /// </summary>
        public static IWall GetConnectedWall(IWall wall, bool prev)
        {
            IWall retWall = null;
            IFloorLine pfl = null;
            var prism = wall == null ? null : wall.Parent as IPrism;
            var floor = prism == null ? null : prism.Floor;
            if (floor != null)
            {
                var poly = floor.GeoRegion.PolyInfo;
                int ix = poly.PolyLines.IndexOf(wall.FloorLine.GeoLine);
                var line = prev ? poly.PolyLines[poly.GetPrevLineIndex(ix)] : poly.PolyLines[poly.GetNextLineIndex(ix)];
                pfl = line as IFloorLine;
                retWall = pfl == null ? null : pfl.Wall;
            }
            if (retWall == null || pfl.MissingWall)
                return null;
            return retWall;
        }

        /// <summary>
        /// A wall whose Parent is not a prism is traced through its floor line's prism ancestor
        /// instead; both elevation and top-elevation prisms count.
        /// </summary>
        public static bool IsElevationWall(IWall wall)
        {
            if (wall == null)
                return false;
            var prism = wall.Parent as IPrism;
            if (prism == null)
                prism = GetParentShape<IPrism>(wall.FloorLine);
            return prism is IElevation || prism is ITopElevation;
        }

        /// <summary>
        /// Sunken elevations are excluded, and top elevations always qualify.
        /// </summary>
        public static bool IsNormalElevation(IPrism prism)
        {
            if (prism == null)
                return false;
            return (prism is IElevation && !(prism as IElevation).IsSunken) || prism is ITopElevation;
        }

        public static bool IsNormalElevation(IWall wall)
        {
            if (wall == null)
                return false;
            var prism = wall.Parent as IPrism;
            if (prism == null)
                prism = GetParentShape<IPrism>(wall.FloorLine);
            return IsNormalElevation(prism);
        }

        /// <summary>
        /// Floors and ceilings can always be decks, a wall only when it is not inside an elevation
        /// or top elevation, and every other shape type never.
        /// </summary>
        public static bool CanBeElevationDeck(IShape shape)
        {
            if (shape == null)
                return false;
            switch (shape.ShapeType)
            {
                case ShapeType.Floor:
                    return true;
                case ShapeType.Wall:
                    return GetParentShape(shape, ShapeType.Elevation) == null && GetParentShape(shape, ShapeType.TopElevation) == null;
                case ShapeType.Ceiling:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Floor and ceiling decks return every elevation listed on their prism or room without
        /// filtering. Wall decks keep only room wall elevations whose Deck is that exact wall. Null
        /// gives an empty list.
        /// </summary>
        public static IList<IElevation> GetDirectElevationsOnDeck(IShape deck)
        {
            var ret = new List<IElevation>();
            if (deck == null)
                return ret;
            var floor = deck as IFloor;
            if (floor != null)
            {
                var prism = floor.Parent as IPrism;
                if (prism != null)
                    ret.AddRange(prism.FloorElevations);
            }
            var wall = deck as IWall;
            if (wall != null)
            {
                var room = wall.Parent as IRoom;
                if (room != null)
                {
                    foreach (var ele in room.WallElevations)
                    {
                        if (ele.Deck == deck)
                            ret.Add(ele);
                    }
                }
            }
            var ceiling = deck as ICeiling;
            if (ceiling != null)
            {
                var room = ceiling.Parent as IRoom;
                if (room != null)
                    ret.AddRange(room.CeilingElevations);
            }
            return ret;
        }

        /// <summary>
        /// Updates the deck, then climbs nested elevations: while the current deck sits in an
        /// elevation, that elevation's walls are updated and its own deck becomes current. Finally
        /// the prism owning the outermost deck updates its walls. Returns true for any non-null
        /// elevation.
        /// </summary>
        public static bool UpdateElevationDeck(IElevation ele, bool delay = false)
        {
            if (ele == null)
                return false;
            IAreaShape deck = ele.Deck;
            var dDeck = deck as IDelayUpdate;
            if (dDeck != null)
                dDeck.Update(delay);
            while (deck != null && deck.Parent != null && deck.Parent.ShapeType == ShapeType.Elevation)
            {
                var parentEle = deck.Parent as IElevation;
                parentEle.UpdateWall(delay, true);
                deck = parentEle.Deck;
            }
            var prism = deck == null ? null : deck.Parent as IPrism;
            if (prism != null)
                prism.UpdateWall(delay, true);
            return true;
        }

        /// <summary>
        /// Steps run in this order. The outline (a region's frame) is made anticlockwise, then
        /// holes are recomputed. For floors in a room, layer doors and windows are refreshed.
        /// Elevation lines are re-evaluated before the floor's own update, and only then is the
        /// elevation's deck chain updated.
        /// </summary>
        public static bool UpdateFloor(IFloor floor, bool delay = false)
        {
            if (floor == null)
                return false;
            Polygon2dObj frame = floor.GeoRegion;
            var reg = floor.GeoRegion as Region2dObj;
            if (reg != null)
                frame = reg.Frame;

            frame.MakeAntiClockwise();

            floor.UpdateHoles();
            if (floor.Parent is IRoom)
            {
                var layer = GetParentShape<ILayer>(floor);
                if (layer != null)
                    layer.UpdateDoorWindow(true);
            }

            var ele = floor.Parent as IElevation;
            if (ele != null)
                ElevationUpdater.UpdateElevationLinesActived(ele);
            (floor as IDelayUpdate).Update(delay);
            if (ele != null)
                UpdateElevationDeck(ele, delay);
            return true;
        }

        public delegate void SetLabelFun(string value);

        /// <summary>
        /// Does nothing when the value is unchanged; otherwise, when the shape has a model, the
        /// write is bracketed by OnShapeLabelChanging and OnShapeLabelChanged.
        /// </summary>
        public static void SetLabel(IShape shape, ShapeValue<string> field, string value)
        {
            if (string.Compare(field, value) == 0)
                return;

            var model = shape.Model;
            if (model != null)
                model.OnShapeLabelChanging(shape);
            field.SetValue(shape, value, true);
            if (model != null)
                model.OnShapeLabelChanged(shape);
        }

        /// <summary>
        /// Same bracketing as the overload above, but the actual write is delegated to fun.
        /// </summary>
        public static void SetLabel(this IShape shape, ShapeValueSt<string> field, SetLabelFun fun, string value)
        {
            if (string.Compare(field, value) == 0)
                return;

            var model = shape.Model;
            if (model != null)
                model.OnShapeLabelChanging(shape);
            fun(value);
            if (model != null)
                model.OnShapeLabelChanged(shape);
        }

        /// <summary>
        /// Collects the photo data of every reachable IPhotoShape; the callback returns false, so
        /// nothing ends the walk early.
        /// </summary>
        public static IList<IPhotoData> GetAllPhotos(IShape shape)
        {
            var datas = new List<IPhotoData>();
            TraverseShape(shape, (s) =>
            {
                var photo = s as IPhotoShape;
                if (photo != null)
                    datas.AddRange(photo.Photos);
                return false;
            });
            return datas;
        }

        /// <summary>
        /// Empties the photo list of every reachable IPhotoShape.
        /// </summary>
        public static void ClearPhotos(IShape shape)
        {
            if (shape == null)
                return;
            TraverseShape(shape, ClearPhotoFun);
        }

        private static bool ClearPhotoFun(IShape shape)
        {
            if (shape == null)
                return false;
            var photo = shape as IPhotoShape;
            if (photo != null)
                photo.Photos.Clear();
            return false;
        }

        /// <summary>
        /// True once any reachable shape has at least one photo, relying on DetectPhotoFun
        /// returning true to end the search.
        /// </summary>
        public static bool DetectPhoto(IShape shape)
        {
            if (shape == null)
                return false;
            return TraverseShape(shape, DetectPhotoFun);
        }

        private static bool DetectPhotoFun(IShape shape)
        {
            if (shape == null)
                return false;

            var photo = shape as IPhotoShape;
            if ((photo != null) && (photo.Photos.Count > 0))
                return true;
            return false;
        }

        /// <summary>
        /// Rough size test: a missing or zero-thickness wall always passes, otherwise the polygon
        /// fails when its area exceeds (length + 3t)·t·10. For length 100 and thickness 10 the
        /// limit is 13000, so an area of 15000 returns false.
        /// </summary>
        public static bool IsPossibleWallsection(IFloorLine fl, Polygon2dObj poly)
        {
            if (fl == null || poly == null)
                return false;
            if (fl.MissingWall || GeoMath.AreGeoEqual(fl.WallSection.Thickness, 0))
                return true;
            double area = Math.Abs(poly.SignedArea);
            if (GeoMath.AreGeoGreater(area, ((fl.GeoLine.Length + fl.WallSection.Thickness * 3) * fl.WallSection.Thickness * 10)))
                return false;
            return true;
        }

        /// <summary>
        /// Builds the unit's rectangle in wall coordinates. Horizontally it spans the interval on
        /// the dock or floor line; vertically it runs 0 to height for doors and altitude to
        /// altitude + height for windows, capped at wall height minus one. Other unit types, or a
        /// missing line or wall, give null.
        /// </summary>
        public static Polygon2dObj GetWallUnitOnWall(IWallUnit wu, bool onDock)
        {
            if (wu == null)
                return null;
            var fl = onDock ? wu.DockLine : wu.FloorLine;
            if (fl == null)
                return null;
            var wall = fl.Wall;
            if (wall == null)
                return null;
            switch (wu.ShapeType)
            {
                case ShapeType.Door:
                    {
                        var door = wu as IDoor;
                        var height = door.Height;
                        height = Math.Min(height, wall.Height - 1.0);
                        Polygon2d frame = new Polygon2d(
                            new Rect2d(
                            onDock ? door.IntervalOnDockLine : door.IntervalOnFloorLine,
                            new Interval(0, height)));
                        // Each edge records the door in Data so GetLineSourceShape can resolve the
                        // edge back to it.
                        foreach (var l in frame.Lines)
                            l.Data = door;
                        return frame;
                    }
                case ShapeType.Window:
                    {
                        var window = wu as IWindow;
                        var height = window.Height + window.Altitude;
                        // With altitude 900, height 1200 and a wall of 2000, the top becomes
                        // min(2100, 1999) = 1999.
                        height = Math.Min(height, wall.Height - 1.0);
                        double altitude = window.Altitude;
                        Polygon2d frame = new Polygon2d(
                            new Rect2d(
                            onDock ? window.IntervalOnDockLine : window.IntervalOnFloorLine,
                            new Interval(altitude, height)));
                        foreach (var l in frame.Lines)
                            l.Data = window;
                        return frame;
                    }
            }
            return null;
        }

        /// <summary>
        /// Follows Data from line to line for at most nine hops. It stops at null, at a value of
        /// type T, or when Data points back to the starting line, and returns that value cast to T.
        /// </summary>
        public static T GetLineSourceShape<T>(Line2dObj ln) where T : IShape
        {
            if (ln == null)
                return default(T);
            object data = ln.Data;
            int loopCount = 10;
            while (data != null && data != ln && !(data is T) && --loopCount > 0)
            {
                data = (data as Line2dObj)?.Data;
            }
            T lineSource = (T)data;
            return lineSource;
        }
        #endregion
        #region Geo

        /// <summary>
        /// Uses this thread's Settings.LengthTolerance, so with a tolerance of 0.5, 10.0 and 10.3
        /// are equal.
        /// </summary>
        public static bool AreEqual(double v1, double v2)
        {
            return Math.Abs(v1 - v2) < Settings.LengthTolerance;
        }

        /// <summary>
        /// Strictly greater beyond tolerance: with a tolerance of 0.5, 10.3 is not greater than
        /// 10.0.
        /// </summary>
        public static bool AreGreater(double v1, double v2)
        {
            return v1 > v2 && !AreEqual(v1, v2);
        }

        /// <summary>
        /// Any strict excess passes, as does a difference within tolerance.
        /// </summary>
        public static bool AreGreaterOrEqual(double v1, double v2)
        {
            if (v1 > v2)
                return true;
            return AreEqual(v1, v2);
        }

        public static bool AreLess(double v1, double v2)
        {
            return v1 < v2 && !AreEqual(v1, v2);
        }

        public static bool AreLessOrEqual(double v1, double v2)
        {
            if (v1 < v2)
                return true;
            return AreEqual(v1, v2);
        }
        #endregion Geo
        #region Annotation

        /// <summary>
        /// An area takes precedence over the layer when both are given. Factory converts the
        /// annotation into the area form or the top-level layer form. Types are tested as
        /// Dimensioning, PolyLine, Note, Handwriting, Highlighter, Markup, so the first matching
        /// interface decides, and anything else throws NotSupportedException.
        /// </summary>
        public static bool AddAnnotation(IAnnotation anno, IAnnotationArea area, ILayer layer)
        {
            if (anno == null || (area == null && layer == null))
                return false;
            if (anno is IDimensioning)
            {
                if (area != null)
                    area.Dimensions.Add(Factory.GetAsDimensioning(anno as IDimensioning));
                else
                    layer.Dimensions.Add(Factory.GetAsTopDimensioning(anno as IDimensioning));
            }
            else if (anno is IPolyLine)
            {
                if (area != null)
                    area.PolyLines.Add(Factory.GetAsPolyLine(anno as IPolyLine));
                else
                    layer.PolyLines.Add(Factory.GetAsTopPolyLine(anno as IPolyLine));
            }
            else if (anno is INote)
            {
                if (area != null)
                    area.Notes.Add(Factory.GetAsNote(anno as INote));
                else
                    layer.Notes.Add(Factory.GetAsTopNote(anno as INote));
            }
            else if (anno is IHandwriting)
            {
                if (area != null)
                    area.Handwritings.Add(Factory.GetAsHandwriting(anno as IHandwriting));
                else
                    layer.Handwritings.Add(Factory.GetAsTopHandwriting(anno as IHandwriting));
            }
            else if (anno is IHighlighter)
            {
                if (area != null)
                    area.Highlighters.Add(Factory.GetAsHighlighter(anno as IHighlighter));
                else
                    layer.Highlighters.Add(Factory.GetAsTopHighlighter(anno as IHighlighter));
            }
            else if (anno is IMarkup)
            {
                if (area != null)
                    area.Markups.Add(Factory.GetAsMarkup(anno as IMarkup));
                else
                    layer.Markups.Add(Factory.GetAsTopMarkup(anno as IMarkup));
            }
            else
            {
                throw new NotSupportedException();
            }
            // Only an area target refreshes its annotations here; a layer target is left as is.
            if (area != null)
                area.UpdateAnnotations();
            return true;
        }

        /// <summary>
        /// Layer-owned annotations go through RemoveTopLevel, and area-owned ones are removed from
        /// the list matching their ShapeType. Other parents or types return false.
        /// </summary>
        public static bool RemoveAnnotationFromParent(IAnnotation anno)
        {
            if (anno == null)
                return false;
            var layer = anno.Parent as ILayer;
            if (layer != null)
                return layer.RemoveTopLevel(anno as ITopLevelShape);

            var area = anno.Parent as IAnnotationArea;
            if (area == null)
                return false;
            switch (anno.ShapeType)
            {
                case ShapeType.Note:
                    return area.Notes.Remove(anno as INote);
                case ShapeType.Handwriting:
                    return area.Handwritings.Remove(anno as IHandwriting);
                case ShapeType.Highlighter:
                    return area.Highlighters.Remove(anno as IHighlighter);
                case ShapeType.Markup:
                    return area.Markups.Remove(anno as IMarkup);
                case ShapeType.Dimensioning:
                    return area.Dimensions.Remove(anno as IDimensioning);
                case ShapeType.PolyLine:
                    return area.PolyLines.Remove(anno as IPolyLine);
            }
            return false;
        }

        /// <summary>
        /// Null counts as empty; otherwise all six annotation lists must be empty.
        /// </summary>
        public static bool IsAnnotationAreaEmpty(IAnnotationArea area)
        {
            if (area == null)
                return true;
            return area.PolyLines.Count == 0 && area.Dimensions.Count == 0 && area.Notes.Count == 0
                && area.Handwritings.Count == 0 && area.Highlighters.Count == 0 && area.Markups.Count == 0;
        }

        /// <summary>
        /// Each destination list is replaced by clones of the matching source list, so annotations
        /// already in dest are discarded even when the source is empty. The result is true whenever
        /// the arguments are usable; ret only decides whether dest refreshes its annotations.
        /// </summary>
        public static bool CopyAnnotations(IAnnotationArea src, IAnnotationArea dest, bool updateAnnos, Vector2d? vt = null)
        {
            if (src == null || dest == null || src == dest)
                return false;
            bool ret = false;

            ret |= CopyAnno(src.PolyLines, dest.PolyLines, vt);
            ret |= CopyAnno(src.Dimensions, dest.Dimensions, vt);
            ret |= CopyAnno(src.Notes, dest.Notes, vt);
            ret |= CopyAnno(src.Handwritings, dest.Handwritings, vt);
            ret |= CopyAnno(src.Highlighters, dest.Highlighters, vt);
            ret |= CopyAnno(src.Markups, dest.Markups, vt);
            if (ret & updateAnnos)
                dest.UpdateAnnotations();
            return true;
        }

        /// <summary>
        /// Clones through the XML formatter, drops clones that are not a T, and shifts each copy by
        /// vt when given. True when at least one copy was added.
        /// </summary>
        private static bool CopyAnno<T>(IList<T> lstSrc, IList<T> lstDest, Vector2d? vt) where T : class, IAnnotation
        {
            var xml = XmlableFactory.CreateXmlFormatter();
            bool ret = false;
            lstDest.Clear();
            foreach (var anno in lstSrc)
            {
                var copy = xml.Clone(anno) as T;
                if (copy != null)
                {
                    if (vt != null)
                        copy.Offset((Vector2d)vt);
                    lstDest.Add(copy);
                    ret = true;
                }
            }
            return ret;
        }
        #endregion
        #region ValidatePolyLine
        /// <summary>
        /// Repairs the polyline in place. Each segment's end is first snapped to the next segment's
        /// start so the chain is continuous. Zero-length segments are then removed from the back,
        /// so removals do not shift indices still to be visited. When nothing remains, the polyline
        /// is removed from its area or layer and false is returned.
        /// </summary>
        public static bool ValidatePolyLine(IPolyLine pl)
        {
            if (pl == null)
                return false;
            for (int x = 1; x < pl.Segments.Count; x++)
            {
                var prev = pl.Segments[x - 1];
                var cur = pl.Segments[x];
                if (prev.GeoLine.To != cur.GeoLine.From)
                    prev.GeoLine.To = cur.GeoLine.From;
            }
            for (int x = pl.Segments.Count - 1; x >= 0; x--)
            {
                if (GeoMath.AreGeoEqual(pl.Segments[x].GeoLine.Length, 0))
                    pl.Segments.RemoveAt(x);
            }
            if (pl.Segments.Count == 0)
            {
                var area = pl.Parent as IAnnotationArea;
                if (area != null)
                {
                    area.PolyLines.Remove(pl);
                    return false;
                }
                else
                {
                    var layer = pl.Parent as ILayer;
                    if (layer != null)
                    {
                        layer.PolyLines.Remove(pl as ITopPolyLine);
                        return false;
                    }
                }
                return false;
            }
            return true;
        }
        #endregion
        #region Track

        /// <summary>
        /// Id of the nearest ITrackableShape, the shape itself included; null when none is found.
        /// </summary>
        public static string GetTrackableId(IShape shape)
        {
            var trackable = GetParentShape<ITrackableShape>(shape);
            return trackable == null ? null : trackable.ShapeId;
        }

        #endregion

        #region Xml Unzip
        [ThreadStatic]
        static UnzipPathResolver _xmlUnzipImageResolver;
        public static UnzipPathResolver XmlUnzipImageResolver { get { return _xmlUnzipImageResolver; } set { _xmlUnzipImageResolver = value; } }
        #endregion
    }
}
