/*
 * Gathers small model types for the plan and estimating side of the program. FepWindow implements
 * the window interface with fixed answers: one repetition, no assignments, no product, and XML
 * handling left to its base. TileSymRotationInd pairs a tile with a symmetry-rotation index that
 * its constructor forces into the tile's valid range, and its equality compares tiles by
 * reference. PlanAreaDelayUpdater either rebuilds a plan area's regions at once or queues itself
 * on the area's model. The event-argument classes carry estimating progress and changed results,
 * and LogFepModel sends each log call to one lazily created logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Log;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepWallLayerSplitLine", IsUnique = false, OnlyRefByOwner = true)]
    class FepWallLayerSplitLine : WallLayerSplitLine
    {
        public FepWallLayerSplitLine() : base() { }
        public FepWallLayerSplitLine(Point2d from, Point2d to) : base(from, to) { }
        public FepWallLayerSplitLine(Point2d from, Vector2d vt) : base(from, vt) { }
        public FepWallLayerSplitLine(Line2dAbs rhs) : base(rhs) { }
    }

    [Xmlable("FepWallSection", IsUnique = true)]
    class FepWallSection : WallSection
    {
        protected FepWallSection() { }

        public FepWallSection(IFloorLine floorLine)
            : base(floorLine) { }

    }

    [Xmlable("FepWindow", IsUnique = true)]
    class FepWindow : WindowM, IFepWindow
    {
        public FepWindow()
            : base()
        {
        }

        #region IWallUnit Override
        /// <summary>
        /// Creates a fresh FepWindow and fills it with CopyFrom, so the clone has this derived type
        /// and not the base window type.
        /// </summary>
        public override IWallUnit Clone()
        {
            var pt = new FepWindow();
            pt.CopyFrom(this);
            return pt;
        }

        /// <summary>
        /// Always reports one repetition; the setter discards the value, so assigning to it has no
        /// effect.
        /// </summary>
        public int Repetition
        {
            get
            {
                return 1;
            }
            set { }
        }

        /// <summary>
        /// The iterator ends at once, so enumerating never yields an assignment.
        /// </summary>
        public IEnumerable<IAssignment> Assignments
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// Returns null for every assign type, in line with the empty Assignments sequence.
        /// </summary>
        public IAssignment GetAssignment(AssignType at)
        {
            return null;
        }
        #endregion
        /// <summary>
        /// No count position and no product are ever reported for this window.
        /// </summary>
        public Point2d? CountAssignmentPos
        {
            get
            {
                return null;
            }
        }

        public bool HasProduct
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Only writes a warning to the model log; the window itself is left unchanged.
        /// </summary>
        public void OnAssignmentChanged(IAssignment ag, IProduct oldFirst, bool surface)
        {
            LogFepModel.LogWarn("FepWindow.OnAssignmentChanged should not be fired.");
        }


        /// <summary>
        /// Both XML overrides only delegate to the base, so the window reads and writes exactly
        /// what the base window does.
        /// </summary>
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
        }
        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
        }
    }

    /// <summary>
    /// Value type pairing a tile product with the index of one of its symmetry rotations; the
    /// default value has a null tile and index 0, which IsEmpty reports as empty.
    /// </summary>
    public struct TileSymRotationInd : IEquatable<TileSymRotationInd>
    {
        private readonly ITileProduct _tile;
        private readonly int _symRotationInd;

        public TileSymRotationInd(ITileProduct tile, int symRotationInd)
        {
            _tile = tile;
            _symRotationInd = symRotationInd;
            // Normalizes the index: a null tile forces 0, a negative index is raised to 0, and an
            // index not below the tile's SymRotationCount falls back to 0. For a tile with 4
            // rotations, -2 gives 0, 3 stays 3 and 5 gives 0; with a count of 0 every index
            // becomes 0.
            if (_tile == null)
                _symRotationInd = 0;
            else
            {
                _symRotationInd = Math.Max(0, _symRotationInd);
                if (!(_symRotationInd < tile.SymRotationCount))
                    _symRotationInd = 0;
            }
        }

        public ITileProduct Tile
        {
            get
            {
                return _tile;
            }
        }
        public int SymRotationInd
        {
            get
            {
                return _symRotationInd;
            }
        }
        /// <summary>
        /// Without a tile the angle is Angle.Right; otherwise the tile maps the stored index to its
        /// angle.
        /// </summary>
        public Angle SymRotationAngle
        {
            get
            {
                if (_tile == null)
                    return Angle.Right;
                return _tile.GetSymRotationAngle(_symRotationInd);
            }
        }

        /// <summary>
        /// Looser than Equals: two distinct tile objects count as the same when both are non-null
        /// and share a FepID, and two nulls match through the reference check.
        /// </summary>
        public bool IsSameTile(ITileProduct rhs)
        {
            if (object.ReferenceEquals(_tile, rhs))
                return true;

            if (_tile != null && rhs != null && _tile.FepID == rhs.FepID)
                return true;

            return false;
        }

        /// <summary>
        /// Matches only when this value holds rotation index 0 and the tile also passes IsSameTile.
        /// </summary>
        public bool IsSameTileNoRotation(ITileProduct rhs)
        {
            if (_symRotationInd != 0)
                return false;
            return IsSameTile(rhs);
        }

        public bool IsEmpty
        {
            get
            {
                return _tile == null;
            }
        }
        /// <summary>
        /// Combines the tile's hash and the index with a 17/31 scheme; for a null tile and index 2
        /// the result is 17 * 31 + 2 = 529.
        /// </summary>
        public override int GetHashCode()
        {
            int code = 17;
            if (_tile != null)
                code = code * 31 + _tile.GetHashCode();
            code = code * 31 + _symRotationInd;
            return code;
        }

        public override bool Equals(object other)
        {
            if (other is TileSymRotationInd)
                return Equals((TileSymRotationInd)other);

            return false;
        }

        /// <summary>
        /// Compares tiles by reference only, unlike IsSameTile, so two tile objects with the same
        /// FepID but different identity are unequal here; the == and != operators both go through
        /// this method.
        /// </summary>
        public bool Equals(TileSymRotationInd other)
        {
            return object.ReferenceEquals(_tile, other._tile) && _symRotationInd == other._symRotationInd;
        }

        public static bool operator ==(TileSymRotationInd tsr1, TileSymRotationInd tsr2)
        {
            return tsr1.Equals(tsr2);
        }
        public static bool operator !=(TileSymRotationInd tsr1, TileSymRotationInd tsr2)
        {
            return !(tsr1 == tsr2);
        }
    }

    /// <summary>
    /// Wraps a plan area so that its region rebuild can be queued on the area's model instead of
    /// run on the spot.
    /// </summary>
    public class PlanAreaDelayUpdater : DelayUpdateWrapper
    {
        IPlanArea _pa;
        /// <summary>
        /// A null area is ignored; an area without a model is rebuilt immediately because there is
        /// nothing to queue on; otherwise a new updater is created and asked to queue itself.
        /// </summary>
        public static void DelayUpdate(IPlanArea pa)
        {
            if (pa == null)
                return;
            if (pa.Model == null)
                pa.UpdatePlanRegions();
            else
            {
                var du = new PlanAreaDelayUpdater(pa);
                du.Update(true);
            }
        }
        PlanAreaDelayUpdater(IPlanArea area) : base(area) { _pa = area; }

        /// <summary>
        /// With delay requested and a model present, the updater adds itself to the model's delayed
        /// updates; with delay requested but no model, it falls through to the immediate path.
        /// </summary>
        public override void Update(bool delay)
        {
            if (delay && _pa.Model != null)
                _pa.Model.AddDelayedUpdate(this);
            else
            {
                // Delayed is cleared before the early return as well, so the flag drops even when
                // no rebuild happens; the rebuild runs only when Shape.IsEverInModel reports false
                // for the area.
                Delayed = false;
                if (Gartatec.Fep.Model.Shape.IsEverInModel(_pa))
                    return;
                _pa.UpdatePlanRegions();
            }
        }
    }

    /// <summary>
    /// 计价事件参数, 用来显示当前正在计价的产品，方便查错。
    /// </summary>
    public class EstimatingEventArgs : EventArgs
    {
        private string _productInfo;
        public EstimatingEventArgs() { }
        /// <summary>
        /// Joins area name, product caption and product type name with spaces; Trim drops a space
        /// left at either end by an empty first or last part, and tile products get their
        /// CalcMethod appended after the trim.
        /// </summary>
        public EstimatingEventArgs(IEstimateResult er)
        {
            _productInfo = er.EstimateArea.AreaName + " " + er.Product.Caption + " " + er.Product.ProdTypeExt.TypeName;
            _productInfo = _productInfo.Trim();
            var et = er.Product as ITileProduct;
            if (et != null)
                _productInfo += " " + et.CalcMethod.ToString();
            // Description starts equal to the product text but can be set afterwards, while
            // ProductInfo stays fixed; the parameterless constructor leaves both null.
            Description = _productInfo;
        }
        public string ProductInfo
        {
            get
            {
                return _productInfo;
            }
        }
        public string Description { get; set; }
        /// <summary>
        /// Progress counters and a cancel flag that any holder of these arguments can set; this
        /// class never reads them itself.
        /// </summary>
        public int CurrentStep { get; set; }
        public int TotalStep { get; set; }

        public bool IsCanceled { get; set; }
    }

    public class EstimateResultChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the given result as is, null included; the public setter lets a holder replace it
        /// later.
        /// </summary>
        public EstimateResultChangedEventArgs(IEstimateResult er)
        {
            EstimateResult = er;
        }

        public IEstimateResult EstimateResult { get; set; }
    }

    /// <summary>
    /// Has only a protected parameterless constructor, so outside code cannot create it with new.
    /// </summary>
    [Xmlable("AreaAddOnResult", IsUnique = false, OnlyRefByOwner = true)]
    class AreaAddOnEstimateResult : AreaEstimateResult
    {
        protected AreaAddOnEstimateResult() { }
    }

    /// <summary>
    /// Static front for the model's logger: each public method picks a level and forwards through
    /// one of four private Log overloads (message, format with arguments, exception, message with
    /// exception) to Instance.
    /// </summary>
    static class LogFepModel
    {
        private static ILog _log;
        public static ILog Instance
        {
            get
            {
                // The logger is created on first access and cached; InitAssembly receives the
                // assembly of whichever method first read Instance.
                if (_log != null)
                    return _log;
                _log = LogMgr.Instance.GetLogger("FepModel", true);
                _log.InitAssembly(System.Reflection.Assembly.GetCallingAssembly());
                return _log;
            }
        }

        private static bool IsLevelEnabled(Level level)
        {
            return LogFepModel.Instance.IsLevelEnabled(level);
        }

        /// <summary>
        /// Each of these level queries is asked of the logger at the moment of the call; nothing is
        /// cached here.
        /// </summary>
        public static bool IsErrorEnabled
        {
            get
            {
                return LogFepModel.Instance.IsLevelEnabled(Level.Error);
            }

        }
        public static bool IsWarnEnabled
        {
            get
            {
                return LogFepModel.Instance.IsLevelEnabled(Level.Warn);
            }
        }
        public static bool IsInfoEnabled
        {
            get
            {
                return LogFepModel.Instance.IsLevelEnabled(Level.Info);
            }
        }
        public static bool IsDebugEnabled
        {
            get
            {
                return LogFepModel.Instance.IsLevelEnabled(Level.Debug);
            }
        }
        private static void Log(Level level, string message)
        {
            LogFepModel.Instance.Log(level, message);
        }
        public static void LogFatal(string message)
        {
            Log(Level.Fatal, message);
        }
        public static void LogError(string message)
        {
            Log(Level.Error, message);
        }
        public static void LogWarn(string message)
        {
            Log(Level.Warn, message);
        }
        public static void LogInfo(string message)
        {
            Log(Level.Info, message);
        }
        public static void LogDebug(string message)
        {
            Log(Level.Debug, message);
        }
        private static void Log(Level level, string format, params object[] args)
        {
            LogFepModel.Instance.Log(level, format, args);
        }
        public static void LogFatal(string format, params object[] args)
        {
            Log(Level.Fatal, format, args);
        }
        public static void LogError(string format, params object[] args)
        {
            Log(Level.Error, format, args);
        }
        public static void LogWarn(string format, params object[] args)
        {
            Log(Level.Warn, format, args);
        }
        public static void LogInfo(string format, params object[] args)
        {
            Log(Level.Info, format, args);
        }
        public static void LogDebug(string format, params object[] args)
        {
            Log(Level.Debug, format, args);
        }
        private static void Log(Level level, Exception ex)
        {
            LogFepModel.Instance.Log(level, ex);
        }
        public static void LogFatal(Exception ex)
        {
            Log(Level.Fatal, ex);
        }
        public static void LogError(Exception ex)
        {
            Log(Level.Error, ex);
        }
        public static void LogWarn(Exception ex)
        {
            Log(Level.Warn, ex);
        }
        public static void LogInfo(Exception ex)
        {
            Log(Level.Info, ex);
        }
        public static void LogDebug(Exception ex)
        {
            Log(Level.Debug, ex);
        }
        private static void Log(Level level, string message, Exception ex)
        {
            LogFepModel.Instance.Log(level, message, ex);
        }
        public static void LogFatal(string message, Exception ex)
        {
            Log(Level.Fatal, message, ex);
        }
        public static void LogError(string message, Exception ex)
        {
            Log(Level.Error, message, ex);
        }
        public static void LogWarn(string message, Exception ex)
        {
            Log(Level.Warn, message, ex);
        }
        public static void LogInfo(string message, Exception ex)
        {
            Log(Level.Info, message, ex);
        }
        public static void LogDebug(string message, Exception ex)
        {
            Log(Level.Debug, message, ex);
        }
    }

}
