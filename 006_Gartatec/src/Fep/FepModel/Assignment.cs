/*
 * Keeps the products assigned to one plan shape, plus cached per-product usage, tile areas, addon
 * usages, tile cut data, tile piece info and per-position tile replacements inside a tile pattern.
 * Assign, RemoveProduct, ClearProducts and CopyProductsFrom edit the product list, and each
 * invalidates cached usage through NotifyUsageDirty. When the model has a modify command,
 * NotifyUsageDirty registers the same invalidation as both change actions and also runs it at
 * once. The first product drives tile behavior: replacements are checked against it when it is a
 * tile pattern, and dropped when a new first pattern does not match the old one. FromXml and ToXml
 * persist all of this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
  /// <summary> IAssignment的实现，规定封装构造实现 </summary>
  [Xmlable("Assignment", IsUnique = false, OnlyRefByOwner = true)]
  internal class Assignment : IAssignment, ITileContainer, IXmlable
  {
    /// <summary>
    /// Leaves every field at its default, so _readOnlyProducts stays null until the public
    /// constructor or FromXml sets it.
    /// </summary>
    protected Assignment() { }
    public Assignment(AssignType type, IPlanShape shape)
      : this()
    {
      // The shape is dereferenced without checks throughout the notify and tile code, so a null
      // shape is refused here instead.
      if (type == AssignType.Unknown || shape == null)
        throw new ArgumentException("Invalid arguments to create assignment.");
      _assignType = type;
      _assignShape = shape;
      // Starts in the no-products state, with the shared empty read-only list behind Products, so
      // callers never receive null.
      _products = null; //判断对象是否存在通过本对象的指针是否合法指示
      _readOnlyProducts = _emptyProducts;
    }

    /// <summary>
    /// Builds the shape-bound product list and a read-only wrapper over it, keeping _products and
    /// _readOnlyProducts in step. Without force an existing list is reused. With force any existing
    /// list is replaced by a fresh one, which FromXml relies on before filling it.
    /// </summary>
    void CreateProductList(bool force = false)
    {
      if (!force && _products != null)
        return;
      _products = new ShapeDataList<IProduct>(_assignShape);
      _readOnlyProducts = new ListConverter<IProduct, IProduct>(_products, true);
    }


    /// <summary>
    /// Returns to the null-list state when the list turned out empty. It assumes _products is
    /// non-null, as it is right after CreateProductList.
    /// </summary>
    void CleanUpProductList()
    {
      if (_products.Count > 0)
        return;

      _products = null; //判断对象是否存在通过本对象的指针是否合法指示
      _readOnlyProducts = _emptyProducts;
    }


    #region IAssignment 成员

    /// <summary> 分配类型 </summary>
    public AssignType AssignType { get { return _assignType; } }

    /// <summary> 被分配的图元 </summary>
    public IPlanShape AssignShape { get { return _assignShape; } }

    /// <summary> 被分配的图元的数量:
    ///  count : 1
    ///  length: centerline length
    ///  area: signed area
    ///  wall : width
    /// </summary>
    public double ShapeQuantity
    {
      get
      {
        // Count assignments give 1 whatever the shape kind. Otherwise the first matching shape
        // kind wins: line length, signed region area, wall width, then segment line length. Any
        // other shape kind throws NotSupportedException.
        if (_assignShape == null) return 0;
        if (AssignType == AssignType.Count) return 1;

        IPlanLine line = _assignShape as IPlanLine;
        if (line != null)
          return line.GeoLine.Length;

        IPlanRegion curRegion = _assignShape as IPlanRegion;
        if (curRegion != null)
          return curRegion.GeoRegion.SignedArea;

        IWallUnit wall = _assignShape as IWallUnit;
        if (wall != null)
          return wall.Width;

        ISegmentLine segLine = _assignShape as ISegmentLine;
        if (segLine != null)
          return segLine.GeoLine.Length;

        throw new NotSupportedException();
      }
    }

    /// <summary> 分配的产品，如果产品顺序重要，可以按顺序访问此属性 </summary>
    public IList<IProduct> Products { get { return _readOnlyProducts; } }

    /// <summary> 第一个分配的产品 </summary>
    public IProduct FirstProduct
    {
      get
      {
        // Reads the backing list directly, so it returns null both when the list was never created
        // and when it was emptied.
        return (_products != null && _products.Count > 0) ? _products[0] : null;
      }
    }

    /// <summary> 判断此产品是否可以被分配 </summary>
    /// <param name="prod">要判断的产品</param>
    public virtual bool CanAssign(IProduct prod)
    {
      return CanAssign(prod, false);
    }

    /// <summary> 判断此产品是否可以被分配 </summary>
    /// <param name="prod">要判断的产品</param>
    /// <param name="allowTile"> 允许被拼花占用 </param>
    protected bool CanAssign(IProduct prod, bool allowTile)
    {
      // A product must match this assignment's type. Tile products that are not plank products
      // pass only when allowTile is set, and template patterns never pass.
      if (prod == null || prod.AssignType != AssignType) 
        return false;

      if (!allowTile && prod is ITileProduct && !(prod is IPlankProduct))
        return false;

      ITilePattern pattern = prod as ITilePattern;
      if (pattern != null && pattern.IsTemplate)
        return false;

      return true;
    }

    /// <summary>
    /// A null product counts as underlay, because IsSurface returns false for null.
    /// </summary>
    bool IsUnderlay(IProduct prod)
    {
      return !IsSurface(prod);
    }

    bool IsSurface(IProduct prod)
    {
      return prod != null && prod.IsSurface;
    }

    /// <summary> 为本分区分配产品 </summary>
    /// <param name="prod">要分配的产品</param>
    /// <param name="appendUnderlay">当应用垫层时，是不是追加到现有产品之后</param>
    /// <returns> 如果正确分配返回true </returns>
    public bool Assign(IProduct prod, bool appendUnderlay)
    {
      // Eraser products also go through CanAssign, so an eraser of a different assign type is
      // rejected before it can clear anything.
      if (!CanAssign(prod)) //产品类型不匹配时返回
        return false;

      if (FepShape.IsEraserProduct(prod))
      {
        // Erasing an already empty assignment reports false, because nothing changed.
        if (IsEmpty)
          return false;

        // 清除当前拼花
        ClearProducts();
        return true;
      }

      CreateProductList(false);
      IProduct oldFirstProd = FirstProduct;
      bool rmv = false;
      // A product is treated as a surface or an underlay. The loop removes the other products in
      // the same layer as prod. Underlays are kept when appendUnderlay is true. For example, with
      // [S1, U1, U2], assigning U3 without append leaves [S1, U3], with append gives [S1, U1, U2,
      // U3], and assigning S2 gives [S2, U1, U2].
      bool isUnderlay = IsUnderlay(prod); 
      int i = 0;
      while (i < _products.Count)
      {
        IProduct p = _products[i];
        if (object.ReferenceEquals(prod, p))
        {
          i++;
          continue;
        }

        if (isUnderlay == IsUnderlay(p) && (!isUnderlay || !appendUnderlay))
        {
          rmv = true;
          _products.RemoveAt(i);
          NotifyUsageDirty(p, true);
          // Steps back after RemoveAt so that the i++ below lands on the element that moved into
          // slot i.
          i--;
        }
        i++;
      }

      // If prod was already assigned, the result is true only when some other product was removed
      // along the way.
      if (_products.Contains(prod))  //同样产品无须添加
        return rmv;

      // Surfaces go to index 0, so FirstProduct is the surface whenever one exists. Underlays are
      // appended, in assignment order.
      if (isUnderlay) _products.Add(prod);
      else _products.Insert(0, prod);

      //用量需要从来缓冲区内的产品中剔出
      NotifyUsageDirty(prod, true);

      // The first product may now be a different pattern. Replacements are kept and pruned of
      // invalid positions only when the new pattern is compatible, and are cleared otherwise.
      if (!ShouldKeepTileReplacement(oldFirstProd as ITilePattern, FirstProduct as ITilePattern))
        ClearTileReplacement();
      else
        ValidateTileReplacement();

      // The shape receives the previous first product, so it can compare it with the new one.
      _assignShape.OnAssignmentChanged(this, oldFirstProd, IsSurface(prod));
      return true;
    }

    /// <summary>
    /// Replacements survive only between two non-null patterns where the new one has no randomizer.
    /// The same instance always qualifies. Otherwise both must have the same unit count, each new
    /// unit tile must be a legal replacement at unit i of the old pattern, and the unit polygons
    /// must be congruent pair by pair. An old pattern with 2 units against a new one with 3 gives
    /// false.
    /// </summary>
    bool ShouldKeepTileReplacement(ITilePattern oldTp, ITilePattern newTp)
    {
      if (oldTp == null || newTp == null || newTp.HasRandomizer)
        return false;

      if (object.ReferenceEquals(oldTp, newTp))
        return true;

      if (oldTp.TileUnits.Count != newTp.TileUnits.Count)
        return false;

      for (int i = 0; i < oldTp.TileUnits.Count; i++)
      {
        ITileUnit unit = newTp.TileUnits[i];
        if (!FepShape.CanTileBeReplaced(oldTp, new TilePosition(0, 0, i), unit.Tile))
          return false;
      }

      for (int i = 0; i < oldTp.TileUnits.Count; i++)
      {
        ITileUnit oldTileUnit = oldTp.TileUnits[i];
        ITileUnit newTileUnit = newTp.TileUnits[i];
        if (!GeoApiPoly.AreCongruent(oldTileUnit.TileUnitPolygon, newTileUnit.TileUnitPolygon, true))
          return false;
      }

      return true;
    }

    /// <summary> 移除已分配的产品 </summary>
    public bool RemoveProduct(IProduct prod)
    {
      // Does nothing and returns false for null, for an assignment with no list, or for a product
      // that is not assigned.
      if (prod == null || _products == null || !_products.Contains(prod))
        return false;

      IProduct oldFirstProd = FirstProduct;
      _products.Remove(prod);

      //用量存在缓冲区内，需要清空
      NotifyUsageDirty(prod, true);

      if (!ShouldKeepTileReplacement(oldFirstProd as ITilePattern, FirstProduct as ITilePattern))
        ClearTileReplacement();
      else
        ValidateTileReplacement();

      _assignShape.OnAssignmentChanged(this, oldFirstProd, IsSurface(prod));
      return true;
    }

    /// <summary> 清除已分配的产品 </summary>
    public void ClearProducts()
    {
      if (_products == null || _products.Count == 0)
        return;

      // Kept before clearing, so the shape can be told what the first product was.
      IProduct oldFirst = FirstProduct;

      //用量存在缓冲区内，需要清空
      NotifyUsageDirty(true);

      _products.Clear();

      // The replacement map is cleared directly, without per-tile usage notifications, because all
      // usage was already invalidated above. The list itself stays allocated but empty.
      if (_tileReplacement != null)
        _tileReplacement.Clear();

      _assignShape.OnAssignmentChanged(this, oldFirst, IsSurface(oldFirst));
    }

    /// <summary> 拷贝分配的产品 </summary>
    public void CopyProductsFrom(IAssignment rhsI)
    {
      // Copies only from another Assignment instance; copying from itself is ignored.
      Assignment rhs = rhsI as Assignment;
      if (rhs == null || object.ReferenceEquals(rhs, this))
        return;

      if (AssignType != rhs.AssignType)
      {
        LogFepModel.LogWarn("Assignment.CopyProductsFrom assignType abnormal.");
        return;
      }

      // Replacements are dropped even when the product lists already match and the method returns
      // on the next line.
      ClearTileReplacement();

      if (_products != null && _products.IsSameWith(rhs.Products))
        return;

      CreateProductList(false);

      IProduct oldFirst = FirstProduct;

      // Iterates backwards so that RemoveAt does not shift unvisited items.
      for (int i = _products.Count - 1; i >= 0; i--)  //删除差集中产品
      {
        IProduct p = _products[i];
        if (!rhs.Products.Contains(p))
        {
          _products.RemoveAt(i);
          NotifyUsageDirty(p, true);
        }
      }

      // Products missing here are appended in rhs order, except a surface, which goes to index 0.
      // Those already present keep their place, so the final order can differ from rhs.
      for (int i = 0; i < rhs.Products.Count; i++)  //添加新产品
      {
        IProduct p = rhs.Products[i];
        if (_products.IndexOf(p) == -1)
        {
          if (IsSurface(p)) _products.Insert(0, p);
          else _products.Add(p);
          NotifyUsageDirty(p, true);
        }
      }

      // The surface flag is true only when the first product actually changed and either the old
      // or the new first product is a surface.
      bool oldOrNewIsSurface = (!object.ReferenceEquals(oldFirst, FirstProduct)
        && (IsSurface(oldFirst) || IsSurface(FirstProduct)));
      _assignShape.OnAssignmentChanged(this, oldFirst, oldOrNewIsSurface);
    }

    /// <summary> 判断产品   </summary>
    public bool Contains(IProduct prod)
    {
      // Matches the product itself, any addon of it, or any child of a product combo, searched
      // recursively through both the assigned products and the tile replacers.
      if (prod == null)
        return false;

      for (int i = 0; i < Products.Count; i++)
      {
        if (IsProductContains(Products[i], prod))
          return true;
      }

      IList<ITileProduct> repllacers = TileReplacers;
      for (int i = 0; i < repllacers.Count; i++)
      {
        if (IsProductContains(repllacers[i], prod))
          return true;
      }

      return false;
    }

    /// <summary> 判断产品   </summary>
    public bool ContainsDirectly(IProduct prod)
    {
      // Unlike Contains, this matches only by reference against the top-level products and
      // replacers, ignoring addons and combo children.
      if (prod == null)
        return false;

      for (int i = 0; i < Products.Count; i++)
      {
        if (Products[i] == prod)
          return true;
      }

      IList<ITileProduct> replacers = TileReplacers;
      for (int i = 0; i < replacers.Count; i++)
      {
        if (replacers[i] == prod)
          return true;
      }

      return false;
    }



    /// <summary>
    /// Recurses into combo children, so a product nested at any depth inside a combo is found.
    /// </summary>
    bool IsProductContains(IProduct product, IProduct prod)
    {
      if (product == null || prod == null)
        return false;

      if (product == prod)
        return true;

      if (product.HasAddon(prod))
        return true;

      IProductCombo combo = product as IProductCombo;
      if (combo != null)
      {
        foreach (IProduct p in combo.ChildProducts)
        {
          if (IsProductContains(p, prod))
            return true;
        }
      }

      return false;
    }


    /// <summary> 分区是不是空的 </summary>
    public bool IsEmpty
    {
      get
      {
        return Products.Count == 0;  //也就未被分配过。
      }
    }

    /// <summary> 设置一个产品的用量 </summary>
    /// <param name="prod">要设置用量的产品</param>
    /// <param name="usage">用量,一般为0至1.0之间的数字</param>
    public void SetUsage(IProduct prod, double usage)
    {
      // Usage can be stored only for products that Contains accepts, which includes addons and
      // nested combo children. The dictionary is created on first use.
      if (prod == null)
        return;

      if (!Contains(prod))  // 只有被分配的产品才可以设置用量
        return;

      if (_usages == null)
        _usages = new Dictionary<IProduct, double>();
      _usages[prod] = usage;
    }

    /// <summary> 设置一个拼花产品的面积 </summary>
    /// <param name="tile">要设置用量的产品</param>
    /// <param name="area">面积</param>
    public void SetTileArea(ITileProduct tile, double area)
    {
      // Unlike SetUsage, tile areas are stored without checking that the tile is assigned.
      if (tile == null)
        return;

      if (_tileAreas == null)
        _tileAreas = new Dictionary<IProduct, double>();
      _tileAreas[(IProduct)tile] = area;
    }

    /// <summary> 获取一个产品的用量 </summary>
    /// <param name="prod">要获取用量的产品</param>
    public double? GetUsage(IProduct prod)
    {
      if (_usages == null || prod == null)
        return null;

      // Stale entries for products no longer assigned are removed at read time, so the cache
      // prunes itself lazily.
      if (!Contains(prod))  // 只有被分配的产品才可以获取用量
      {
        _usages.Remove(prod);
        return null;
      }
      double rst;
      if (!_usages.TryGetValue(prod, out rst))
        return null;
      return rst;
    }

    /// <summary> 获取一个拼花产品的面积 </summary>
    public double? GetTileArea(ITileProduct tile)
    {
      if (_tileAreas == null || tile == null)
        return null;

      double rst;
      if (!_tileAreas.TryGetValue((IProduct)tile, out rst))
        return null;
      return rst;
    }

    /// <summary> 清除一个产品用到此分区时，被当作另一个产品的attachment的用量 </summary>
    public bool RemoveUsageAsAddon(IProduct addonProd)
    {
      if (_addonUsages == null || addonProd == null)
        return false;
      return _addonUsages.Remove(addonProd);
    }

    /// <summary> 添加属性为其他产品的Attachment的用量，是数量而不是面积 </summary>
    public void AddUsageAsAddon(IProduct addonProd, double usage)
    {
      // Repeated calls add up. A stored 2 plus a call with 3 leaves 5, until RemoveUsageAsAddon or
      // ClearUsage resets it.
      if (addonProd == null)
        return;
      if (!Contains(addonProd))
        return;

      if (_addonUsages == null)
        _addonUsages = new Dictionary<IProduct, double>();

      double orgUsage;
      if (_addonUsages.TryGetValue(addonProd, out orgUsage))
        usage += orgUsage;

      _addonUsages[addonProd] = usage;
    }

    /// <summary> 查询此产品作为别的产品的Attachment使用时的用量，是数量而不是面积 </summary>
    public double? GetUsageAsAddon(IProduct addonProd)
    {
      if (_addonUsages == null || addonProd == null)
        return null;

      if (!Contains(addonProd))  // 只有被分配的产品才可以获取用量
      {
        _addonUsages.Remove(addonProd);
        return null;
      }

      double rst;
      if (!_addonUsages.TryGetValue(addonProd, out rst))
        return null;

      return rst;
    }

    /// <summary> 查询此产品总共用量，包括作为Main和Addon的 </summary>
    public double? GetTotalUsage(IProduct prod)
    {
      // Returns null only when both parts are missing. A missing part counts as 0, so a main usage
      // of 0.4 with no addon usage gives 0.4.
      if (prod == null)
        return null;

      double? usageAsMain = GetUsage(prod);
      double? usageAsAddon = GetUsageAsAddon(prod);

      if (!usageAsMain.HasValue && !usageAsAddon.HasValue)
        return null;

      double rst = (usageAsMain == null) ? 0 : usageAsMain.Value;
      rst += (usageAsAddon == null) ? 0 : usageAsAddon.Value;

      return rst;
    }

    /// <summary> 通知管理器，某Addon产品的用量需要重新计算 </summary>
    public void NotifyAddonUsageDirty(IProduct addonProd)
    {
      // Only products that can be addons, on a non-empty assignment, are invalidated.
      if (addonProd == null || !addonProd.CanBeAddonOfOther)
        return;

      if (Products.Count == 0)
        return;

      IModel m = AssignShape.Model;
      Command cmd = (m == null) ? null : m.ModifyCommand;
      if (cmd == null)
      {
        NotifyAddonUsageDirtyInner(addonProd);
        return;
      }

      // The invalidation is registered as both change actions, because cached estimates must be
      // recomputed whichever way the command is replayed. It is also run once right away.
      using (CommandWrapperDisposer autoCmd = m.CommandMgr.WrapCommand())
      {
        cmd.AddChange(
          new OperationInvoker(delegate()
          {
            NotifyAddonUsageDirtyInner(addonProd);
          }),
          new OperationInvoker(delegate()
          {
            NotifyAddonUsageDirtyInner(addonProd);
          }));

        NotifyAddonUsageDirtyInner(addonProd);
      }
    }

    /// <summary>
    /// Marks the addon's own estimate result dirty, and also the addon result held under each
    /// assigned main product that carries this addon.
    /// </summary>
    void NotifyAddonUsageDirtyInner(IProduct addonProd)
    {
      IFepModel fepModel = AssignShape.Model as IFepModel;
      IEstimateArea ea = (fepModel == null) ? null : fepModel.GetEstimateArea((IAssignment)this);
      if (ea == null)
        return;

      IEstimateResult er = ea.GetEstimateResult((IProduct)addonProd, false, false);
      if (er != null)
        er.Dirty = true;

      for (int i = 0; i < Products.Count; i++)
      {
        IProduct mainProd = Products[i];
        if (mainProd == addonProd || !mainProd.HasAddon(addonProd))
          continue;

        IEstimateResult r = ea.GetEstimateResult((IProduct)mainProd, false, false);
        IEstimateResult rAddon = (r == null) ? null : r.GetAddonResult(addonProd);
        if (rAddon != null)
          rAddon.Dirty = true;
      }
    }

    /// <summary> 通知用量数据这个产品数据是脏的需要重新计算 </summary>
    public void NotifyUsageDirty(IProduct prod, bool assignedDirty)
    {
      // Without a model or an active modify command the caches are invalidated at once, and
      // nothing is recorded for replay.
      IModel m = AssignShape.Model;
      Command cmd = (m == null) ? null : m.ModifyCommand;
      if (cmd == null)
      {
        NotifyUsageDirtyInner(prod, assignedDirty);
        return;
      }

      if(assignedDirty) //那么NotifyUsageDirtyInner中将会传播,也就是重算面积缓冲地
        FepShape.AddCommandAssignDirtyShape(cmd, this);

      using (CommandWrapperDisposer autoCmd = m.CommandMgr.WrapCommand())
      {
        cmd.AddChange(
          new OperationInvoker(delegate()
          {
            NotifyUsageDirtyInner(prod, assignedDirty);
          }),
          new OperationInvoker(delegate()
          {
            NotifyUsageDirtyInner(prod, assignedDirty);
          }));

        NotifyUsageDirtyInner(prod, assignedDirty);
      }
    }

    /// <summary>
    /// Tile piece info is cleared even when prod is null. After that, only prod's usage and tile
    /// area are dropped; its addon usage entry is left alone.
    /// </summary>
    protected void NotifyUsageDirtyInner(IProduct prod, bool assignedDirty)
    {
      ClearTilePieceInfo();

      if (prod == null)
        return;

      if (_usages != null)
        _usages.Remove(prod);

      if (_tileAreas != null)
        _tileAreas.Remove(prod);

      // A pattern change invalidates every cut entry, since all cut positions come from the
      // pattern.
      if (prod is ITilePattern && _tileCutDatas != null)
        _tileCutDatas.Clear();

      if (prod is ITileProduct && _tileCutDatas != null)
      {
        // Removes only cuts whose position resolves to this tile under the replacement map as it
        // stands now. Callers therefore update the map before notifying.
        for (int i = _tileCutDatas.Count - 1; i >= 0; i--)
        {
          if (GetProductAt(_tileCutDatas[i].Position) == prod)
            _tileCutDatas.RemoveAt(i);
        }
      }

      IFepModel fepModel = AssignShape.Model as IFepModel;
      if (fepModel == null)
        return ;

      IEstimateArea ea = fepModel.GetEstimateArea((IAssignment)this);
      if (ea == null)
        return ;

      // AssignedDirtyFlag is only ever set here, never reset, so a later call with false does not
      // undo an earlier true.
      if (assignedDirty) ea.AssignedDirtyFlag = true;

      NotifyUsageDirtyInner(ea as EstimateArea, prod);
    }

    private void NotifyUsageDirtyInner(EstimateArea ea, IProduct prod)
    {
      ea.SetEstimationDirty(prod);      
    }

    /// <summary> 通知用量数据所有除赔料外的计费数据是脏的 </summary>
    public void NotifyUsageDirty(bool assignedDirty)
    {
      IModel m = AssignShape.Model;
      Command cmd = (m == null) ? null : m.ModifyCommand;

      // The shape is registered before the empty check, so an assignment that has just been
      // emptied is still recorded with the command.
      FepShape.AddCommandAssignDirtyShape(cmd, this);

      if (IsEmpty) //会出现这个情况，也就是铺贴着一堆东西，把所有东西都铺走了
        return;

      if (cmd == null)
      {
        NotifyUsageDirtyInner(assignedDirty);
        return;
      }

      using (CommandWrapperDisposer autoCmd = m.CommandMgr.WrapCommand())
      {
        cmd.AddChange(
          new OperationInvoker(delegate()
          {
            NotifyUsageDirtyInner(assignedDirty);
          }),
          new OperationInvoker(delegate()
          {
            NotifyUsageDirtyInner(assignedDirty);
          }));

        NotifyUsageDirtyInner(assignedDirty);
      }
    }

    /// <summary>
    /// Clears every cache of this assignment, including addon usages and cut data. It then marks
    /// each assigned product and each replacer dirty in the estimate area.
    /// </summary>
    public void NotifyUsageDirtyInner(bool assignedDirty)
    {
      if (IsEmpty)
        return;

      ClearUsage();

      IFepModel fepModel = AssignShape.Model as IFepModel;
      if (fepModel == null)
        return;

      IEstimateArea ea = fepModel.GetEstimateArea((IAssignment)this);
      if (ea == null)
        return;

      if (assignedDirty) ea.AssignedDirtyFlag = true;

      EstimateArea eax = ea as EstimateArea;

      for (int i = 0; i < Products.Count; i++)
      {
        NotifyUsageDirtyInner(eax, Products[i]);
      }

      IList<ITileProduct> replacers = TileReplacers;
      for (int i = 0; i < replacers.Count; i++)
      {
        ITileProduct replacer = replacers[i];
        if (replacer != null)
          NotifyUsageDirtyInner(eax, replacer);
      }
    }

    /// <summary> 清空所有产品的用量 </summary>
    public void ClearUsage()
    {
      // Resets every cache at once, which makes later GetUsage and GetTileArea calls return null
      // until values are set again.
      ClearTilePieceInfo();

      if (_usages != null)
        _usages.Clear();

      if(_tileAreas != null)
        _tileAreas.Clear();

      if(_addonUsages != null)
        _addonUsages.Clear();

      if(_tileCutDatas != null)
        _tileCutDatas.Clear();
    }

    /// <summary> 瓷砖切片信息 </summary>
    public IDictionary<TilePosition, Poly2dInfo> TilePieceInfo
    {
      get
      {
        // When no info exists, callers receive a shared static empty dictionary, not one owned by
        // this assignment.
        if (_tilePieces == null)
          return _emptyTilePieceInfo;
        return _tilePieces;
      }
    }

    /// <summary> 设置瓷砖切片信息 </summary>
    public void SetTilePieceInfo(IEnumerable<KeyValuePair<TilePosition, Poly2dInfo>> info)
    {
      // Passing the stored dictionary itself is a no-op, because clearing it first would wipe the
      // source being copied. Passing null empties any existing info.
      if (object.ReferenceEquals(info, _tilePieces))
        return;

      if (_tilePieces != null)
        _tilePieces.Clear();
      else if (info != null)
        _tilePieces = new Dictionary<TilePosition, Poly2dInfo>();

      if (info != null)
      {
        foreach (KeyValuePair<TilePosition, Poly2dInfo> kv in info)
          _tilePieces[kv.Key] = kv.Value;
      }
    }

    /// <summary> 是否存在瓷砖切片信息 </summary>
    public bool HasTilePieceInfo
    {
      get { return _tilePieces != null && _tilePieces.Count > 0; }
    }

    private void ClearTilePieceInfo()
    {
      if (_tilePieces != null)
        _tilePieces.Clear();
    }
    #endregion

    //试图通过ITileContainer将面积统计代码统一起来, return a tile pattern

    #region ITileContainer
    ITilePattern ITileContainer.TilePattern
    {
      // Exposes the first product as the pattern, so this is null unless a tile pattern sits at
      // index 0.
      get { return FirstProduct as ITilePattern; }
    }

    double ITileContainer.TilePatternArea
    {
      // Uses ShapeQuantity, which is the signed region area for region shapes.
      get { return ShapeQuantity; }
    }
    #endregion

    #region implement of TileCutData's getter/setter

    /// <summary> 瓷砖的切割数据 </summary>
    public IEnumerable<ITileCutData> TileCutDatas
    {
      get
      {
        if (_readonlyTileCutDatas == null)
          return _emptyTileCutDatas;
        return _readonlyTileCutDatas;
      }
    }

    /// <summary>
    /// Keeps the read-only view in step with the backing list. The view wraps the list, so it
    /// reflects later edits to it.
    /// </summary>
    void SetTileCutDatasList(List<ITileCutData> lst)
    {
      if (_tileCutDatas == lst)
        return;
      _tileCutDatas = lst;
      if (_tileCutDatas == null)
        _readonlyTileCutDatas = null;
      else
        _readonlyTileCutDatas = _tileCutDatas.AsReadOnly();
    }

    /// <summary> 设置一些瓷砖的切割数据 </summary>
    /// <param name="tile">要设置的瓷砖</param>
    /// <param name="datas">与瓷砖相关的切割数据</param>
    public void SetTileCutData(ITileProduct tile, IList<ITileCutData> datas)
    {
      // The tile must belong to the first pattern or be in use as a replacer. All existing cuts at
      // positions that resolve to this tile are replaced by the supplied ones.
      if (tile == null)
        return;
      ITilePattern t = FirstProduct as ITilePattern;
      if (t == null)
        return;
      if (!t.TileProducts.Contains(tile) && !TileReplacers.Contains(tile))
        return;

      if (_tileCutDatas == null)
      {
        // Nothing is allocated when there is no list yet and no data to store.
        if (datas == null || datas.Count == 0)
          return;
        SetTileCutDatasList(new List<ITileCutData>());
      }

      for (int k = _tileCutDatas.Count - 1; k >= 0; k--)
      {
        if(GetProductAt(_tileCutDatas[k].Position) == tile)
          _tileCutDatas.RemoveAt(k);
      }

      if (datas != null)
      {
        foreach (TileCutData dt in datas)
        {
          // Entries owned by another assignment, or whose position resolves to a different tile,
          // are skipped.
          if (dt.Assignment != this)
            continue;
          if (GetProductAt(dt.Position) == tile)
            _tileCutDatas.Add(dt);
        }
      }
    }

    /// <summary> 清除瓷砖的切割数据 </summary>
    public void ClearTileCutData()
    {
      // After clearing, the pattern and every replacer are invalidated with assignedDirty false,
      // so the estimate area's assigned flag is not raised.
      if (_tileCutDatas != null)
        _tileCutDatas.Clear();

      IProduct fst = FirstProduct;
      ITilePattern p = fst as ITilePattern;
      if (p != null)
        NotifyUsageDirty(p, false);

      foreach (ITileProduct replacer in TileReplacers)
        NotifyUsageDirty(replacer, false);
    }
    #endregion

    #region TileReplacement

    /// <summary> 返回替代行列表 </summary>
    public IList<KeyValuePair<TilePosition, TileSymRotationInd>> TileReplacement
    {
      get
      {
        if (_tileReplacement == null)
          return _emptyTPs;

        // Returns a fresh copy on each call, so callers can edit it or iterate it while the map
        // changes.
        List<KeyValuePair<TilePosition,TileSymRotationInd>> repLst = 
          new List<KeyValuePair<TilePosition,TileSymRotationInd>>(_tileReplacement);
        return repLst;
      }
    }

    /// <summary> 替代掉拼花的一个列 </summary>
    /// <param name="pos">替代的位置</param>
    /// <param name="tile">替代的瓷砖</param>
    public bool ReplaceTile(TilePosition pos, TileSymRotationInd tile)
    {
      // Refused if the tile cannot replace the pattern unit at pos, or if pos is not a valid
      // position for this region.
      if (!CanTileBeReplaced(pos, tile.Tile) || !FepShape.IsValidReplacePos(AssignShape as IPlanRegion, pos))
        return false;

      if (_tileReplacement == null)
        _tileReplacement = new ShapeDictionary<TilePosition, TileSymRotationInd>(_assignShape);

      ITilePattern tp = FirstProduct as ITilePattern;

      Dictionary<ITileProduct, Object> usageChangedTiles = null; // tiles need recalculate usage

      TileSymRotationInd repTile;
      // When pos has no replacement, TryGetValue leaves a default value whose Tile is null. In
      // that case the pattern's unit tile is the one being displaced.
      _tileReplacement.TryGetValue(pos, out repTile);

      if (repTile.Tile != null)
        AddTileToDict(ref usageChangedTiles, repTile.Tile);
      else
        AddTileToDict(ref usageChangedTiles, GetUnitTile(tp, pos));

      // Both the displaced tile and the new tile are collected, so both have their usage
      // recomputed.
      AddTileToDict(ref usageChangedTiles, tile.Tile);

      // The map goes to FepShape.ReplaceTile before notifying, so cut-data pruning sees the new
      // map.
      FepShape.ReplaceTile(tp, _tileReplacement, pos, tile, false);

      NotifyTileUsageDirty(usageChangedTiles);

      return true;
    }

    /// <summary> 一次替代掉拼花的多个列 </summary>
    public bool AddTileReplacement(IEnumerable<KeyValuePair<TilePosition, TileSymRotationInd>> replacement)
    {
      if (replacement == null || (FirstProduct as ITilePattern) == null)
        return false;

      // Checks for at least one element, so an empty batch returns false before the map is
      // created.
      if (!replacement.GetEnumerator().MoveNext())
        return false;

      if (_tileReplacement == null)
        _tileReplacement = new ShapeDictionary<TilePosition, TileSymRotationInd>(_assignShape);

      // Invalid positions are computed once for the whole batch, and any pair at such a position
      // is skipped.
      IDictionary<TilePosition, Object> invalidPoses = FepShape.GetInvalidReplacePoses(
        AssignShape as IPlanRegion, replacement, null);

      ITilePattern tp = FirstProduct as ITilePattern;

      bool bAdded = false;
      Dictionary<ITileProduct, Object> usageChangedTiles = null; // tiles need recalculate usage

      foreach(KeyValuePair<TilePosition,TileSymRotationInd> kvp in replacement)
      {
        if (invalidPoses != null && invalidPoses.ContainsKey(kvp.Key))
          continue;

        ITileProduct unitTile = GetUnitTile(tp, kvp.Key);
        if (unitTile == null)
          continue;

        TileSymRotationInd oldTile;
        // An entry that already holds the same value counts as no change.
        if (_tileReplacement.TryGetValue(kvp.Key, out oldTile) && oldTile == kvp.Value)
          continue;

        TileSymRotationInd newTile = kvp.Value;
        // Replacing a unit with its own tile and no rotation means going back to the default, so
        // the entry is removed instead of stored. If there was nothing to remove, nothing changed.
        if (newTile.IsSameTileNoRotation(unitTile)) // if same as the tileunit
        {
          if (!_tileReplacement.Remove(kvp.Key))
            continue;
        }
        else
          _tileReplacement[kvp.Key] = newTile;
        
        // The result is true as soon as any entry was stored or removed.
        bAdded = true;

        if (oldTile.Tile != null)
          AddTileToDict(ref usageChangedTiles, oldTile.Tile);
        else
          AddTileToDict(ref usageChangedTiles, unitTile);

        AddTileToDict(ref usageChangedTiles, newTile.Tile);
      }
      
      NotifyTileUsageDirty(usageChangedTiles);

      return bAdded;
    }

    public bool CanTileBeReplaced(TilePosition pos, ITileProduct tile)
    {
      ITilePattern tp = FirstProduct as ITilePattern;
      return FepShape.CanTileBeReplaced(tp, pos, tile);
    }

    public void ValidateTileReplacement()
    {
      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      ITilePattern tp = FirstProduct as ITilePattern;
      // With no pattern, a randomizer or a random plank pattern, no replacement can stay, so all
      // are removed with usage notifications.
      if (tp == null || tp.HasRandomizer || tp.IsRandomPlank)
      {
        ClearTileReplacement();
      }
      else
        RemoveTileReplacement(new List<TilePosition>(InvalidTileReplacementPoses));
    }

    IEnumerable<TilePosition> InvalidTileReplacementPoses
    {
      get
      {
        ITilePattern tp = FirstProduct as ITilePattern;
        return FepShape.GetInvalidReplacePosesEnum(
          AssignShape as IPlanRegion, _tileReplacement,
          kvp =>
          {
            // An entry holding the unit's own tile is kept only when it carries a non-zero
            // rotation index. Any other tile is kept only if it may replace the unit at that
            // position.
            ITileProduct defTile = tp.TileUnits[kvp.Key.UnitIndex].Tile;
            if (defTile == kvp.Value.Tile) // same tile as default one
              return kvp.Value.SymRotationInd != 0;  // can only keep if transformed
            return FepShape.CanTileBeReplaced(tp, kvp.Key, kvp.Value.Tile);
          });
      }
    }

    public bool HasInvalidReplacement
    {
      // Stops at the first invalid position, without listing them all.
      get { return InvalidTileReplacementPoses.GetEnumerator().MoveNext(); }
    }

    /// <summary> 
    /// 清除替代行信息，每一个被清空位置关联的tile和Replacer的用量都会重算,可以理解为撤销Replace操作
    /// </summary>
    /// <param name="poses">要清空的列</param>
    public void RemoveTileReplacement(IList<TilePosition> poses)
    {
      if(poses == null || poses.Count == 0)
        return;

      if(_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      ITilePattern tp = FirstProduct as ITilePattern;

      Dictionary<ITileProduct, Object> usageChangedTiles = null; // tiles need recalculate usage

      // Positions with no entry are skipped. For each removed entry, both the default unit tile
      // and the replacing tile are queued for recomputation.
      foreach(TilePosition pos in poses)
      {
        TileSymRotationInd replaced;
        if (!_tileReplacement.TryGetValue(pos, out replaced))
          continue;

        AddTileToDict(ref usageChangedTiles, GetUnitTile(tp, pos));
        AddTileToDict(ref usageChangedTiles, replaced.Tile);
        _tileReplacement.Remove(pos);
      }

      NotifyTileUsageDirty(usageChangedTiles);
    }

    private void NotifyTileUsageDirty(Dictionary<ITileProduct, Object> tiles)
    {
      if (tiles == null)
        return;

      // Only the first tile passes assignedDirty true, so the shape is registered with the command
      // and the estimate area flagged once per batch. Dictionary key order decides which tile that
      // is.
      bool bfirst = true;
      foreach (ITileProduct tile in tiles.Keys)
      {
        NotifyUsageDirty(tile, bfirst);
        bfirst = false;
      }
    }

    /// <summary>
    /// Uses the dictionary as a set, created through ref on first use. It also adds the tiles of
    /// any randomizers that the first pattern ties to this tile, since their usage shifts with it.
    /// </summary>
    private void AddTileToDict(ref Dictionary<ITileProduct, Object> dict, ITileProduct tile)
    {
      if (tile == null)
        return;

      if (dict == null)
        dict = new Dictionary<ITileProduct, object>();

      dict[tile] = null;

      ITilePattern fpTp = FirstProduct as ITilePattern;
      if (fpTp != null)
      {
        foreach (TileRandomizer r in fpTp.GetRandomizers(tile))
          dict[r.Tile] = null;
      }
    }

    ITileProduct GetUnitTile(ITilePattern tp, TilePosition pos)
    {
      if (tp == null) return null;
      // An out-of-range unit index gives null, which AddTileToDict ignores.
      if (pos.UnitIndex < 0 || pos.UnitIndex >= tp.TileUnits.Count)
        return null;
      return tp.TileUnits[pos.UnitIndex].Tile;
    }

    /// <summary>  默认行重新回来 </summary>
    public void ClearTileReplacement()
    {
      if(_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      // Keys are copied because RemoveTileReplacement deletes from the map while it walks the
      // positions.
      List<TilePosition> poses = 
        new List<TilePosition>(_tileReplacement.Keys);
      RemoveTileReplacement(poses);
    }

    /// <summary> 是否存在Tile替代行信息 </summary>
    public bool HasTileReplacement
    {
      get { return _tileReplacement != null && _tileReplacement.Count > 0; }
    }

    /// <summary> 返回所有替代Tile集合 </summary>
    public IList<ITileProduct> TileReplacers
    {
      get
      {
        // Builds a new list of the distinct replacing tiles in map order on every call. Hot loops
        // such as Contains pay for this each time.
        if (_tileReplacement == null || _tileReplacement.Count == 0)
          return _emptyTiles;

        List<ITileProduct> tiles = new List<ITileProduct>();

        foreach(TileSymRotationInd rtp in _tileReplacement.Values)
        {
          if(!tiles.Contains(rtp.Tile))
            tiles.Add(rtp.Tile);
        }

        return tiles;
      }
    }

    /// <summary> 获取指定位置的选项 </summary>
    /// <param name="pos">要获取的位置</param>
    /// <param name="tile">获取到的瓷砖</param>
    public bool GetTileReplacer(TilePosition pos, out TileSymRotationInd tile)
    {
      // The out value is a default struct whenever no entry exists, so callers can test Tile for
      // null.
      tile = new TileSymRotationInd();
      if (_tileReplacement == null)
        return false;

      return _tileReplacement.TryGetValue(pos, out tile);
    }

    /// <summary> 返回位于pos的产品,去掉了瓷砖拼花瓷砖 </summary>
    public ITileProduct GetProductAt(TilePosition pos)
    {
      // A replacement at pos takes priority over the pattern's default unit tile.
      TileSymRotationInd stRepTile;
      if(GetTileReplacer(pos, out stRepTile))
        return stRepTile.Tile;

      ITilePattern tp = FirstProduct as ITilePattern;
      if (tp == null)
        return null;

      if (pos.UnitIndex < 0 || pos.UnitIndex >= tp.TileUnits.Count)
        return null;

      return tp.TileUnits[pos.UnitIndex].Tile;
    }

    /// <summary> 获取使用某个瓷砖替代的所有tilepos </summary>
    public void GetReplacerPositions(ITileProduct replacer, IList<TilePosition> poses)
    {
      // The caller's list is cleared first and then filled with every position whose replacing
      // tile is this one.
      poses.Clear();
      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      foreach (KeyValuePair<TilePosition, TileSymRotationInd> kv in _tileReplacement)
      {
        if(kv.Value.Tile == replacer)
          poses.Add(kv.Key);
      }
    }

    /// <summary> replacements on subject </summary>
    public void GetPositionsBeenReplaced(ITileProduct subject, IList<TilePosition> poses)
    {
      poses.Clear();

      if (subject == null)
        return;

      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      ITilePattern tp = FirstProduct as ITilePattern;
      if (tp == null)
        return;
      
      // Collects positions whose default unit tile is subject, whatever now replaces it.
      foreach (KeyValuePair<TilePosition, TileSymRotationInd> kv in _tileReplacement)
      {
        ITileUnit tu = tp.GetTileUnit(kv.Key.UnitIndex);
        if (tu == null)
          continue;
        if (tu.Tile == subject)
          poses.Add(kv.Key);
      }
    }

    /// <summary> this replacer is applied on others (shape is a tile pattern and product is a tile with rep) </summary>
    public bool IsReplacedByOther(ITileProduct subject)
    {
      if (subject == null)
        return false;

      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return false;

      ITilePattern tp = FirstProduct as ITilePattern;
      if (tp == null)
        return false;

      foreach (KeyValuePair<TilePosition, TileSymRotationInd> kv in _tileReplacement)
      {
        ITileUnit tu = tp.GetTileUnit(kv.Key.UnitIndex);
        if (tu == null)
          continue;
        // Swapping subject for itself, with only a rotation, does not count as being replaced by
        // another tile.
        if (tu.Tile != subject || kv.Value.Tile == null || kv.Value.Tile == subject)
          continue;
        return true;
      }

      return false;
    }

    /// <summary> 移除一个替代行，将使用变为默认 </summary>
    public bool RemoveTileReplacer(ITileProduct replacer)
    {
      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return false;

      List<TilePosition> poses = new List<TilePosition>();
      GetReplacerPositions(replacer, poses);

      RemoveTileReplacement(poses);
      // Reports whether any position used this replacer.
      return poses.Count > 0;
    }

    /// <summary> 替换Replacer </summary>
    /// <param name="tile">将被替换的瓷砖</param>
    /// <param name="newTile">替代的瓷砖</param>
    public bool ReplaceTileReplacer(ITileProduct tile, ITileProduct newTile)
    {
      ITilePattern tp = FirstProduct as ITilePattern;
      // Without a pattern, with identical tiles or with no map there is nothing to do, and this
      // counts as success.
      if (tp == null || tile == newTile || _tileReplacement == null)
        return true;

      if (tile == null || newTile == null)
        return false;

      if (!tile.CanReplace(newTile))
        return false;

      if(!TileReplacers.Contains(tile))
        return false;

      // The old tile is invalidated before the map changes, with assignedDirty true, so the shape
      // and estimate area are flagged once.
      NotifyUsageDirty(tile, true);

      // 记录哪些Position可以被替代
      List<TilePosition> poses = new List<TilePosition>();
      // Positions are collected first because the loop below removes entries from the map.
      foreach (KeyValuePair<TilePosition, TileSymRotationInd> kv in _tileReplacement)
      {
        if (kv.Value.Tile == tile)
          poses.Add(kv.Key);
      }

      foreach (TilePosition pos in poses)
      {
        TileSymRotationInd oldRep;
        _tileReplacement.TryGetValue(pos,out oldRep);

        bool bValid = false;
        // An entry whose unit index lies outside the pattern is dropped instead of rewritten.
        if (pos.UnitIndex < 0 || pos.UnitIndex >= tp.TileUnits.Count)
          bValid = true;
        else
        {
          ITileUnit tu = tp.TileUnits[pos.UnitIndex];
          // If the new tile is the unit's default and the entry has no rotation, storing it would
          // only repeat the default, so the entry is removed.
          if (tu.Tile == newTile && oldRep.SymRotationInd == 0)  // replacer tile same as the tile itself
            bValid = true;
        }

        if (bValid)
          _tileReplacement.Remove(pos);
        else
          _tileReplacement[pos] = new TileSymRotationInd(newTile, oldRep.SymRotationInd);
      }

      NotifyUsageDirty(newTile, false);

      return true;
    }

    #endregion

    #region IXmlable 成员

    public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
    {
      // A missing assignType attribute keeps the current value. The shape is read before the
      // products and replacements, because both containers are created bound to _assignShape.
      _assignType = (AssignType)xmlEle.GetInt32Attribute("assignType", (int)_assignType);
      _assignShape = xmlEle.FromChildElement(cnt, "assignShape") as IPlanShape;
      // Starts from a fresh list, then falls back to the null-list state if the XML held no
      // products.
      CreateProductList(true);
      xmlEle.FromChildElement<IProduct>(cnt, "products", _products);
      CleanUpProductList();
      UsageFromXml(xmlEle, cnt, "usage", ref _usages);
      TileAreaFromXml(xmlEle, cnt);
      UsageFromXml(xmlEle, cnt, "addonUsage", ref _addonUsages);
      TileReplacementFromXml(xmlEle, cnt);
      List<ITileCutData> tcds = _tileCutDatas == null ? new List<ITileCutData>() : _tileCutDatas;
      xmlEle.FromChildElement<ITileCutData>(cnt, "tileCuts", tcds);
      // Links each cut entry back to this assignment, which SetTileCutData's owner check depends
      // on.
      foreach (TileCutData tcd in tcds)
        tcd.Assignment = this;
      SetTileCutDatasList(tcds);
    }

    public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
    {
      // Usage, tile area and replacement tables are written only when non-empty. Cut data is
      // written whenever its list exists, even when empty.
      xmlEle.SetAttribute("assignType", (int)_assignType);
      xmlEle.ToChildElementLazy(cnt, "assignShape", _assignShape);
      xmlEle.ToChildElementLazy<IProduct>(cnt, "products", _products);
      UsageToXml(xmlEle, cnt, "usage", _usages);
      TileAreaToXml(xmlEle, cnt);
      UsageToXml(xmlEle, cnt, "addonUsage", _addonUsages);
      TileReplacementToXml(xmlEle, cnt);
      if(_tileCutDatas != null)
        xmlEle.ToChildElement<ITileCutData>(cnt, "tileCuts", _tileCutDatas);
    }

    /// <summary>
    /// Shared by the usage and addon usage tables. The existing dictionary is cleared, only the
    /// first element with this name is read, and items lacking a product or a usage value are
    /// skipped. The dictionary is created through ref only when a valid item appears.
    /// </summary>
    static void UsageFromXml(XmlElement xmlEle, IXmlContext cnt, string name, ref Dictionary<IProduct, double> dict)
    {
      if (dict != null) dict.Clear();
      XmlNodeList lst = xmlEle.SelectNodes(name);
      if (lst == null || lst.Count == 0)
        return;

      XmlElement xmlUsage = lst[0] as XmlElement;
      if (xmlUsage == null)
        return;

      foreach (XmlElement xmlItm in xmlUsage.SelectNodes("item"))
      {
        if (xmlItm == null)
          continue;
        IProduct prod = xmlItm.FromChildElement(cnt, "product") as IProduct;
        double? usage = xmlItm.GetAttributeAsDouble("usage");
        if (prod != null && usage != null)
        {
          if (dict == null)
            dict = new Dictionary<IProduct, double>();
          dict[prod] = usage.Value;
        }
      }
    }

    /// <summary>
    /// Writes nothing at all for a null or empty table, so reading back leaves such a table null or
    /// cleared.
    /// </summary>
    static void UsageToXml(XmlElement xmlEle, IXmlContext cnt, string name, Dictionary<IProduct, double> dict)
    {
      if (dict == null || dict.Count == 0)
        return;

      XmlElement xmlUsage = cnt.CreateElement(name);
      foreach (KeyValuePair<IProduct, double> usage in dict)
      {
        XmlElement xmlItm = cnt.CreateElement("item");
        xmlItm.ToChildElementLazy(cnt, "product", usage.Key);
        xmlItm.SetAttribute("usage", usage.Value);
        xmlUsage.AppendChild(xmlItm);
      }
      xmlEle.AppendChild(xmlUsage);
    }

    /// <summary>
    /// Follows the same rules as UsageFromXml, but for tile areas and with the tile stored under a
    /// tile child element.
    /// </summary>
    void TileAreaFromXml(XmlElement xmlEle, IXmlContext cnt)
    {
      if (_tileAreas != null) _tileAreas.Clear();
      XmlNodeList lst = xmlEle.SelectNodes("tileArea");
      if (lst == null || lst.Count == 0)
        return;

      XmlElement xmlTileArea = lst[0] as XmlElement;
      if (xmlTileArea == null)
        return;

      foreach (XmlElement xmlItm in xmlTileArea.SelectNodes("item"))
      {
        if (xmlItm == null)
          continue;
        ITileProduct tile = xmlItm.FromChildElement(cnt, "tile") as ITileProduct;
        double? area = xmlItm.GetAttributeAsDouble("area");
        if (tile != null && area != null)
        {
          if (_tileAreas == null)
            _tileAreas = new Dictionary<IProduct, double>();
          _tileAreas[(IProduct)tile] = area.Value;
        }
      }
    }

    void TileAreaToXml(XmlElement xmlEle, IXmlContext cnt)
    {
      if (_tileAreas == null || _tileAreas.Count == 0)
        return;

      XmlElement xmlTileArea = cnt.CreateElement("tileArea");
      foreach (KeyValuePair<IProduct, double> usage in _tileAreas)
      {
        XmlElement xmlItm = cnt.CreateElement("item");
        xmlItm.ToChildElementLazy(cnt, "tile", usage.Key);
        xmlItm.SetAttribute("area", usage.Value);
        xmlTileArea.AppendChild(xmlItm);
      }
      xmlEle.AppendChild(xmlTileArea);
    }

    /// <summary>
    /// Items lacking pos1, pos2 or unitIndex are skipped. The tile may come back null, and the
    /// rotation index defaults to 0.
    /// </summary>
    void TileReplacementFromXml(XmlElement xmlEle, IXmlContext cnt)
    {
      if (_tileReplacement != null) _tileReplacement.Clear();

      XmlNodeList lst = xmlEle.SelectNodes("tileReplacement");
      if (lst == null || lst.Count == 0)
        return;

      XmlElement xmlRep = lst[0] as XmlElement;
      if (xmlRep == null)
        return;

      foreach (XmlElement xmlItm in xmlRep.SelectNodes("item"))
      {
        if (xmlItm == null)
          continue;

        int? pos1 = xmlItm.GetAttributeAsInt32("pos1");
        if (pos1 == null) continue;
        int? pos2 = xmlItm.GetAttributeAsInt32("pos2");
        if (pos2 == null) continue;
        int? uIndex = xmlItm.GetAttributeAsInt32("unitIndex");
        if (uIndex == null) continue;

        ITileProduct tile = xmlItm.FromChildElement(cnt, "tile") as ITileProduct;
        int symRti = xmlItm.GetInt32Attribute("symRotationInd", 0);

        if (_tileReplacement == null)
          _tileReplacement = new ShapeDictionary<TilePosition, TileSymRotationInd>(_assignShape);

        _tileReplacement[new TilePosition(pos1.Value, pos2.Value, uIndex.Value)] = new TileSymRotationInd(tile,symRti);
      }
    }

    void TileReplacementToXml(XmlElement xmlEle, IXmlContext cnt)
    {
      if (_tileReplacement == null || _tileReplacement.Count == 0)
        return;

      XmlElement xmlRep = cnt.CreateElement("tileReplacement");
      foreach (KeyValuePair<TilePosition, TileSymRotationInd> rep in _tileReplacement)
      {
        XmlElement xmlItm = cnt.CreateElement("item");
        xmlItm.SetAttribute("pos1", rep.Key.Position1);
        xmlItm.SetAttribute("pos2", rep.Key.Position2);
        xmlItm.SetAttribute("unitIndex", rep.Key.UnitIndex);
        xmlItm.ToChildElementLazy(cnt, "tile", rep.Value.Tile);
        xmlItm.SetAttribute("symRotationInd", rep.Value.SymRotationInd,0);
        xmlRep.AppendChild(xmlItm);
      }
      xmlEle.AppendChild(xmlRep);
    }
    #endregion  

    /// <summary>
    /// Decides which products CanAssign accepts and how ShapeQuantity measures the shape.
    /// </summary>
    AssignType _assignType;
    IPlanShape _assignShape;
    /// <summary>
    /// Null means no products. Assign creates it on demand, and CleanUpProductList resets it when
    /// empty.
    /// </summary>
    ShapeDataList<IProduct> _products;
    /// <summary>
    /// Always either a read-only wrapper over _products or the shared empty list.
    /// </summary>
    IList<IProduct> _readOnlyProducts;
    /// <summary>
    /// Maps a pattern position to the tile and rotation index used there instead of the unit's
    /// default tile.
    /// </summary>
    ShapeDictionary<TilePosition, TileSymRotationInd> _tileReplacement;
    /// <summary>
    /// Cached usage per product, lazily created. Entries are dropped whenever the product is
    /// invalidated or no longer assigned.
    /// </summary>
    Dictionary<IProduct, double> _usages;
    Dictionary<IProduct, double> _tileAreas;
    /// <summary>
    /// Usage of products when they act as addons of other products, accumulated by AddUsageAsAddon.
    /// </summary>
    Dictionary<IProduct, double> _addonUsages;
    List<ITileCutData> _tileCutDatas;
    /// <summary>
    /// Read-only view over _tileCutDatas, kept in step by SetTileCutDatasList.
    /// </summary>
    IList<ITileCutData> _readonlyTileCutDatas;
    IDictionary<TilePosition, Poly2dInfo> _tilePieces;

    /// <summary>
    /// Shared static empty values, returned so that empty states never need per-instance
    /// allocations.
    /// </summary>
    static readonly IList<IProduct> _emptyProducts = new List<IProduct>().AsReadOnly();
    static readonly Dictionary<TilePosition, Poly2dInfo> _emptyTilePieceInfo = new Dictionary<TilePosition, Poly2dInfo>();
    static IEnumerable<ITileCutData> _emptyTileCutDatas = new List<ITileCutData>().AsReadOnly();
    static readonly IList<KeyValuePair<TilePosition, TileSymRotationInd>> _emptyTPs =
      new List<KeyValuePair<TilePosition, TileSymRotationInd>>().AsReadOnly();
    static readonly IList<ITileProduct> _emptyTiles = new List<ITileProduct>().AsReadOnly();
  }
}
