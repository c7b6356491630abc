/*
 * Static commands that edit a floor-plan shape model: reshaping plan lines into arcs, assigning
 * wall-base products, deleting seams, splitting and merging rooms, flagging first cuts, removing
 * products, deleting child shapes, dividing regions by tile replacement, adding borders, building
 * steps and finalizing random tile patterns. Most public commands open a command with
 * model.CommandMgr.Start() in a using block and end it with Commit or Cancel. Private helpers, and
 * the methods ending in Fun, change the model without opening a command, so the caller must
 * already have one open. SplitRoom runs a preprocessing step inside a command that is always
 * canceled, keeps snapshots of the result, and then builds the new rooms in a second command that
 * commits. The only shared state is the stateless SplitRoomGetWeight.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Collections;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Xmlable;

using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
  /// <summary>
  /// Every member is static. The two nested classes supply offset weights to the straight-skeleton
  /// routines used by GetSplitRooms and SetBorder.
  /// </summary>
  public static class FepShapeCmds
  {
    #region Photo - Replace Photo

    #endregion

    #region IPlanLine
    /// <summary>
    /// Makes the plan line pass through ptArc. A line whose region has no model is changed in place
    /// only if it is already an Arc2dAbs, and true is returned even when the line is straight.
    /// Otherwise the edit runs in a command: an arc gets its new point, a straight line is replaced
    /// by an arc with the same endpoints, and the command is canceled with false if the region's
    /// signed area turns negative.
    /// </summary>
    public static bool SetArcPoint(IPlanLine pl, Point2d ptArc)
    {
      if (pl == null) return false;

      // A null region means the line is detached, so the code below takes the direct path without
      // a command.
      IPlanRegion pr = Gartatec.Fep.Model.Shape.GetParentShape<IPlanRegion>(pl);
      IModel model = (pr == null) ? null : pr.Model;
      if (model == null)
      {
        // Without a model there is no command to undo, so the arc is moved directly and non-arc
        // lines are left as they are.
        if (pl.GeoLine is Arc2dAbs)
        {
          Arc2dAbs arc2dAbs = pl.GeoLine as Arc2dAbs;
          arc2dAbs.OnArc = ptArc;
        }

        return true;
      }

      using (model.CommandMgr.Start())
      {
        if (pl.GeoLine is Arc2dAbs)
        {
          Arc2dAbs arc2dAbs = pl.GeoLine as Arc2dAbs;
          arc2dAbs.OnArc = ptArc;
        }
        else
        {
          // Keeping From and To keeps the neighbouring lines joined, and ptArc fixes the bulge.
          Arc2d arc2d = new Arc2d(pl.GeoLine.From, pl.GeoLine.To, ptArc);
          IPlanLine retIPL = FepShapeFactory.Instance.CreatePlanArc(arc2d);
          retIPL.IsActive = pl.IsActive;

          // The new line's assignments may be null, so products are copied only when the new line
          // has the matching assignment.
          if (retIPL.CountAssignment != null)
            retIPL.CountAssignment.CopyProductsFrom(pl.CountAssignment);

          if (retIPL.LinearAssignment != null)
            retIPL.LinearAssignment.CopyProductsFrom(pl.LinearAssignment);

          // IndexOf searches the region's flat line list, which covers all of its polygons.
          // MapLineIndex turns that flat index into the owning polygon and the index inside it, so
          // the replacement lands in the right frame or hole.
          Poly2dInfo poly2d = pr.GeoRegion.PolyInfo;
          int onPolyLineIndex = poly2d.PolyLines.IndexOf(pl.GeoLine);
          Polygon2dObj pgon = null;
          int onPgonIndex = 0;

          poly2d.MapLineIndex(onPolyLineIndex, ref pgon, ref onPgonIndex);

          // Only the geometry slot is replaced here. The region and area updates below rebuild the
          // plan structure from it.
          pgon.Lines[onPgonIndex] = (retIPL.GeoLine);
        }

        // A negative signed area means the edited outline no longer has positive orientation.
        // Canceling discards the arc edit together with any replacement made above.
        if (pr.GeoRegion.SignedArea < 0)
        {
          model.CommandMgr.Cancel();

          return false;
        }

        // The region is rebuilt first, and then the parent area recomputes its region set from the
        // changed outline.
        pr.Update(false);
        IPlanArea pa = pr.Parent as IPlanArea;
        pa.UpdatePlanRegions();

        model.CommandMgr.Commit();
        return true;
      }
    }
    #endregion

    #region Wall
    /// <summary>
    /// Gives the wall a base layer of the minimum layer size when it has none. It then assigns
    /// prod, with isAppend passed through, to the linear assignment of each top border line that is
    /// an IFepWallLayerBorder. Returns true if at least one Assign call succeeded. No command is
    /// opened.
    /// </summary>
    public static bool AssignWallBase(IWall wall, IProduct prod, bool isAppend)
    {
      if (wall == null || prod == null)
        return false;

      bool retVal = false;

      IWallLayer wallLayer = wall.WallBaseLayer;

      if (wallLayer == null)
        wall.SetWallBaseLayerHeight(Gartatec.Fep.Model.Shape.Settings.MinWallLayerSize);

      // Read again because SetWallBaseLayerHeight may have just created the layer.
      wallLayer = wall.WallBaseLayer;

      if (wallLayer != null)
      {
        foreach (IWallLayerBorder wLB in wallLayer.TopBorderLines)
        {
          IFepWallLayerBorder fwlb = wLB as IFepWallLayerBorder;

          if (fwlb != null)
          {
            IAssignment ag = fwlb.LinearAssignment;

            if (ag.Assign(prod, isAppend))
            {
              retVal = true;
            }
          }
        }
      }

      return retVal;
    }

    /// <summary>
    /// Applies the single-wall overload to every wall of the prism. The call sits inside the if, so
    /// all walls are processed even after one succeeds, and the result is true if any of them
    /// succeeded.
    /// </summary>
    public static bool AssignWallBase(IPrism prism, IProduct prod, bool isAppend)
    {
      if (prism == null || prod == null)
        return false;

      bool retVal = false;

      foreach (IWall wall in prism.Walls)
      {
        if (AssignWallBase(wall, prod, isAppend))
          retVal = true;
      }

      return retVal;
    }
    #endregion

    #region Seam
    /// <summary>
    /// Removes one node from its region's seam tree and splices a child into its place. For a
    /// length seam only the root is replaced, by its left child or else its right child. A length
    /// seam that is not the root leaves null in its slot, which drops its subtree. For other seams
    /// the left child takes the place and is given the right child as its RightChild; with only a
    /// right child, that child takes the place.
    /// </summary>
    public static bool DeleteSeam(ISeam seam)
    {
      // A seam needs a model and a plan region; without them there is no tree to edit and no
      // command manager.
      if (!(seam != null && seam.Model != null) || seam.PlanRegion == null)
        return false;

      IModel model = seam.Model;
      IPlanRegion pr = seam.PlanRegion;

      using (model.CommandMgr.Start())
      {
        ISeam seamParent = seam.ParentSeam;

        ISeam newSeam = null;

        if (seam.SeamType == SeamType.LengthSeam)
        {
          if (seam == seam.PlanRegion.SeamTreeRoot)
          {
            newSeam = seam.LeftChild as ISeam;

            if (newSeam == null)
              newSeam = seam.RightChild as ISeam;
          }
          else
          {
            newSeam = null;
          }
        }
        else
        {
          ISeam leftSeam = seam.LeftChild as ISeam;
          ISeam rightSeam = seam.RightChild as ISeam;

          if (leftSeam != null)
          {
            if (rightSeam != null)
              leftSeam.RightChild = rightSeam;

            newSeam = leftSeam;
          }
          else if (rightSeam != null)
          {
            newSeam = rightSeam;
          }
        }

        // A parent in the same region is spliced by reference comparison on its child slots. In
        // every other case the seam is treated as the root of pr, so newSeam becomes the root and
        // its parent link is cleared.
        if (seamParent != null && pr == seamParent.PlanRegion)
        {
          if (seamParent.LeftChild == seam)
            seamParent.LeftChild = newSeam;
          else
            seamParent.RightChild = newSeam;
        }
        else
        {
          seam.PlanRegion.SeamTreeRoot = newSeam;

          if (seam.PlanRegion.SeamTreeRoot != null)
            seam.PlanRegion.SeamTreeRoot.ParentSeam = null;
        }

        pr.Update(false);
        // AutoOptimizeSeam is cleared after the rebuild, as SetFirstCutFun and ClearFirstCutFun
        // also do after manual cut edits.
        pr.AutoOptimizeSeam = false;

        model.CommandMgr.Commit();
      }

      return true;
    }
    #endregion

    #region Room
    /// <summary>
    /// Creates a plan region from retPoly and adds it to the area. With miterCut, and when the
    /// polygon's Data holds its source edge as a Line2dObj, the layout direction is fixed to that
    /// edge's direction and automatic layout direction is turned off. Unlike the six-argument
    /// overload, this one assigns no product.
    /// </summary>
    private static void AddPlanRegion(IPlanArea pa, Polygon2dObj retPoly, bool miterCut, bool layInward)
    {
      IPlanRegion retIPlan = FepShapeFactory.Instance.CreatePlanRegion(retPoly, false);

      pa.AddPlanRegion(retIPlan);

      if (miterCut)
      {
        Line2dObj lineS = retPoly.Data as Line2dObj;
        if (lineS != null)
        {
          // The edge vector From to To sets the direction, and TurnLeft gives the direction across
          // the edge when laying inward.
          Vector2d toLayout = lineS.To - lineS.From;

          if (layInward)
            toLayout.TurnLeft();

          retIPlan.LayoutDirection = toLayout.Angle;
          retIPlan.AutoLayoutDir = false;
        }
      }
    }

    /// <summary>
    /// Replaces a room with one room per piece of its floor's plan regions. The room must sit in a
    /// layer, have a model, and have a floor with at least two plan regions. Elevation-aware
    /// preprocessing is tried first; if it fails, the lists are cleared and the simple
    /// preprocessing is tried. The new rooms then replace the old one in a committed command, each
    /// labelled by func.
    /// </summary>
    public static bool SplitRoom(IRoom room, bool isCreateWall, GetNextRoomLabel func)
    {
      if (room == null)
        return false;

      ILayer layer = Gartatec.Fep.Model.Shape.GetParentShape<ILayer>(room);

      if (layer == null)
        return false;

      IModel model = room.Model;

      if (model == null)
        return false;

      IFepFloor oldFloor = room.Floor as IFepFloor;

      // A floor with one plan region would give back the same room, so at least two are required.
      if (oldFloor == null || oldFloor.PlanRegions.Count <= 1)
        return false;

      List<Polygon2dObj> planRgns = new List<Gartatec.GeometryLib.Polygon2dObj>();
      List<IElevation> singleEles = new List<IElevation>();
      List<IElevation> sharedEles = new List<IElevation>();

      // A failed attempt can leave partial data in the lists, so they are emptied before the
      // retry.
      if (!GetSplitData(room, model, oldFloor, PreprocessSplitRoomEles, planRgns, singleEles, sharedEles))
      {
        planRgns.Clear();
        singleEles.Clear();
        sharedEles.Clear();
        if (!GetSplitData(room, model, oldFloor, PreprocessSplitRoomSimple, planRgns, singleEles, sharedEles))
          return false;
      }
      
      using (model.CommandMgr.Start())
      {
        List<IRoom> newRooms = new List<IRoom>();
        List<ITopElevation> newEles = new List<ITopElevation>();
        GetSplitRooms(room, isCreateWall,
          model, oldFloor, singleEles, sharedEles, planRgns, newRooms, newEles);

        // The new rooms take the old room's position. For example, a room at index 2 split into
        // three pieces yields rooms at indices 2, 3 and 4, in the order GetSplitRooms produced
        // them.
        int index = layer.Rooms.IndexOf(room);

        layer.Rooms.Remove(room);

        foreach (IRoom r in newRooms)
        {
          // func is called once per new room, in insertion order.
          r.Label = func();

          layer.Rooms.Insert(index, r);
          ++index;
        }

        foreach (ITopElevation e in newEles)
          layer.TopElevations.Add(e);

        layer.UpdateDoorWindow(true);

        model.CommandMgr.Commit();
      }
      
      return true;
    }

    /// <summary>
    /// A preprocessing step that edits the room and floor inside GetSplitData's throwaway command
    /// and may fill the two elevation lists.
    /// </summary>
    private delegate bool PreprocessSplitRoomFun(IRoom room, IFepFloor floor,
            List<IElevation> singleEles, List<IElevation> sharedEles);

    /// <summary>
    /// Runs preprocessFun inside a command that is always canceled, so its model edits are
    /// discarded after the snapshot is taken. Regions present before preprocessing are recorded
    /// first. Each region present afterwards is cloned as a frame-minus-holes polygon. A region
    /// that existed before keeps a reference to its live object in Data, while a region created by
    /// preprocessing is stored as an XML clone in Data, since the cancel removes it from the model.
    /// </summary>
    private static bool GetSplitData(IRoom room, IModel model, IFepFloor floor,
      PreprocessSplitRoomFun preprocessFun,
      List<Polygon2dObj> planRgns, List<IElevation> singleEles, List<IElevation> sharedEles)
    {
      using (model.CommandMgr.Start())
      {
        // Used only as a set of keys; the null values are never read.
        Dictionary<IPlanRegion, object> setDataPlanRegions = new Dictionary<IPlanRegion, object>();
        foreach (IPlanRegion pr in floor.PlanRegions)
          setDataPlanRegions[pr] = null;

        IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
        if (!preprocessFun(room, floor, singleEles, sharedEles))
        {
          model.CommandMgr.Cancel();
          return false;
        }

        foreach (IPlanRegion pr in floor.PlanRegions)
        {
          // Line data is stored and cleared only for the scope of this using block, while the
          // clone is made.
          using (ObjDataStore.StoreAndClearLinesData(pr.GeoRegion, true)) // use Region - hole
          {
            Polygon2dObj retPoly
              = GeoApiPoly.ClonePolygonOrRegion(pr.GeoRegion, true);

            if (setDataPlanRegions.ContainsKey(pr))
              retPoly.Data = pr;
            else
              retPoly.Data = fmt.Clone(pr);

            planRgns.Add(retPoly);
          }
        }

        // Returns true after canceling. The polygons and elevation lists keep the objects captured
        // before the cancel.
        model.CommandMgr.Cancel();
      }

      return true;
    }

    /// <summary>
    /// Builds the new rooms from the snapshot polygons. With isCreateWall, a straight skeleton
    /// shrinks each polygon by half the default wall thickness, but only along edges that
    /// SplitRoomGetWeight weights 1. Without it, the polygon is used as cloned. Each resulting
    /// polygon becomes a room that inherits floor, ceiling, elevation, seam, wall, photo and phase
    /// data from the old room and region. Shared elevations are cloned once as top elevations for
    /// the caller to add.
    /// </summary>
    private static void GetSplitRooms(IRoom room, bool isCreateWall,
      IModel model, IFepFloor floor,
      List<IElevation> singleEles, List<IElevation> sharedEles, List<Polygon2dObj> planRgns,
      List<IRoom> newRooms, List<ITopElevation> newEles)
    {
      IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
      // The reference for ceiling offsets. With an old floor bottom-left of (0,0) and a new
      // polygon bottom-left of (3,0), ceiling counts and regions are copied with offset (3,0).
      Point2d ptBaseFrameRect = floor.GeoRegion.BoundingRect.BottomLeft;

      foreach (Polygon2dObj rgn in planRgns)
      {
        // Holds either the live region or its XML clone, as GetSplitData set it.
        IPlanRegion oldPlanRgn = rgn.Data as IPlanRegion;
        List<Polygon2dObj> newRgns1 = new List<Polygon2dObj>();
        if (isCreateWall)
        {
          GeometryLib.Skeleton.Skeleton skt
            = new GeometryLib.Skeleton.Skeleton(rgn, true, 45.0);

          skt.GetOffsetWeightObj = SplitRoomGetWeight.Instance;

          // Shrinking both sides of a shared divider by half leaves a gap of one wall thickness
          // between the rooms. For example, a thickness of 200 moves each side by 100. The
          // skeleton may return several polygons, and each becomes its own room.
          skt.Process((Shape.Settings.DefaultWallThickness.Value / 2.0));

          // new polygon(all these polygons might be holed region(not valid region))
          skt.GetOffset(newRgns1);
        }
        else
        {
          // Inside this block the line data is cleared, so the clone does not carry it over.
          using (ObjDataStore.StoreAndClearLinesData(rgn, true))
          {
            // Region - holes
            newRgns1.Add(GeoApiPoly.ClonePolygonOrRegion(rgn, true));
          }
        }

        foreach (Polygon2dObj retPoly in newRgns1)
        {
          var retRoom = Shape.Factory.CreateRoom(retPoly, true);

          retRoom.Duplication = room.Duplication;

          var newFloor = retRoom.Floor as IFepFloor;

          // The floor settings, plan counts and annotations come from the whole old floor, not
          // only from this piece.
          newFloor.PreSelfCovingSize = floor.PreSelfCovingSize;

          //plan region assignment
          FepShape.CopyPlanCounts(floor, newFloor);

          Shape.CopyAnnotations(floor, newFloor, true, null);

          if (room.Ceiling != null)
          {
            retRoom.CreateCeiling();
            IFepCeiling srcCeiling = room.Ceiling as IFepCeiling;
            IFepCeiling dstCeiling = retRoom.Ceiling as IFepCeiling;

            if (dstCeiling != null)
            {
              Vector2d vtOffset = retPoly.BoundingRect.BottomLeft - ptBaseFrameRect;
              FepShape.CopyPlanCounts(srcCeiling, dstCeiling, vtOffset);
              Shape.CopyAnnotations(srcCeiling, dstCeiling, true, null);

              FepShape.CopyPlanRegions(srcCeiling, dstCeiling, vtOffset, true);
            }
          }

          // Each elevation in singleEles is cloned without its deck, attached to the new floor as
          // its deck, and updated against it.
          foreach (IElevation e in singleEles)
          {
            IElevation newTopEle = e.CloneWithoutDeck();
            newTopEle.Deck = newFloor;
            retRoom.AddElevation(newTopEle);

            Shape.UpdateElevationDeck(newTopEle, false);
          }

          // Update newFloor's PlanRegion's seam tree(add wall/divider effect)
          foreach (IPlanRegion pr in newFloor.PlanRegions)
          {
            // Each new region takes the old region's assignment profile. When the old region used
            // seams, its seam tree is XML-cloned and its optimize flag copied before the update.
            pr.CopyAssignProfile(oldPlanRgn);

            if (oldPlanRgn.NeedSeam)
            {
              pr.SeamTreeRoot = (fmt.Clone(oldPlanRgn.SeamTreeRoot)) as ISeamTreeNode;
              pr.AutoOptimizeSeam = oldPlanRgn.AutoOptimizeSeam;
              pr.Update(false);
            }
          }

          bool hasMissingWall = false;
          // Each new floor line leads back through Data links: its geometry's Data is the split
          // polygon's edge, whose Data is the old plan line, whose SourceLine may be an old floor
          // line. The first link is cleared once it has been read.
          foreach (IFloorLine line2 in newFloor.FloorLines)
          {
            Line2dObj gLine = line2.GeoLine.Data as Line2dObj;
            line2.GeoLine.Data = null;
            IPlanLine planL = (gLine == null) ? null : gLine.Data as IPlanLine;
            IFloorLine oldFLine = (planL == null) ? null : planL.SourceLine as IFloorLine;

            // A line traced to an old floor line either belongs to an elevation, in which case it
            // is marked MissingWall, or it has its contents copied from that line. Both cases set
            // hasMissingWall, so the walls are rebuilt.
            if (oldFLine != null)
            {
              if (Gartatec.Fep.Model.Shape.GetParentShape<IElevation>(oldFLine) != null)
              {
                hasMissingWall = true;
                line2.MissingWall = true;
              }
              else
              {
                line2.CopyContentsFromSource(model, oldFLine);
                hasMissingWall = true;
              }
            }
            else if (!isCreateWall)
            {
              hasMissingWall = true;
              line2.MissingWall = true;

              if (planL != null)
              {
                IFepFloorLine retIFloorL = line2 as IFepFloorLine;

                retIFloorL.LinearAssignment.CopyProductsFrom(planL.LinearAssignment);
                retIFloorL.CountAssignment.CopyProductsFrom(planL.CountAssignment);

                IFepModel retIFep = model as IFepModel;

                if (retIFep != null)
                  retIFep.ReplaceWithProjectProducts(line2);
              }
            }
          }

          // Walls and wall sections are rebuilt only when at least one line changed above.
          if (hasMissingWall)
          {
            retRoom.UpdateWall(false, true);
            retRoom.UpdateWallSection();
          }

          // Photos are recreated from their path and description, so the new rooms get their own
          // photo objects.
          foreach (IPhotoData photo in room.Photos)
            retRoom.Photos.Add(Shape.Factory.CreatePhotoData(photo.FilePath,
              photo.Description));

          if (model.IsPhased)
            retRoom.Phase = room.Phase;

          newRooms.Add(retRoom);
        }
      }

      // Each shared elevation is cloned once for all the new rooms. SplitRoom adds the clones to
      // the layer.
      foreach (IElevation ele in sharedEles)
        newEles.Add(Shape.Factory.CloneAsTopElevation(ele));
    }

    /// <summary>
    /// Returns the distance from ln.From to pt, measured along the line. It returns null for a null
    /// line, for a point that does not pass the interior check that excludes the endpoints, or when
    /// the sub-line is missing or longer than ln.
    /// </summary>
    private static Nullable<double> GetPointInLinePosition(Point2d pt, Line2dObj ln)
    {
      if (ln == null)
        return null;

      // pt is passed by reference and the return value is discarded. The checks below use pt after
      // this call.
      GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(ln, ref pt);

      if (GeoApiLine.CheckOnLinePart(ln, pt, LinePart.Without_StartEnd)
        == LinePart.None)
        return null;

      Line2dObj ln2 = GeoApiLine.GetSubLine(ln, ln.From, pt);
      if (ln2 == null)
        return null;

      double len = ln2.Length;
      if (len > ln.Length)
        return null;

      return len;
    }

    /// <summary>
    /// Collects the room's own and docked wall units. If there are any, or the floor has a
    /// PreSelfCovingSize, it clears that size, removes each unit from its parent room and updates
    /// the floor. It always returns true and never reads the list parameters. Because GetSplitData
    /// cancels afterwards, these edits last only long enough to snapshot the regions.
    /// </summary>
    private static bool PreprocessSplitRoomSimple(IRoom room, IFepFloor floor,
      List<IElevation> singleEles, List<IElevation> sharedEles)
    {
      List<IWallUnit> wuLst = new List<IWallUnit>();
      // Units are copied to a separate list first, so removing them does not change the
      // collections being enumerated.
      foreach (IWallUnit wu in room.OwnWallUnits) wuLst.Add(wu);
      foreach (IWallUnit wu in room.DockWallUnits) wuLst.Add(wu);

      PrecisionDouble? oldPreSelfCovingSize = floor.PreSelfCovingSize;

      if ((wuLst.Count > 0) || oldPreSelfCovingSize != null)
      {
        floor.PreSelfCovingSize = null;
        foreach (IWallUnit wu in wuLst)
        {
          IRoom oRoom = wu.Parent as IRoom;
          if (oRoom != null)
            oRoom.RemoveWallUnit(wu);
        }

        floor.Update(false);
      }

      return true;
    }

    /// <summary>
    /// Maps each floor elevation of the room to the plan regions whose plan lines come from that
    /// elevation's floor lines. An elevation that touches more than one region is shared. An
    /// elevation that touches exactly one is single and is removed from the room. If removing
    /// single elevations leaves the region count unchanged, it returns false so SplitRoom falls
    /// back to the simple step.
    /// </summary>
    private static bool PreprocessSplitRoomEles(IRoom room, IFepFloor floor,
      List<IElevation> singleEles, List<IElevation> sharedEles)
    {
      // With no floor elevations there is nothing to classify, so this matches the simple step.
      if (room.FloorElevations.Count == 0)
        return PreprocessSplitRoomSimple(room, floor, singleEles, sharedEles);

      Dictionary<IElevation, List<IPlanRegion>> eRegions
        = new Dictionary<IElevation, List<IPlanRegion>>();

      foreach (IPlanRegion pr in floor.PlanRegions)
      {
        foreach (IPlanLine pl in pr.PlanLines)
        {
          IFloorLine fl = pl.SourceLine as IFloorLine;
          IElevation ele = Gartatec.Fep.Model.Shape.GetParentShape<IElevation>(fl);
          if (ele != null && room.FloorElevations.Contains(ele))
          {
            List<IPlanRegion> lstPlans;
            if (!eRegions.TryGetValue(ele, out lstPlans))
            {
              lstPlans = new List<IPlanRegion>();
              eRegions[ele] = lstPlans;
            }

            // Each region is listed once per elevation, even when several of its lines come from
            // that elevation.
            if (!lstPlans.Contains(pr))
              lstPlans.Add(pr);
          }
        }
      }

      // Compared after the floor update. For example, a floor still having 3 regions after the
      // removal counts as failure.
      int oldCount = floor.PlanRegions.Count;

      foreach (KeyValuePair<IElevation, List<IPlanRegion>> kv in eRegions)
      {
        if (kv.Value.Count > 1)
        {
          sharedEles.Add(kv.Key);
        }
        else
        {
          singleEles.Add(kv.Key);
          room.RemoveElevation(kv.Key);
        }
      }

      //Need update
      if (singleEles.Count > 0)
      {
        // The floor is updated only when elevations were removed, since only then can its regions
        // change.
        floor.Update(false);
        if (oldCount == floor.PlanRegions.Count)
          return false;
      }

      // Nulls are passed because the simple step does not use the lists.
      PreprocessSplitRoomSimple(room, floor, null, null);

      return true;
    }

    #endregion

    #region Product

    #region IMultiProduct

    #endregion

    #region ITileProdct
    #endregion

    #endregion

    #region Cut
    /// <summary>
    /// Command wrapper around SetFirstCutFun that always commits.
    /// </summary>
    public static void SetFirstCut(ICut cut, bool isFirst)
    {
      if (cut == null || cut.Model == null)
        return;

      IModel model = cut.Model;

      using (model.CommandMgr.Start())
      {
        SetFirstCutFun(cut, isFirst);

        model.CommandMgr.Commit();
      }
    }

    /// <summary>
    /// Marks or unmarks a first cut without opening a command. Setting one lets the region's
    /// AutoSetFirstCut decide and report whether anything changed. Unsetting acts only when the cut
    /// is currently first, and then also clears AutoOptimizeSeam. Any change marks the area
    /// assignment's usage of the surface product dirty.
    /// </summary>
    public static void SetFirstCutFun(ICut cut, bool isFirst)
    {
      if (cut == null || cut.Model == null)
        return;

      IPlanRegion pr = cut.PlanRegion;
      bool needUpdate = false;
      if (isFirst)
      {
        needUpdate = pr.AutoSetFirstCut(cut);
      }
      else if(cut.IsFirstCut)
      {
        needUpdate = true;
        cut.IsFirstCut = false;
        pr.AutoOptimizeSeam = false;
      }

      if (needUpdate && pr.AreaAssignment != null)
        pr.AreaAssignment.NotifyUsageDirty(pr.SurfaceProduct, false);
    }

    /// <summary>
    /// Clears the first-cut flag on every cut of the region. AutoOptimizeSeam is cleared and usage
    /// is marked dirty only when at least one cut was set, so a region with no first cut stays
    /// untouched apart from the flag writes.
    /// </summary>
    public static void ClearFirstCutFun(IPlanRegion pr)
    {
      if (pr == null)
        return;

      bool needUpdate = false;

      foreach (ICut cut in pr.Cuts)
      {
        if (cut.IsFirstCut)
          needUpdate = true;

        cut.IsFirstCut = false;
      }

      if (needUpdate)
        pr.AutoOptimizeSeam = false;

      if (needUpdate && pr.AreaAssignment != null)
        pr.AreaAssignment.NotifyUsageDirty(pr.SurfaceProduct, false);
    }
    #endregion

    #region Floor
    /// <summary>
    /// Door callback for ShapeCmds.MergeRooms. It returns true and does nothing with the doors.
    /// </summary>
    public static bool FepProcessDoors(IFloor newFloor, IList<IDoor> oldDoors)
    {
      return true;
    }

    #endregion

    #region Door/Window
    #endregion

    #region MergeRooms
    /// <summary>
    /// Both overloads pass FepProcessDoors to the shared merge routine.
    /// </summary>
    public static bool MergeRooms(IRoom lhs, IRoom rhs)
    {
      return ShapeCmds.MergeRooms(lhs, rhs, FepProcessDoors);
    }

    public static bool MergeRooms(IList<IRoom> rms)
    {
      return ShapeCmds.MergeRooms(rms, FepProcessDoors);
    }
    #endregion

    #region BatchProcess


    /// <summary>
    /// Removes products and predefined paths while change notifications are deferred until the
    /// using block ends. With removeTiling on an IFepModel, each tile product also brings in the
    /// tile-pattern parents that use it. Products are ordered with ProdTopoCmper before removal,
    /// and for an IFepModel each one is also removed as a multi product, tile pattern and tile
    /// replacer.
    /// </summary>
    public static void RemoveFromProductCollection(IProductCollection pc,
      List<IProduct> prods, List<String> paths, bool removeAddon, bool removeTiling)
    {
      if (pc == null)
        return;

      using (pc.DeferCollectionChanged())
      {
        if (prods != null)
        {
          // Copied so the caller's list stays unchanged while parents are appended.
          List<IProduct> prods2 = new List<IProduct>(prods);

          if (removeTiling && pc is IFepModel)
          {
            IFepModel fepDB = pc as IFepModel;

            foreach (IProduct prod in prods)
            {
              ITileProduct tl = prod as ITileProduct;
              if (tl == null)
                continue;

              foreach (IProduct pgon in fepDB.GetTilePatternParents(tl))
              {
                // The Contains check adds a parent shared by several tiles only once.
                if (!prods2.Contains(pgon))
                  prods2.Add(pgon);
              }
            }
          }

          // ProdTopoCmper defines only a partial order, since unrelated products compare as 0, so
          // a topological sort is used instead of List.Sort.
          GeoApiTopoSort.SortOnList(prods2, ProdTopoCmper);

          for (int i = 0; i < prods2.Count; ++i)
          {
            IProduct prod = prods2[i];

            pc.RemoveProduct(prod, removeAddon);

            IFepModel fepModel = pc as IFepModel;

            if (fepModel != null)
            {
              // Each as-cast yields null when prod is not that kind of product.
              fepModel.RemoveMultiProduct(prod as IMultiProduct);

              fepModel.RemoveTilePattern(prod as ITilePattern);

              fepModel.RemoveTileReplacer(prod as ITileProduct);
            }
          }
        }

        if (paths != null)
        {
          for (int i = 0; i < paths.Count; ++i)
          {
            String strPath = paths[i];
            pc.RemovePredefinedPath(strPath);
          }
        }
      }
    }

    /// <summary>
    /// Returns 1 when lhs is a sub-product of rhs, -1 for the reverse, and 0 when neither contains
    /// the other.
    /// </summary>
    private static int ProdTopoCmper(IProduct lhs, IProduct rhs)
    {
      if (ProductBase.IsSubof(lhs, rhs))
        return 1;

      if (ProductBase.IsSubof(rhs, lhs))
        return -1;

      return 0;
    }
    #endregion

    #region Model
    /// <summary>
    /// Deletes a non-top-level shape through the owner that holds it and returns the owner or
    /// neighbour that remains. The command commits when a shape is returned and is canceled
    /// otherwise. Top-level shapes and shapes without a model return null.
    /// </summary>
    public static IShape DeleteByChildShape(IShape shape)
    {
      if (shape == null || shape is ITopLevelShape)
        return null;

      IModel model = shape.Model;
      if (model == null)
        return null;

      IShape retShape = null;

      using (model.CommandMgr.Start())
      {
        if (shape.ShapeType == ShapeType.WallSection)
        {
          IWallSection wSec = shape as IWallSection;
          // Deleting a wall section marks its floor line as missing a wall instead of removing
          // geometry, and the owning prism is returned.
          ShapeCmds.SetMissingWallFun(wSec.FloorLine, true);
          retShape = Gartatec.Fep.Model.Shape.GetParentShape<IPrism>(wSec);
        }
        else if (shape.ShapeType == ShapeType.Door
          || shape.ShapeType == ShapeType.Window)
        {
          IWallUnit wu = shape as IWallUnit;

          // Doors and windows are removed from their room, and the layer then refreshes its doors
          // and windows.
          IRoom oRoom = Gartatec.Fep.Model.Shape.GetParentShape(wu, ShapeType.Room) as IRoom;

          if (oRoom != null)
          {
            oRoom.RemoveWallUnit(wu);

            ILayer ownerLayer = oRoom.Parent as ILayer;
            if (ownerLayer != null)
              ownerLayer.UpdateDoorWindow(true);

            retShape = oRoom;
          }
        }
        else if (shape.ShapeType == ShapeType.PolyLine)
        {
          IPolyLine poly = shape as IPolyLine;

          IAnnotationArea ann = poly.Parent as IAnnotationArea;
          if (ann != null)
          {
            ann.PolyLines.Remove(poly);
            retShape = ann;
          }
        }
        else if (shape.ShapeType == ShapeType.SegmentLine)
        {
          ISegmentLine seg = shape as ISegmentLine;

          IPolyLine poly = Gartatec.Fep.Model.Shape.GetParentShape<IPolyLine>(seg);

          // With three segments, deleting index 0 removes it and returns the new first segment.
          // Deleting index 2 returns the new last segment. Deleting index 1, or the only segment,
          // removes the whole polyline from its annotation area.
          int ind = poly.Segments.IndexOf(seg);

          //first and last, and the whole polyline has more than one.
          if (poly.Segments.Count > 1 && (ind == 0 || ind == poly.Segments.Count - 1))
          {
            poly.Segments.Remove(seg);
            poly.UpdateLabelPos();
            retShape = poly.Segments[(ind == 0) ? 0 : poly.Segments.Count - 1];
          }
          else
          {
            IAnnotationArea ann = Gartatec.Fep.Model.Shape.GetParentShape<IAnnotationArea>(poly);
            if (ann != null)
            {
              ann.PolyLines.Remove(poly);
              retShape = ann;
            }
          }
        }
        else
        {
          bool isDone = false;

          // Annotation kinds are detached from their parent, and that parent becomes the result.
          if (shape.ShapeType == ShapeType.Markup
                      || shape.ShapeType == ShapeType.Dimensioning
                      || shape.ShapeType == ShapeType.Note
                      || shape.ShapeType == ShapeType.Handwriting
                      || shape.ShapeType == ShapeType.Highlighter)
          {
            IAnnotation retIA = shape as IAnnotation;
            IAnnotationArea retIAG = retIA == null ? null : retIA.Parent as IAnnotationArea;
            bool isOk = Shape.RemoveAnnotationFromParent(retIA);

            retShape = retIAG;
          }

          // These checks are separate ifs, and isDone is set only by the plan-region branch below.
          if (shape.ShapeType == ShapeType.Extended
            && shape is IPlanCount)
          {
            IPlanCount count = shape as IPlanCount;
            IPlanArea area = count.Parent as IPlanArea;

            bool retBool = area.PlanCounts.Remove(count);
            retShape = area;
          }

          if (shape.ShapeType == ShapeType.Extended
            && shape is IPlanRegion)
          {
            IPlanRegion pr = shape as IPlanRegion;

            IPlanArea pa = pr.Parent as IPlanArea;

            // A click on an inactive region created by a divider resolves to the nearest earlier
            // active region; see GetPlanRegionToDelete.
            IPlanRegion retPR = GetPlanRegionToDelete(pr);

            if (pa != null && retPR != null)
            {
              pa.PlanRegions.Remove(retPR);
              pa.UpdatePlanRegions();

              IPrism ownerP = Gartatec.Fep.Model.Shape.GetParentShape<IPrism>(pa);
              if (ownerP != null)
                ownerP.UpdateWall(false, true);

              retShape = pa;
              isDone = true;
            }
          }

          if (!isDone)
          {
            // The elevation is either the shape itself or the elevation whose floor contains the
            // shape. In the second case the whole elevation is removed from the prism that owns
            // its deck.
            IElevation oldEle = shape.ShapeType == ShapeType.Elevation ?
              shape as IElevation : null;

            if (oldEle == null)
            {
              IFloor oldFloor = Gartatec.Fep.Model.Shape.GetParentShape(shape,
                  ShapeType.Floor) as IFloor;

              if (oldFloor != null
                && oldFloor.Parent != null && oldFloor.Parent.ShapeType == ShapeType.Elevation)
                oldEle = oldFloor.Parent as IElevation;
            }

            if (oldEle != null)
            {
              IAreaShape baseFloor = oldEle.Deck;

              IPrism oldPrism = baseFloor == null ? null : baseFloor.Parent as IPrism;
              if (oldPrism != null)
              {
                oldPrism.RemoveElevation(oldEle);

                // A deck supporting delayed updates is refreshed at once. Walls are flagged first
                // so their holes are recomputed in that update.
                IDelayUpdate dlyUpdate = baseFloor as IDelayUpdate;
                if (dlyUpdate != null)
                {
                  IWall oWall = dlyUpdate as IWall;
                  if (oWall != null)
                    oWall.NeedUpdateHole = true;
                  dlyUpdate.Update(true);
                }

                retShape = oldPrism;
              }
            }
          }
        }

        // A null result means nothing was removed, so the command is canceled.
        if (retShape != null)
        {
          model.CommandMgr.Commit();
        }
        else
        {
          model.CommandMgr.Cancel();
        }

        return retShape;
      }
    }

    /// <summary>
    /// A region with an active plan line is returned as itself. A region with a line lacking a
    /// source floor line searches backward for the nearest earlier active region. For regions [A
    /// active, B inactive, C from a divider], C resolves to A. Any other region gives null.
    /// </summary>
    private static IPlanRegion GetPlanRegionToDelete(IPlanRegion pr)
    {
      if (pr == null)
        return null;

      IPlanArea pa = pr.Parent as IPlanArea;
      if (pa == null)
        return null;

      if (IsPlanRegionActive(pr))
        return pr;

      if (IsPlanRegionFromDivider(pr))
      {
        for (int i = pa.PlanRegions.IndexOf(pr) - 1; i >= 0; i--)
        {
          IPlanRegion prTmp = pa.PlanRegions[i];

          if (IsPlanRegionActive(prTmp))
            return prTmp;
        }
      }

      return null;
    }

    /// <summary>
    /// True when any plan line is active; HasActivePlanline applies the same rule.
    /// </summary>
    private static bool IsPlanRegionActive(IPlanRegion pr)
    {
      if (pr == null)
        return false;

      foreach (IPlanLine pl in pr.PlanLines)
      {
        if (pl.IsActive)
          return true;
      }

      return false;
    }

    /// <summary>
    /// True when any plan line has no source floor line.
    /// </summary>
    private static bool IsPlanRegionFromDivider(IPlanRegion pr)
    {
      if (pr == null)
        return false;


      foreach (IPlanLine pl in pr.PlanLines)
      {
        if (pl.SourceLine == null)
          return true;
      }

      return false;
    }

    #endregion



    #region New New

    #region Delete Room/Ceiling
    /// <summary>
    /// Removes every given shape from the layer of the first one, in one command. The other shapes'
    /// own parents are not checked.
    /// </summary>
    public static bool DeleteTopLevelShapes(IList<ITopLevelShape> tops)
    {
      if (tops == null || tops.Count == 0)
        return false;

      ILayer layer = tops[0].Parent as ILayer;
      if (layer == null)
        return false;

      IModel model = layer.Model;
      if (model == null)
        return false;

      using (model.CommandMgr.Start())
      {
        for (int i = 0; i < tops.Count; ++i)
        {
          layer.RemoveTopLevel(tops[i]);
        }

        model.CommandMgr.Commit();
      }

      return true;
    }
    #endregion

    #region DivideByTileReplacement
    /// <summary>
    /// Splits a region into one region per merged group of replaced tiles, plus regions for the
    /// area left over. Tile positions are grouped by replacement key. Each group's grouted tile
    /// outlines are moved into region space and merged, and each merged polygon gets the replacing
    /// pattern, turned by the key's symmetry angle. The rest of the outline keeps the original
    /// profile. retPrs is filled either way, but the regions are not placed in the model;
    /// ReplacePlanRegionCmd does that.
    /// </summary>
    public static bool DivideByTileReplacement(IPlanRegion pr,
      List<IPlanRegion> retPrs)
    {
      IAssignment ag = pr == null ? null : pr.AreaAssignment;
      ITilePattern tp = ag == null ? null : ag.TilePattern;
      IFepModel model = pr == null ? null : pr.Model as IFepModel;

      if (ag == null || tp == null || model == null || retPrs == null)
        return false;

      retPrs.Clear();

      //1. Go thru group all matched TileUnits by (Tile,TileSymRotationInd)
      Dictionary<TileSymRotationInd, List<TilePosition>> matchMap =
        new Dictionary<TileSymRotationInd, List<TilePosition>>();

      // For example, three positions mapped to key K1 and one mapped to K2 give two groups.
      foreach (KeyValuePair<TilePosition, TileSymRotationInd> kv in ag.TileReplacement)
      {
        List<TilePosition> lstTilePosList;
        matchMap.TryGetValue(kv.Value, out lstTilePosList);
        if (lstTilePosList == null)
        {
          lstTilePosList = new List<TilePosition>();
          matchMap[kv.Value] = lstTilePosList;
        }

        lstTilePosList.Add(kv.Key);
      }

      //product cache to keep only one duplicated product.
      Dictionary<ITileProduct, ITilePattern> oldNewMap =
        new Dictionary<ITileProduct, ITilePattern>();

      //Poly2dInfo used to cache all pr's grouted poly-outline
      Poly2dInfo matchedPIF = null;

      //2. For all groups (Tile, TileSymRotationInd, List<TileUnit>
      foreach (KeyValuePair<TileSymRotationInd, List<TilePosition>> kv in matchMap)
      {
        // Receives the outline of every tile in this group, transformed into region space.
        List<Polygon2dObj> polys = new List<Polygon2dObj>();

        //2.1. Fetch pair<TileUnit,TileTransform>
        //     -> calculate Tile2LogicalMatrix  -> update polygon
        foreach (TilePosition tilePos in kv.Value)
        {
          // The matrix maps tile-unit coordinates into the region's logical space, using its
          // pattern origin, layout direction and the two position values.
          ITileUnit tu = tp.GetTileUnit(tilePos.UnitIndex);
          Matrix2d matTile2L = tp.GetMatrixToLogical(pr.PatternPos, pr.LayoutDirection,
            tilePos.Position1, tilePos.Position2);

          Polygon2dObj pTmp = tu.GroutedPolygon;
          pTmp.Transform(matTile2L);
          polys.Add(pTmp);
        }

        //2.2. Get the replacing tile pattern for the group
        ITilePattern retIPatf = null;
        // oldNewMap makes each distinct tile fetch its pattern once across all rotation groups. An
        // invalid pattern is cached as null, so later groups with that tile also get null.
        if (kv.Key.Tile != null && !oldNewMap.TryGetValue(kv.Key.Tile, out retIPatf))
        {
          retIPatf = model.GetProductForAssignment(kv.Key.Tile, null) as ITilePattern;
          if (retIPatf != null)
          {
            // The replacing pattern uses the original grout, and it is dropped if it is not valid.
            retIPatf.GroutWidth = tp.GroutWidth;
            retIPatf.GroutProduct = tp.GroutProduct;

            retIPatf = retIPatf.IsValid ? retIPatf : null;
          }

          oldNewMap[kv.Key.Tile] = retIPatf;
        }

        //PolyInfo -> Region Union -> add inner-polygon list
        List<Polygon2dObj> rets = GeoApiPoly.MergePolygons(polys, true, false, true);

        // Each merged polygon becomes a region with the original products. It then gets the
        // replacing pattern added, or the original pattern removed when there is no replacement.
        foreach (Polygon2dObj pgon in rets)
        {
          IPlanRegion retIPlan = FepShapeFactory.Instance.CreatePlanRegion(pgon, false);
          retIPlan.SetPatternPos(pr.PatternPos, false);
          retIPlan.LayoutDirection = pr.LayoutDirection + kv.Key.SymRotationAngle;
          retIPlan.AreaAssignment.CopyProductsFrom(pr.AreaAssignment);
          if (retIPatf != null)
            retIPlan.AreaAssignment.Assign(retIPatf, true);
          else
            retIPlan.AreaAssignment.RemoveProduct(tp);

          retPrs.Add(retIPlan);
        }

        // matchedPIF starts as null and accumulates the merged outlines of every group.
        matchedPIF += Poly2dInfo.GetPolyInfo(rets);
      }

      //3. For other polygon in source PolyInfo(-matchedsPIF),
      //   -> create new PlanRegion with the source assignment profile
      Poly2dInfo unmatchInd = pr.GeoRegion.PolyInfo - matchedPIF;

      // What is left after subtracting all matched outlines keeps the source region's whole
      // assignment profile.
      foreach (Polygon2dObj pgon in unmatchInd.SourcePolygon2dObjs)
      {
        IPlanRegion retIPlan = FepShapeFactory.Instance.CreatePlanRegion(pgon, false);
        retIPlan.CopyAssignProfile(pr);
        retPrs.Add(retIPlan);
      }

      // A single region means nothing was divided.
      return retPrs.Count > 1;
    }

    /// <summary>
    /// Replaces pr in its area with newPrs. Every region is inserted at pr's old index, so the list
    /// ends up reversed: with pr at index 1 and newPrs [X, Y, Z], the area holds Z, Y, X from index
    /// 1. Active plan lines are updated per region before the area refresh.
    /// </summary>
    public static void ReplacePlanRegionCmd(IPlanRegion pr, List<IPlanRegion> newPrs)
    {
      IModel model = pr == null ? null : pr.Model;

      if (model == null || newPrs == null)
        return;

      IPlanArea pa = pr.Parent as IPlanArea;
      if (pa == null)
        return;

      using (model.CommandMgr.Start())
      {
        int index = pa.PlanRegions.IndexOf(pr);

        pa.PlanRegions.Remove(pr);

        foreach (IPlanRegion p in newPrs)
        {
          pa.PlanRegions.Insert(index, p);

          PlanAreaUpdater.UpdateActivePlanLines(p);
        }

        pa.UpdatePlanRegions();

        model.CommandMgr.Commit();
      }
    }
    #endregion

    #region Divider
    /// <summary>
    /// Adds border bands of the given widths around each room's floor as new plan regions. Each
    /// band offsets from the inner outline left by the band before it. It needs a model, at least
    /// one room, a positive first width, and at least one of roomBorder or holeBorder. Rooms that
    /// yield no usable polygon keep their existing dividers. All rooms share one committed command.
    /// </summary>
    public static bool SetBorder(IFepModel model, IProductDatabase curPdb, List<IRoom> rooms,
      IList<KeyValuePair<double, IProduct>> borders, 
      bool miterCut, bool layInward, bool roomBorder, bool holeBorder)
    {

      // Only the first width is checked here.
      if (model == null || rooms.Count == 0 || borders.Count < 1
        || GeoMath.AreGeoLessOrEqual(borders[0].Key, 0)
        || (!roomBorder && !holeBorder))
        return false;

      // Laying inward depends on the per-edge pieces, which exist only with miterCut.
      if (!miterCut)
        layInward = false;

      using (model.CommandMgr.Start())
      {
        //Assign product to Database
        Dictionary<IProduct, IProduct> prodMap
          = new Dictionary<IProduct, IProduct>();

        // Each distinct non-null product is converted to the model's product once. Null products
        // are skipped and later map to null.
        foreach (KeyValuePair<double, IProduct> kv in borders)
        {
          IProduct prod = kv.Value;
          if(prod != null && !prodMap.ContainsKey(prod))
            prodMap[kv.Value] = model.GetProductForAssignment(kv.Value, curPdb);
        }

        foreach (IRoom room in rooms)
        {
          IPlanArea oldFloor = room.Floor as IPlanArea;

          if (oldFloor == null)
            continue;

          List<Polygon2dObj> retPolys = new List<Polygon2dObj>();
          List<Polygon2dObj> inPolys = new List<Polygon2dObj>();
          // The first band offsets from the floor outline. Each later band starts from the inner
          // polygons of the previous one.
          inPolys.Add(oldFloor.GeoRegion);

          Dictionary<Polygon2dObj, IProduct> pgMap
            = new Dictionary<Polygon2dObj,IProduct>();

          foreach (KeyValuePair<double, IProduct> kv in borders)
          {
            double width = kv.Key;
            IProduct prod = kv.Value == null ? null : prodMap[kv.Value];

            List<Polygon2dObj> inPolys2 = new List<Polygon2dObj>();

            foreach (Polygon2dObj inPoly in inPolys)
            {
              GeometryLib.Skeleton.Skeleton skt
                = new GeometryLib.Skeleton.Skeleton(inPoly, true, 45.0);

              // A new weight object is made per outline, because the outer/hole test depends on
              // that outline's lines.
              skt.GetOffsetWeightObj = new SetBorderGetWeight(inPoly, roomBorder, holeBorder);

              skt.Process(width);

              // With miterCut, GetBrokenBorder yields one piece per edge, with the source edge in
              // Data, and GetOffset yields the inner area for the next band.
              if (miterCut)
              {
                skt.GetBrokenBorder(retPolys);
                skt.GetOffset(inPolys2);

                // Runs only while no piece has a product yet, in practice during the first band.
                // Each piece along an existing wall is merged with the regions of its doors and
                // windows that count toward floor area, so the border reaches into the openings.
                // The merged piece is kept only when the merge gives exactly one polygon.
                if (pgMap.Count == 0)
                {
                  for (int i = 0; i < retPolys.Count; ++i)
                  {
                    IFloorLine flLine = retPolys[i].Data as IFloorLine;

                    // Pieces that are not floor lines, that have a missing wall, or whose edge
                    // weight is zero are skipped.
                    if (!(flLine != null &&!flLine.MissingWall)
                      || GeoMath.AreGeoLessOrEqual(skt.GetOffsetWeightObj.GetOffsetWeight(flLine.GeoLine),0))
                      continue;

                    List<Polygon2dObj> lstAvoidWallRgn = new List<Polygon2dObj>();
                    foreach (IWallUnit wu in flLine.OwnWallUnits)
                    {
                      if(!wu.IgnoreFloorArea)
                        lstAvoidWallRgn.Add(wu.GeoRegion);
                    }
                    foreach (IWallUnit wu in flLine.DockWallUnits)
                    {
                      if (!wu.IgnoreFloorArea)
                        lstAvoidWallRgn.Add(wu.GeoRegion);
                    }

                    if (lstAvoidWallRgn.Count == 0)
                      continue;

                    lstAvoidWallRgn.Add(retPolys[i]);

                    lstAvoidWallRgn = GeoApiPoly.MergePolygons(lstAvoidWallRgn, true, false, true);

                    if (lstAvoidWallRgn.Count == 1)
                      retPolys[i] = lstAvoidWallRgn[0];
                  }
                }
              }
              else
              {
                // Without miterCut, each offset polygon is both a result and an input to the next
                // band.
                List<Polygon2dObj> tmpPs = new List<Polygon2dObj>();
                skt.GetOffset(tmpPs);
                retPolys.AddRange(tmpPs);
                inPolys2.AddRange(tmpPs);
              }

              // retPolys grows across bands, so the check keeps each piece mapped to the product
              // of the band that first produced it.
              foreach (Polygon2dObj pl in retPolys)
              {
                if (!pgMap.ContainsKey(pl))
                  pgMap[pl] = prod;
              }


            }

            inPolys.Clear();
            inPolys.AddRange(inPolys2);
          }

          for (int i = 0; i < retPolys.Count; i++)
          {
            // Drops pieces whose signed area is below 1, which includes reversed ones. The index
            // is decremented so the item that moves into slot i is checked too.
            if (retPolys[i].SignedArea < 1)
            {
              retPolys.RemoveAt(i);
              i--;
            }
          }

          if (retPolys.Count == 0)
            continue;

          // Existing dividers are removed only now that there is something to replace them with.
          RemoveAllDividers(oldFloor);

          //Seperate Polygon2dObj and RegionObj
          List<KeyValuePair<Polygon2dObj, IProduct>> plPgs
            = new List<KeyValuePair<Polygon2dObj, IProduct>>();

          List<KeyValuePair<Polygon2dObj, IProduct>> plHoles
            = new List<KeyValuePair<Polygon2dObj, IProduct>>();

          // A region polygon contributes its frame, and each of its holes reversed into an outline
          // of its own, all with the same product.
          foreach (Polygon2dObj poly in retPolys)
          {
            Region2dObj region = poly as Region2dObj;
            IProduct prod = pgMap[poly];
            if (region == null)
            {
              plPgs.Add(new KeyValuePair<Polygon2dObj, IProduct>(poly, prod));
            }
            else
            {
              plPgs.Add(new KeyValuePair<Polygon2dObj, IProduct>(region.Frame, prod));

              for (int i = 0; i < region.HoleCount; ++i)
              {
                Polygon2dObj holeP = region.GetHole(i);

                holeP.ReverseDirection();

                plHoles.Add(new KeyValuePair<Polygon2dObj, IProduct>(holeP, prod));
              }
            }
          }

          foreach (KeyValuePair<Polygon2dObj,IProduct> kvp in plPgs)
          {
            AddPlanRegion(oldFloor, kvp.Key, kvp.Value, miterCut, layInward, false);
          }

          // Holes are added last, in the reverse of the order they were collected.
          for (int i = plHoles.Count - 1; i >= 0; i--)
          {
            KeyValuePair<Polygon2dObj,IProduct> kvp = plHoles[i];

            AddPlanRegion(oldFloor, kvp.Key, kvp.Value, miterCut, layInward, true);
          }

          oldFloor.UpdatePlanRegions();
        }

        model.CommandMgr.Commit();
      }

      return true;
    }

    /// <summary>
    /// Chooses between per-edge regions with a fixed layout direction and nested regions that trade
    /// products with the first region.
    /// </summary>
    private static void AddPlanRegion(IPlanArea pa, Polygon2dObj retPoly, IProduct prod,
      bool miterCut, bool layInward, bool hole)
    {
      if (miterCut)
        AddPlanRegionWithMiterCut(pa, retPoly, prod, layInward);
      else
        AddPlanRegionWithoutMiterCut(pa, retPoly, prod, hole);
    }

    /// <summary>
    /// Creates a region with prod and adds it to the area. When the polygon's Data holds its source
    /// edge, the layout direction follows that edge, turned left for inward laying, and automatic
    /// direction is turned off.
    /// </summary>
    private static void AddPlanRegionWithMiterCut(IPlanArea pa, Polygon2dObj retPoly, IProduct prod,
      bool layInward)
    {
      IPlanRegion retIPlan = FepShapeFactory.Instance.CreatePlanRegion(retPoly, false);
      retIPlan.AreaAssignment.Assign(prod, true);

      pa.AddPlanRegion(retIPlan);

      Line2dObj lineS = retPoly.Data as Line2dObj;
      if (lineS != null)
      {
        Vector2d vt2L = lineS.To - lineS.From;

        if (layInward)
          vt2L.TurnLeft();

        retIPlan.LayoutDirection = vt2L.Angle;
        retIPlan.AutoLayoutDir = false;
      }
    }

    /// <summary>
    /// A hole outline simply gets prod. Any other new region takes over the products of the area's
    /// first region, and that first region is given prod instead and then switched to project
    /// products. For example, with region 0 holding product P and a border product B, the new
    /// region gets P and region 0 gets B.
    /// </summary>
    private static void AddPlanRegionWithoutMiterCut(IPlanArea pa, Polygon2dObj retPoly, IProduct prod,
      bool hole)
    {
      IPlanRegion retIPlan = FepShapeFactory.Instance.CreatePlanRegion(retPoly, false);

      if (hole)
      {
        retIPlan.AreaAssignment.Assign(prod, true);
      }
      else
      {
        if (pa.PlanRegions.Count > 0)
        {
          IPlanRegion topPlan = pa.PlanRegions[0];

          foreach (IProduct kvp in topPlan.AreaAssignment.Products)
            retIPlan.AreaAssignment.Assign(kvp, true);

          topPlan.AreaAssignment.ClearProducts();

          topPlan.AreaAssignment.Assign(prod, true);

          IFepModel retIFM = topPlan.Model as IFepModel;

          if (retIFM != null)
            retIFM.ReplaceWithProjectProducts(topPlan);
        }
      }

      pa.AddPlanRegion(retIPlan);
    }

    /// <summary>
    /// Removes dividers from every area in one committed command.
    /// </summary>
    public static bool RemoveAllDividersCmd(IModel model, IList<IPlanArea> pas)
    {
      if (model == null || pas == null || pas.Count == 0)
        return false;

      using (model.CommandMgr.Start())
      {
        foreach (IPlanArea pa in pas)
        {
          RemoveAllDividers(pa);
        }

        model.CommandMgr.Commit();
      }

      return true;
    }
    /// <summary>
    /// Treats every region with an active plan line as a divider and removes it. Walking backward
    /// keeps RemoveAt from shifting regions not yet visited. The area is refreshed only when
    /// something was removed.
    /// </summary>
    private static bool RemoveAllDividers(IPlanArea pa)
    {
      if (pa == null)
        return false;

      bool hasDivider = false;
      for (int i = pa.PlanRegions.Count - 1; i >= 0; i--)
      {
        IPlanRegion pr = pa.PlanRegions[i];

        if (!HasActivePlanline(pr))
          continue;

        pa.PlanRegions.RemoveAt(i);
        hasDivider = true;
      }

      if (!hasDivider)
        return false;

      pa.UpdatePlanRegions();

      return true;
    }

    /// <summary>
    /// True when any plan line of the region is active.
    /// </summary>
    private static bool HasActivePlanline(IPlanRegion pr)
    {
      if (pr == null)
        return false;

      foreach (IPlanLine pl in pr.PlanLines)
      {
        if (pl.IsActive)
          return true;
      }

      return false;
    }

    /// <summary>
    /// True when any region of the area passes HasActivePlanline.
    /// </summary>
    public static bool HasDividers(IPlanArea pa)
    {
      if (pa == null)
        return false;

      for(int i=0; i < pa.PlanRegions.Count; i++)
      {
        if (HasActivePlanline(pa.PlanRegions[i]))
          return true;
      }

      return false;
    }
    #endregion

    #region CreateStageCmd
    /// <summary>
    /// Builds steps by offsetting the floor outline along the chosen lines only, one tread width
    /// per step, for up to count steps. Each step is an elevation of riseHeight stacked on the step
    /// before it. A prism that is not top-level may only go up while shrinking. It returns false
    /// when no step fits. The rise and tread products are then assigned to the new regions.
    /// </summary>
    public static bool CreateStageCmd(IPrism prism,
      IList<IFloorLine> lines, bool expanding, bool goingUp,
      double riseHeight, double treadWidth, int count,
      IAssignment agRise, IAssignment agTread)
    {
      if (prism == null || lines == null || lines.Count == 0
        || count <= 0 || GeoMath.AreGeoLessOrEqual(riseHeight, 0)
        || GeoMath.AreGeoLessOrEqual(treadWidth, 0))
        return false;

      if (!(prism is ITopLevelShape) && (!goingUp || expanding))
        return false;

      IModel model = prism.Model;

      if (model == null)
        return false;

      List<Poly2dInfo> lstPIF = new List<Poly2dInfo>();

      Polygon2dObj bottomPgon = prism.Floor.GeoRegion;

      lstPIF.Add(bottomPgon.PolyInfo);

      // Heights start at a top elevation's wall height, or at 0 for other prisms, and minHeight
      // records the lowest step reached.
      double curHeight = (prism is ITopElevation) ?
        (prism as ITopElevation).MaxWallHeight : 0;
      double minHeight = curHeight;

      // With expanding, the inward flag is false, so the skeleton grows the outline.
      GeometryLib.Skeleton.Skeleton skt
            = new GeometryLib.Skeleton.Skeleton(prism.Floor.GeoRegion, (!expanding), 45.0);

      skt.GetOffsetWeightFunc = delegate(Line2dObj fl)
      {
        // Weight 1 moves only the chosen edges; every other edge stays in place.
        return (lines.Contains(fl as IFloorLine)) ? 1 : 0;
      };

      for (int i = 0; i < count; ++i)
      {
        // Offsets are measured from the original outline, not added step by step. For example, a
        // tread of 0.3 and count 3 process 0.3, 0.6 and 0.9.
        double distSet =(i+1) * treadWidth;
        skt.Process(distSet);

        // A processed distance shorter than requested means the outline ran out before this step,
        // so the loop ends.
        if (skt.DistanceProcessed == null
          || GeoMath.AreGeoLess(skt.DistanceProcessed.Value, distSet))
        {
          break;
        }

        List<Polygon2dObj> polys = new List<Polygon2dObj>();

        skt.GetOffset(polys);

        // A step that splits into several polygons, or vanishes, also ends the loop.
        if (polys.Count != 1)
        {
          break;
        }

        Polygon2dObj polyTmp = polys[0];
        lstPIF.Add(polyTmp.PolyInfo);
        bottomPgon = polyTmp;

        // For example, starting at 0 and going down with rise 0.15 over two steps gives heights
        // -0.15 and -0.3, so minHeight is -0.3.
        double newMaxHeight = curHeight;
        if (goingUp)
          newMaxHeight += riseHeight;
        else
          newMaxHeight -= riseHeight;

        if (newMaxHeight < minHeight)
          minHeight = newMaxHeight;

        curHeight = newMaxHeight;
      }

      if (lstPIF.Count <= 1)
        return false;

      // After reversing, index 0 holds the largest outline when expanding.
      if (expanding)
        lstPIF.Reverse();

      // When expanding equals goingUp, each later outline is replaced by the ring between the
      // first outline and it, and an empty ring fails. The rings after index 0 are then reversed.
      // For shrinking downward, [O, S1, S2] becomes [O, O-S1, O-S2] and then [O, O-S2, O-S1].
      if (expanding == goingUp)
      {
        Poly2dInfo offInf = lstPIF[0];

        for (int i = 1; i < lstPIF.Count; ++i)
        {
          Poly2dInfo temp = offInf - lstPIF[i];

          if (temp.PolyLineCount == 0)
            return false;

          lstPIF[i] = temp;
        }

        lstPIF.Reverse(1, lstPIF.Count - 1);
      }

      //if Top-elevation not up, create the new base
      using (model.CommandMgr.Start())
      {
        // A room with a positive minimum height gets a new top elevation at that height as its
        // base. Otherwise the prism itself is the base at height 0, and its floor is reshaped to
        // the first outline when that outline is not the floor's own polygon.
        IPrism basePrism = prism;

        if (GeoMath.AreGeoGreater(minHeight, 0) && (prism is IRoom))
        {
          ITopElevation newTopEle
            = Shape.Factory.CreateTopElevation(prism.Floor.GeoRegion, minHeight, false);
          newTopEle.WallHeight = minHeight;
          basePrism = newTopEle;
        }
        else
        {
          minHeight = 0;
          if (!(lstPIF[0].SourcePolygon2dObjs[0] == prism.Floor.GeoRegion))
          {
            // The last entry is cloned before the floor is reshaped.
            Poly2dInfo last = lstPIF[lstPIF.Count - 1];
            lstPIF[lstPIF.Count - 1] = last.Clone(false);

            prism.Floor.UpdateByBooleanResult(lstPIF[0].SourcePolygon2dObjs[0]);
          }

          if (prism is ITopElevation)
            (prism as ITopElevation).WallHeight = minHeight;

          // A room used as the base has all of its floor lines marked as missing walls.
          if (prism is IRoom)
          {
            foreach (IFloorLine fl in (prism as IRoom).Floor.FloorLines)
              fl.MissingWall = true;
          }
        }

        List<IPrism> addedPrisms = new List<IPrism>();

        bool addBaseEle = expanding != goingUp
          && (basePrism is IElevation || basePrism is ITopElevation)
          && GeoMath.AreGeoEqual(basePrism.MaxWallHeight, 0);

        // When expanding differs from goingUp, a base elevation or top elevation with zero wall
        // height becomes the first step itself, at riseHeight. The loop below then covers one
        // outline fewer.
        if (addBaseEle)
        {
          //add base-ele's hole
          basePrism.WallHeight = riseHeight;
          addedPrisms.Add(basePrism);
        }

        List<IPrism> lastPrisms = new List<IPrism>();

        // Steps on the first level rest on the base floor. Each later level rests on the previous
        // level's prisms.
        int loopCnt = addBaseEle ? lstPIF.Count - 1 : lstPIF.Count;
        for (int i = 1; i < loopCnt; ++i)
        {
          int posLastAdd = lastPrisms.Count;
          IList<Polygon2dObj> polys = lstPIF[i].SourcePolygon2dObjs;

          for (int j = 0; j < polys.Count; ++j)
          {
            IElevation newEle =
                Gartatec.Fep.Model.Shape.Factory.CreateElevation(polys[j], riseHeight, false);

            if (i == 1)
            {
              newEle.Deck = basePrism.Floor;
              basePrism.AddElevation(newEle);
            }
            else
            {
              // The deck is matched by index, clamped to the last prism of the previous level. For
              // example, a previous level of 2 prisms and a level of 3 polygons give decks 0, 1
              // and 1.
              IPrism prismTmp = lastPrisms[System.Math.Min(j, posLastAdd - 1)];
              newEle.Deck = prismTmp.Floor;
              prismTmp.AddElevation(newEle);
            }

            lastPrisms.Add(newEle);
            addedPrisms.Add(newEle);
          }

          // Only the prisms added on this level remain as the decks for the next one.
          lastPrisms.RemoveRange(0, posLastAdd);
        }

        // A new base replaces the original prism in its layer.
        if (basePrism != prism)
        {
          ILayer retIL = prism.Parent as ILayer;

          retIL.RemoveTopLevel(prism as ITopLevelShape);

          retIL.AddTopLevel(basePrism as ITopLevelShape);
        }

        basePrism.Floor.Update(false);

        IFepModel fep = model as IFepModel;

        // Each product from both assignments is converted to the model's product once.
        Dictionary<IProduct, IProduct> dict = new Dictionary<IProduct, IProduct>();

        List<IProduct> prods = new List<IProduct>(agRise.Products);

        prods.AddRange(agTread.Products);

        foreach (IProduct prod in prods)
        {
          IProduct retProd;

          if (dict.TryGetValue(prod, out retProd))
            continue;

          retProd = fep.GetProductForAssignment(prod, null);
          dict[prod] = retProd;
        }

        foreach (IPrism prism2 in addedPrisms)
        {
          bool isBaseEle = (prism2 == basePrism);

          // Every plan region in the new prisms is visited. Regions on a wall of the original
          // floor take the rise products with an upward layout, and the rest take the tread
          // products.
          Shape.TraverseShape(prism2, delegate(IShape s)
          {
            IPlanRegion ipRet = s as IPlanRegion;
            if (ipRet == null)
              return false;

            IWall wall = Shape.IsShapeOnWall(ipRet, prism.Floor);

            // On the base step, when not expanding, wall regions whose floor line was not chosen
            // keep their assignment.
            if (wall != null && isBaseEle && (!expanding) && !lines.Contains(wall.FloorLine))
              return false;

            IAssignment ag = (wall != null) ? agRise : agTread;
            foreach (IProduct prod2 in ag.Products)
            {
              IProduct retProd2;
              dict.TryGetValue(prod2, out retProd2);
              ipRet.AreaAssignment.Assign(retProd2, true);

              if (wall != null)
                FepShape.SetLayoutDir(ipRet, Angle.Up);
            }

            return false;
          }, null);
        }

        // Done once on the base prism after all steps are assigned.
        fep.ReplaceWithProjectProducts(basePrism);

        model.CommandMgr.Commit();
      }

      return true;
    }
    #endregion

    #region FinalizeRandomPattern

    /// <summary>
    /// True when the region's surface product is a tile pattern with a randomizer.
    /// </summary>
    public static bool CanFinalizeRandomPattern(IPlanRegion pr)
    {
      if (pr == null)
        return false;

      ITilePattern tp = pr.SurfaceProduct as ITilePattern;

      if (tp == null)
        return false;

      return tp.HasRandomizer;
    }

    /// <summary>
    /// Repeats the CanFinalizeRandomPattern checks, then finalizes the region's pattern. The
    /// command commits on success and is canceled otherwise.
    /// </summary>
    public static bool FinalizeRandomPatternCmd(IPlanRegion pr)
    {
      if (pr == null)
        return false;

      ITilePattern tp = pr.SurfaceProduct as ITilePattern;

      if (tp == null || !tp.HasRandomizer)
        return false;

      IFepModel fepM = pr.Model as IFepModel;
      if (fepM == null)
        return false;

      using (fepM.CommandMgr.Start())
      {
        if (FepShape.FinalizeRandomPattern(pr))
        {
          fepM.CommandMgr.Commit();
          return true;
        }
        else
        {
          fepM.CommandMgr.Cancel();
          return false;
        }
      }
    }

    /// <summary>
    /// Finalizes the given pattern at model level, committing or canceling the same way as the
    /// region overload.
    /// </summary>
    public static bool FinalizeRandomPatternCmd(IFepModel model, ITilePattern tp)
    {
      if (model == null || tp == null || !tp.HasRandomizer)
        return false;

      using (model.CommandMgr.Start())
      {
        if (FepShape.FinalizeRandomPattern(model, tp))
        {
          model.CommandMgr.Commit();
          return true;
        }
        else
        {
          model.CommandMgr.Cancel();
          return false;
        }
      }
    }

    #endregion
    /// <summary>
    /// Gives weight 0 to edges that trace back, through their plan line, to a floor line, and to
    /// null edges. All other edges, such as dividers, get weight 1. It is stateless, so one shared
    /// instance is used.
    /// </summary>
    private class SplitRoomGetWeight : IGetOffsetWeight
    {
      public static SplitRoomGetWeight Instance = new SplitRoomGetWeight();

      public double GetOffsetWeight(Line2dObj line)
      {
        if (line == null)
          return 0;

        IPlanLine planL = line.Data as IPlanLine;

        if (planL != null && planL.SourceLine is IFloorLine)
          return 0;

        return 1;
      }
    }

    /// <summary>
    /// Decides which edges SetBorder offsets: edges of the outer outline when roomBorder is set,
    /// and edges not on it, such as holes, when holeBorder is set. For example, roomBorder true
    /// with holeBorder false moves only the outline edges.
    /// </summary>
    private class SetBorderGetWeight : IGetOffsetWeight
    {
      public SetBorderGetWeight(Polygon2dObj rgn, bool roomBorder, bool holeBorder)
      {
        _rgn = rgn;
        _roomBoder = roomBorder;
        _holeBoder = holeBorder;
      }

      private Polygon2dObj _rgn;
      private bool _roomBoder;
      private bool _holeBoder;

      public double GetOffsetWeight(Line2dObj line)
      {
        if (line == null)
          return 0;

        // Membership is tested with Contains on the outline's own Lines.
        bool isOuter = _rgn.Lines.Contains(line);

        // Since && binds tighter than ||, this reads as (outer and roomBorder) or (not outer and
        // holeBorder).
        return (isOuter && _roomBoder || !isOuter && _holeBoder) ? 1 : 0;
      }

    }
    #endregion
  }
}
