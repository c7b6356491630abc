/*
 * Abstract base for a wall shape. It keeps a height, a 2D region that the wall itself exposes as
 * its polygon, and a tree of wall layers that is flattened into a list of layer lines and a list
 * of layers. Subclasses supply the wall region, the source region for layers and an OnUpdated
 * hook. Update hands UpdateInner to Shape.UpdateDelayShape, and UpdateInner passes the subclass
 * region to UpdateRegion. When the geometry changed or NeedUpdateHole is set, UpdateRegion calls
 * OnUpdated and then rebuilds the layer tree and both lists. The height, region and layer-root
 * setters all go through ShapeValueSt, each with an immediate and a lazy variant.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class WallAbs : Region2dObjWrapper, IAreaShape, IFoldable, IDelayUpdate
    {
        protected WallAbs()
        {
            // Both child lists are created with this wall as owner before the region is set, and a
            // region owned by this shape is installed straight away, so WrappedRgn has a value
            // from construction on.
            _layerLines = new ShapeChildrenList<IWallLayerLine>(this);
            _layers = new ShapeChildrenList<IWallLayer>(this);

            ShapeRegion2d region = new ShapeRegion2d((IShape)this);
            this.SetRegion(region);
        }

        /// <summary>
        /// Changed only through the EverInModel setter in this class.
        /// </summary>
        private bool _everInModel = false;

        public string ShapeId
        {
            get;
            set;
        }

        #region 实现Region2dObjWrapper

        public override Gartatec.GeometryLib.Region2dObj WrappedRgn
        {
            // Reads the current region, so every later SetRegion changes the polygon this wrapper
            // exposes.
            get { return _region.Value; }
        }

        #endregion

        #region 实现IFoldable接口

        public virtual IFoldBase FoldBase
        {
            // Null whenever the parent is missing or is not an IFoldBase.
            get { return this.Parent as IFoldBase; }
        }

        public virtual Rect2d FoldableRect
        {
            get { return this.GeoRegion.BoundingRect; }
        }

        #endregion

        /// <summary>
        /// 计算基线。该方法只应由子类在BaseLine属性中调用，其他情况下请使用BaseLine获取基线
        /// offsetX，offsetY：输出用来构造基线的Line2dObj时所需要用到的坐标偏移，注意不是移动
        /// 后的位置
        /// </summary>
        public abstract Line2dObj GetExpandBaseLine(ref double offsetX, ref double offsetY);

        #region IPropertyChanged接口

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // FromXml raises this with a null name, which by the PropertyChangedEventArgs
            // convention means all properties changed.
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

        #region IShape属性专用

        public abstract ShapeType ShapeType
        {
            get;
        }

        public GeoType GeoType
        {
            get { return GeoType.Area; }
        }

        /// <summary>
        /// 遍历该形状对象及其所有子对象
        /// </summary>
        /// <param name="se"></param>
        /// <returns>在遍历过程中调用se.EnumrateShape对应返回Ture,则此方法返回Ture</returns>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            // Visit order is this wall, then the layers, then the layer lines, and the walk stops
            // at the first true. A skipped wall returns false and none of its children are
            // visited.
            if (se.Skip(this))
                return false;
            else if (se.EnumrateShape(this))
                return true;
            else if (Shape.TraverseShapes(_layers, se))
                return true;
            else if (Shape.TraverseShapes(_layerLines, se))
                return true;
            return false;
        }

        IShape _parent;
        public IShape Parent
        {
            get { return Shape.GetParent(ref _parent); }
            set { Shape.SetParent(this, ref _parent, value); }
        }

        public IModel Model
        {
            get { return Shape.GetModel(this); }
        }

        /// <summary>
        /// 该形状对象是否曾经被添加到某个模型中（曾经非空）
        /// </summary>
        public bool EverInModel
        {
            get { return _everInModel; }
            set { _everInModel = value; }
        }

        #endregion

        #region IXmlable

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Height is clamped to zero or more, and the current height is passed as the fallback.
            // The region, layer root and both lists are read directly and UpdateRegion is not
            // called, so layers come from the XML rather than being recomputed.
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            SetHeight(Math.Max(0, XmlToolkit.GetDoubleAttribute(xmlEle, "height", _height.Value)));
            SetRegion(XmlToolkit.FromChildElement(xmlEle, cnt, "geoRegion") as ShapeRegion2d);
            SetLayerRoot(XmlToolkit.FromChildElement(xmlEle, cnt, "layerRoot") as IWallLayerTreeNode);
            XmlToolkit.FromChildElement(xmlEle, cnt, "layerLines", _layerLines);
            XmlToolkit.FromChildElement(xmlEle, cnt, "layers", _layers);

            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Writes the same names that FromXml reads, so a wall round-trips through one element.
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "height", _height.Value);
            XmlToolkit.ToChildElement(xmlEle, cnt, "geoRegion", _region.Value);
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "layerRoot", _layerRoot.Value);
            XmlToolkit.ToChildElement(xmlEle, cnt, "layerLines", _layerLines);
            XmlToolkit.ToChildElement(xmlEle, cnt, "layers", _layers);
        }

        #endregion

        #region WallAbs属性

        /// <summary>
        /// 墙的高度舍入值，取值范围从0到max(0, realHeigh)(最小0)
        /// </summary>
        public virtual double Height
        {
            get { return _height.Value; }
            set
            {
                // Negative input is stored as 0, so -5 becomes 0. If the value equals the current
                // height under Shape.AreEqual, nothing is stored and no event is raised.
                value = Math.Max(0, value);
                if (Shape.AreEqual(_height.Value, value))
                    return;
                SetHeight(value);
                OnPropertyChanged("Height");
            }
        }

        public IWallLayerTreeNode LayerTreeRoot
        {
            get { return _layerRoot.Value; }
            set { SetLayerRoot(value); }
        }

        public IEnumerable<IWallLayerLine> LayerLines
        {
            get { return _layerLines; }
        }

        public IEnumerable<IWallLayer> WallLayers
        {
            get { return _layers; }
        }

        /// <summary>
        /// 墙基层。若未找到则返回null
        /// </summary>
        public IWallLayer WallBaseLayer
        {
            get
            {
                // Linear scan in list order, so the first layer flagged as base layer wins.
                for (int i = 0; i < _layers.Count; i++)
                {
                    IWallLayer layer = _layers[i];
                    if (layer.IsWallbaseLayer)
                        return layer;
                }
                return null;
            }
        }

        /// <summary>
        /// 设置墙基层的高度。返回Ture：设置成功，否则（高度超出范围）设置失败
        /// </summary>
        public bool SetWallBaseLayerHeight(double height)
        {
            // SplitRect checks the height against the wall's bounding rect and the minimum layer
            // size. If it fails, the method returns false and leaves the tree unchanged.
            Rect2d rect = GeoRegion.BoundingRect;

            Rect2d rect1, rect2;
            if (!WallLayerTree.SplitRect(rect, height, true, out rect1, out rect2, Shape.Settings.MinWallLayerSize))
                return false;

            // If the root is already the base line, only its position moves. Otherwise a new base
            // line takes the old root as its right child and becomes the root. Both paths rebuild
            // the layers afterwards.
            IWallLayerLine wlLine = _layerRoot.Value as IWallLayerLine;
            if (wlLine != null && wlLine.IsWallbaseLine)
            {
                wlLine.Position = height;
                UpdateWallLayers();
            }
            else
            {
                IWallLayerLine line = Shape.Factory.CreateWallLayerLine(height, true, true);
                line.RightChild = this._layerRoot.Value;
                SetLayerRoot(line);
                UpdateWallLayers();
            }

            return true;
        }

        /// <summary>
        /// 更新墙基层的深度
        /// </summary>
        /// <returns></returns>
        public bool UpdateWallBaseLayerHeight()
        {
            // Needs the root to be a base line whose left child is a layer. Otherwise it returns
            // false and changes nothing.
            IWallLayerLine line = _layerRoot.Value as IWallLayerLine;
            if (line == null || !line.IsWallbaseLine)
                return false;
            IWallLayer layer = line.LeftChild as IWallLayer;
            if (layer == null)
                return false;

            // The position becomes the largest of the minimum layer size and every top border
            // width. For example, a minimum of 10 with borders 15 and 8 gives 15. Only Position is
            // set, and the layers are not rebuilt here.
            double height = Shape.Settings.MinWallLayerSize;
            foreach (IWallLayerBorder border in layer.TopBorderLines)
            {
                height = Math.Max(height, border.BorderWidth);
            }
            line.Position = height;
            return true;
        }

        /// <summary>
        /// 此方法为了当添加了墙层次树结构，但没有显示创建对应的WallLayer对象结构时，
        /// 用此方法创建并更新。
        /// </summary>
        public void UpdateWallLayerByLayerTreeRoot()
        {
            List<IWallLayerLine> lines = new List<IWallLayerLine>();
            List<IWallLayer> layers = new List<IWallLayer>();

            // Walks the tree from the root into two fresh lists, which then replace the contents
            // of the child lists.
            WallLayerTree.GetLayersLines(_layerRoot.Value, lines, layers);

            _layerLines.Update(lines);
            _layers.Update(layers);
        }

        #endregion

        #region IAreaShape接口

        /// <summary>
        /// 所在区域坐标系中的多边形，坐标单位表示墙坐标系的点。单位表示现实坐标
        /// </summary>
        public Polygon2dObj GeoRegion
        {
            // The wall is its own polygon through Region2dObjWrapper.
            get { return this; }
        }

        #endregion

        #region 构造一个墙必须的成员

        #region 状态

        /// <summary>
        /// UpdateRegion reads and clears this flag.
        /// </summary>
        protected bool _needUpdateHole = false;

        /// <summary>
        /// 如果为Ture，则调用UpdateRegion时，不会判断新旧矩形是否相等，而一定会执行更新操作。
        /// 用于更新洞、门窗等。若不需要更新操作，则更新完使用完了后请设置成False。
        /// </summary>
        public bool NeedUpdateHole
        {
            get { return _needUpdateHole; }
            set { _needUpdateHole = value; }
        }

        #endregion

        /// <summary>
        /// Each value is written only through the Set/SetLazy helpers below, never assigned
        /// directly.
        /// </summary>
        protected ShapeValueSt<double> _height = new ShapeValueSt<double>();
        protected ShapeValueSt<ShapeRegion2d> _region = new ShapeValueSt<ShapeRegion2d>();

        protected ShapeValueSt<IWallLayerTreeNode> _layerRoot = new ShapeValueSt<IWallLayerTreeNode>();
        protected ShapeChildrenList<IWallLayerLine> _layerLines;   //层线列表
        protected ShapeChildrenList<IWallLayer> _layers;   //墙层列表

        #endregion

        #region IDelayUpdate    延迟刷新接口

        public bool Delayed
        {
            get;
            set;
        }

        public void Update(bool delay = false)
        {
            // The wall passes UpdateInner as the callback, and the delay flag decides how
            // Shape.UpdateDelayShape runs it.
            Shape.UpdateDelayShape(this, delay, UpdateInner);
        }

        protected virtual void UpdateInner(bool delayedUpdate)
        {
            // Subclasses override GetWallRegion to produce the geometry, and this method turns it
            // into a region update.
            UpdateRegion(GetWallRegion(), delayedUpdate);
        }

        #endregion

        /// <summary>
        /// 获取墙的区域
        /// </summary>
        public abstract Region2dObj GetWallRegion();

        #region 对读者开放的属性和方法

        protected abstract void OnUpdated(bool delayedUpdate);

        /// <summary>
        /// 获取用于构造墙层次树的源区域（左上角顶点为原点的区域）。此方法提供给子类使用者使用
        /// </summary>
        /// <param name="cutEles">是否切割墙中的洞。洞必须调用此方法</param>
        public abstract Poly2dInfo GetWallLayerSrcRegion(bool cutEles = true);

        protected virtual bool UpdateRegion(Region2dObj rgn, bool delayedUpdate = false)
        {
            bool changed = false;
            // Geometry is compared, not references. On a change the model, if any, is told before
            // and after the region swap. OnUpdated runs before the layers are rebuilt, so subclass
            // work happens before the layer source region is read.
            if (!Polygon2dObj.AreGeometoryEqual(rgn, _region.Value))
            {
                IModel model = this.Model;
                if (model != null)
                    model.OnShapeChanging(this);

                SetRegion(ShapeRegion2d.FromRegion(this, rgn));

                if (model != null)
                    model.OnShapeChanged(this);

                OnUpdated(delayedUpdate);
                UpdateWallLayers();
                changed = true;
            }
            else if (NeedUpdateHole)
            {
                OnUpdated(delayedUpdate);
                UpdateWallLayers();
                changed = true;
            }

            if (Model != null)
                //有Model的LayerTree会回调自动更新LayerLine的开关，直接设为falser会导致LayeLine的开关状态丢失
                _needUpdateHole = false;
            // True when either the geometry changed or a forced update ran.
            return changed;
        }

        protected virtual void UpdateWallLayers()
        {
            // The layer source is taken with holes cut, and the tree is recomputed from the
            // current root if that root is a layer line.
            Poly2dInfo info = GetWallLayerSrcRegion(true);
            var layerPolys = info.SourcePolygon2dObjs;
            Rect2d rect = info.BoundingRect;
            IWallLayerTreeNode layerRoot = WallLayerTree.Update(layerPolys, rect, _layerRoot.Value as IWallLayerLine, false);
            IWallLayer baseLayer = layerRoot as IWallLayer;
            // When the result is a single base layer, it is rebuilt from its region polygons while
            // keeping its earlier LayerRect.
            if (baseLayer != null && baseLayer.IsWallbaseLayer)
            {
                List<Polygon2dObj> rgns = new List<Polygon2dObj>();
                foreach (IWallLayerRegion layerRgn in baseLayer.Regions)
                    rgns.Add(layerRgn.GeoRegion);
                layerRoot = Shape.Factory.CreateWallLayer(rgns, baseLayer.LayerRect, false);   //带上baseLayer之前的LayerRect
            }
            // When both the new and the current roots are plain layers, the current layer is
            // updated in place with the source polygons and the new node is not stored. Otherwise
            // the new node becomes the root.
            if (layerRoot is IWallLayer && this._layerRoot.Value is IWallLayer)
            {
                IWallLayer wl = this._layerRoot.Value as IWallLayer;
                wl.UpdateLayer(layerPolys, rect);
            }
            else
            {
                SetLayerRoot(layerRoot);
            }

            // Runs last so the two child lists match whichever root is now in place.
            UpdateWallLayerByLayerTreeRoot();
        }

        #endregion

        #region 以下是SetXxxLazy 接口提供给复合属性的类使用

        #region Height属性

        protected void SetHeight(double value)
        {
            // The single-argument overloads pass true for logOwnerWarning.
            SetHeight(value, true);
        }
        protected void SetHeight(double value, bool logOwnerWarning)
        {
            // The immediate form uses SetValue and the lazy form uses SetLazyValue. Both pass the
            // private ValueInner callback, which is the one place the stored value changes.
            _height.SetValue(this, SetHeight_ValueInner, value, logOwnerWarning);
        }
        protected void SetHeightLazy(double value, bool logOwnerWarning)
        {
            _height.SetLazyValue(this, SetHeight_ValueInner, value, logOwnerWarning);
        }
        private void SetHeight_ValueInner(double value)
        {
            _height.SetValueInner(value);
        }

        #endregion

        #region Region属性

        protected void SetRegion(ShapeRegion2d value)
        {
            // Used by the constructor, FromXml and UpdateRegion to replace the whole region
            // object.
            SetRegion(value, true);
        }
        protected void SetRegion(ShapeRegion2d value, bool logOwnerWarning)
        {
            _region.SetValue(this, SetRegion_ValueInner, value, logOwnerWarning);
        }
        protected void SetRegionLazy(ShapeRegion2d value, bool logOwnerWarning)
        {
            _region.SetLazyValue(this, SetRegion_ValueInner, value, logOwnerWarning);
        }
        private void SetRegion_ValueInner(ShapeRegion2d value)
        {
            _region.SetValueInner(value);
        }

        #endregion

        #region LayerRoot属性

        protected void SetLayerRoot(IWallLayerTreeNode value)
        {
            // Used by FromXml, SetWallBaseLayerHeight, the LayerTreeRoot setter and
            // UpdateWallLayers to replace the root node.
            SetLayerRoot(value, true);
        }
        protected void SetLayerRoot(IWallLayerTreeNode value, bool logOwnerWarning)
        {
            _layerRoot.SetValue(this, SetLayerRoot_ValueInner, value, logOwnerWarning);
        }
        protected void SetLayerRootLazy(IWallLayerTreeNode value, bool logOwnerWarning)
        {
            _layerRoot.SetLazyValue(this, SetLayerRoot_ValueInner, value, logOwnerWarning);
        }
        private void SetLayerRoot_ValueInner(IWallLayerTreeNode value)
        {
            _layerRoot.SetValueInner(value);
        }

        #endregion

        #endregion
    }
}
