/*
 * Converts 2D floor-plan objects (rooms, top elevations and stairways) into 3D model objects, then
 * into triangulated surfaces. CreateSurfaces is the entry point: it builds an M3dRoom,
 * M3dElevation or M3dStairway for each input, passes each one to TriangulationAPIs with z-fighting
 * offsets, and joins the results in input order together with a 2D bounding rectangle of the
 * inputs. CreateRoom does most of the work: it turns mapped walls into wall sections, fills the
 * floor's contour and hole skeletons with inner and outer outlines, places doors and windows,
 * attaches elevations and indents, and finally closes each skeleton outline into a chain. Texture
 * images and leaf visibility come from protected virtual hooks; here they return null or true, so
 * a subclass must supply real values. Arcs are approximated by straight segments throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel3D.M3d;
using Gartatec.Fep.FepModel3D.M3d.Room;
using Gartatec.Fep.FepModel3D.M3d.Stairway;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.ShapeConvert;

namespace Gartatec.Fep.FepModel3D.ShapeConvert
{
  /// <summary>
  /// Holds no fields; every builder works only from its arguments and the virtual hooks, so all
  /// per-call state lives in locals.
  /// </summary>
  public class Shape3DFactory
  {
    /// <summary>
    /// Floor texture hook, also used for elevation ceilings and, through CreateIndent, for indent
    /// floors. A null return is still wrapped in an M3dBackgroundImage paired with the floor
    /// object.
    /// </summary>
    protected virtual object GetImageInFloor(IFloor floor)
    {
      return null;
    }

    /// <summary>
    /// Inner wall texture hook, also used by GetElevationEdges for elevation edge faces, where the
    /// wall passed can be null if the edge is not a floor line.
    /// </summary>
    protected virtual object GetImageInWallInner(IWall wall)
    {
      return null;
    }

    protected virtual object GetImageInWallOuter(IWall wall)
    {
      return null;
    }

    protected virtual object GetImageInDoor(IDoor door)
    {
      return null;
    }

    protected virtual object GetImageInWindow(IWindow window)
    {
      return null;
    }

    /// <summary>
    /// Fills per-step tread and rise images plus both stringer images. A step missing from either
    /// dictionary gets a null image in CreateStairway, so the empty dictionaries returned here give
    /// untextured steps.
    /// </summary>
    protected virtual void GetImageInStairway(
      IFepStairway stairway,
      out Dictionary<IStairStep, object> bmpTreads,
      out Dictionary<IStairStep, object> bmpRises,
      out object bmpStringerLhs,
      out object bmpStringerRhs)
    {
      bmpTreads = new Dictionary<IStairStep, object>();
      bmpRises = new Dictionary<IStairStep, object>();
      bmpStringerLhs = null;
      bmpStringerRhs = null;
    }

    /// <summary>
    /// Only one of the conditions for a visible door leaf: CreateRoom also hides the leaf when the
    /// door docks on the current wall or its style has no leaf, so returning true cannot force a
    /// leaf to show.
    /// </summary>
    protected virtual bool GetSystemDoorLeafVisible(IDoor door)
    {
      return true;
    }

    protected virtual bool GetSystemWindowLeafVisible(IWindow window)
    {
      return true;
    }

    /// <summary>
    /// Surfaces come out in the order rooms, then top elevations, then stairways, each group in
    /// array order. rc is computed from the 2D inputs, not from the triangulated surfaces.
    /// </summary>
    public void CreateSurfaces(
      IRoom[] m2Rooms,
      ITopElevation[] m2Elevations,
      IStairway[] m2Stairways,
      out Rect2d rc,
      out M3d.Surface[] surfaces)
    {
      // One option object is shared by every room and top elevation. The stairway offsets below
      // are separate and apply only to step rises.
      M3d.Room.ZFightingOption zFightingOption = 
        new M3d.Room.ZFightingOption()
        {
          WallInnerOffsetZ = 0.6000000238418579,
          WallOuterOffsetZ = -6.0
        };
      M3d.Stairway.ZFightingOption stairwayZFightingOption = 
        new M3d.Stairway.ZFightingOption()
        {
          StairwayStepRiseOffsetZ = 1.0
        };
      List<Surface> surfaceList = new List<Surface>();
      foreach (IRoom m2Room in m2Rooms)
      {
        M3dRoom m3dRoom = this.CreateRoom(m2Room);
        Surface[] roomSurfaces;
        TriangulationAPIs.GetRoomSurfaces(m3dRoom, zFightingOption, out roomSurfaces);
        surfaceList.AddRange((IEnumerable<Surface>) roomSurfaces);
      }
      foreach (ITopElevation m2Elevation in m2Elevations)
      {
        M3dElevation m3dElevation = this.CreateTopElevation(m2Elevation);
        Surface[] elevationSurfaces;
        TriangulationAPIs.GetElevationSurfaces(m3dElevation, zFightingOption, out elevationSurfaces);
        surfaceList.AddRange((IEnumerable<Surface>) elevationSurfaces);
      }
      foreach (IStairway m2Stairway in m2Stairways)
      {
        // The `as` cast turns a stairway that does not implement IFepStairway into null before
        // CreateStairway reads it.
        M3dStairway m3dStairway = this.CreateStairway(m2Stairway as IFepStairway);
        Surface[] stairwaySurfaces;
        TriangulationAPIs.GetStairwaySurfaces(m3dStairway, stairwayZFightingOption, out stairwaySurfaces);
        surfaceList.AddRange((IEnumerable<Surface>) stairwaySurfaces);
      }
      rc = Shape3DFactory.GetBoundingRect(m2Rooms, m2Elevations, m2Stairways);
      surfaces = surfaceList.ToArray();
    }

    private static Rect2d GetBoundingRect(
      IRoom[] m2Rooms,
      ITopElevation[] m2Elevations,
      IStairway[] m2Stairways)
    {
      // A room with a wall section frame is measured by that frame, which can extend past the
      // floor region; other rooms, and all elevations, use the floor region's bounding rectangle.
      Rect2d[] roomRects = 
        ((IEnumerable<IRoom>) m2Rooms).Select<IRoom, Rect2d>(
        (Func<IRoom, Rect2d>) (rm => rm.WallSectionFrame == null ? 
        ((IAreaShape) ((IPrism) rm).Floor).GeoRegion.BoundingRect : rm.WallSectionFrame.BoundingRect)).ToArray<Rect2d>();
      Rect2d[] elevationRects = 
        ((IEnumerable<ITopElevation>) m2Elevations).Select<ITopElevation, Rect2d>(
        (Func<ITopElevation, Rect2d>) 
        (ele => ((IAreaShape) ((IPrism) ele).Floor).GeoRegion.BoundingRect)).ToArray<Rect2d>();
      Rect2d[] stairwayRects = 
        ((IEnumerable<IStairway>) m2Stairways).Select<IStairway, Rect2d>(
        (Func<IStairway, Rect2d>) 
        (s => ((IFoldBase) s).FoldBaseRect)).ToArray<Rect2d>();
      Rect2d[] allRects = 
        ((IEnumerable<Rect2d>) roomRects).Concat<Rect2d>((IEnumerable<Rect2d>) elevationRects).Concat<Rect2d>((IEnumerable<Rect2d>) stairwayRects).ToArray<Rect2d>();
      Rect2d rect2d;
      // With no inputs at all the default Rect2d is returned instead of indexing an empty array.
      if (allRects.Length == 0)
      {
        rect2d = new Rect2d();
      }
      else
      {
        // The union is seeded with the first rectangle and grown by each rectangle in turn. For
        // example, (0,0)-(10,10) and (5,5)-(20,8) give (0,0)-(20,10).
        Rect2d rect = allRects[0];
        foreach (Rect2d rect2 in allRects)
          rect.ExpandToInclude(rect2);
        rect2d = rect;
      }
      return rect2d;
    }

    private M3dStairway CreateStairway(IFepStairway m2Stairway)
    {
      Dictionary<IStairStep, object> bmpTreads;
      Dictionary<IStairStep, object> bmpRises;
      object bmpStringerLhs;
      object bmpStringerRhs;
      // The hook is called once per stairway, before any step is built, so every step looks up its
      // images in the same dictionaries.
      this.GetImageInStairway(m2Stairway, out bmpTreads, out bmpRises, out bmpStringerLhs, out bmpStringerRhs);
      List<M3dStairwayStep> m3dStairwayStepList = new List<M3dStairwayStep>();
      foreach (IStairUnit unit in (IEnumerable<IStairUnit>) ((IStairway) m2Stairway).Units)
      {
        foreach (IStairStep step in (IEnumerable<IStairStep>) unit.Steps)
        {
          Line2D treadLine = Shape3DFactory.ConvertToLine2D(((IStairPoly) step).TreadLine as Line2dObj);
          Line2D riseLine = Shape3DFactory.ConvertToLine2D(((IStairPoly) step).RiseLine as Line2dObj);
          // A step flagged IsExtraTopRise gets no left or right up-going connection lines. Other
          // steps split arc side lines into pieces of at most 400 units.
          Line2D[] upGoingLhs = step.IsExtraTopRise ? new Line2D[0] : ((IEnumerable<IStairLine>) ((IStairPoly) step).LeftLines).SelectMany<IStairLine, Line2D>((Func<IStairLine, IEnumerable<Line2D>>) (ln => Shape3DFactory.GetStairwayStepLine(ln as Line2dObj, 400))).ToArray<Line2D>();
          Line2D[] upGoingRhs = step.IsExtraTopRise ? new Line2D[0] : ((IEnumerable<IStairLine>) ((IStairPoly) step).RightLines).SelectMany<IStairLine, Line2D>((Func<IStairLine, IEnumerable<Line2D>>) (ln => Shape3DFactory.GetStairwayStepLine(ln as Line2dObj, 400))).ToArray<Line2D>();
          // The step outline uses a finer split of at most 60 units per arc piece. Straight
          // outline lines pass through unchanged.
          Line2D[] frames = ((IEnumerable<Line2dObj>) ((IAreaShape) step).GeoRegion.Lines).SelectMany<Line2dObj, Line2D>((Func<Line2dObj, IEnumerable<Line2D>>) (line => Shape3DFactory.GetStairwayStepLine(line, 60))).ToArray<Line2D>();
          object riseImage;
          // The null checks let an override return null dictionaries; a step without an entry
          // keeps a null image, which is still wrapped below.
          if (bmpRises != null && bmpRises.ContainsKey(step))
            riseImage = bmpRises[step];
          else
            riseImage = (object) null;
          object treadImage;
          if (bmpTreads != null && bmpTreads.ContainsKey(step))
            treadImage = bmpTreads[step];
          else
            treadImage = (object) null;
          // Rise height and tread thickness come from the unit, so all steps in one unit share
          // them.
          M3dStairwayStep m3dStairwayStep = new M3dStairwayStep(treadLine, riseLine)
          {
            RiseHeight = unit.RiseHeight,
            RiseTextureImage = new M3dBackgroundImage(riseImage, (object) step),
            TreadThickness = unit.StepThickness,
            TreadTextureImage = new M3dBackgroundImage(treadImage, (object) step)
          };
          m3dStairwayStep.UpGoingConnectionLhs.AddRange((IEnumerable<Line2D>) upGoingLhs);
          m3dStairwayStep.UpGoingConnectionRhs.AddRange((IEnumerable<Line2D>) upGoingRhs);
          m3dStairwayStep.Frames.AddRange((IEnumerable<Line2D>) frames);
          m3dStairwayStepList.Add(m3dStairwayStep);
        }
      }
      // Rises are hidden only for the Fullwrap covering style. The handrail margin, height and
      // thickness are fixed values, not read from the stairway.
      M3dStairway m3dStairway = new M3dStairway()
      {
        IsTreadVisible = true,
        IsRiseVisible = (m2Stairway.CoveringStyle != StairCoveringStyle.Fullwrap),
        HandrailMargin = 120.0,
        HandrailHeight = 1000.0,
        HandrailThickness = 30.0,
        HandrailLhsTextureImage = new M3dBackgroundImage(bmpStringerLhs, ((IStairway) m2Stairway).LeftStringer),
        HandrailRhsTextureImage = new M3dBackgroundImage(bmpStringerRhs, ((IStairway) m2Stairway).RightStringer)
      };
      m3dStairway.Steps.AddRange((IEnumerable<M3dStairwayStep>) m3dStairwayStepList);
      return m3dStairway;
    }

    /// <summary>
    /// Straight lines map to one segment and arcs to several; any other line type yields an empty
    /// array and adds nothing to the step.
    /// </summary>
    private static Line2D[] GetStairwayStepLine(Line2dObj line, int arcPartMaxLength)
    {
      Line2D[] line2DArray;
      if (line is Line2dAbs)
        line2DArray = new Line2D[1]
        {
          Shape3DFactory.ConvertToLine2D(line as Line2dAbs)
        };
      else if (line is Arc2dAbs)
      {
        // Piece count is the arc length divided by the limit, truncated and at least 1. An arc of
        // length 1000 with limit 400 gives 2.5, so 2 pieces; length 300 gives 0.75, raised to 1.
        int cutCount = (int) Math.Max(1.0, line.Length / (double) arcPartMaxLength);
        line2DArray = Shape3DFactory.SplitArc(line as Arc2dAbs, cutCount);
      }
      else
        line2DArray = new Line2D[0];
      return line2DArray;
    }

    private M3dRoom CreateRoom(IRoom m2Room)
    {
      // Room wall height is the tallest wall; DefaultIfEmpty makes it 0 for a room with no walls
      // instead of throwing.
      M3dRoom m3dRoom = 
        new M3dRoom()
        {
          WallHeight = 
          ((IEnumerable<double>) ((IEnumerable<IWall>) ((IPrism) m2Room).Walls).Select<IWall, double>(
          (Func<IWall, double>) (wall => wall.Height))).DefaultIfEmpty<double>().Max<double>()
        };
      m3dRoom.Floor.FloorThickness = 10.0;
      m3dRoom.Floor.FloorInnerTextureImage = new M3dBackgroundImage(this.GetImageInFloor(((IPrism) m2Room).Floor), (object) ((IPrism) m2Room).Floor);
      int holeCount;
      Dictionary<IWall, int> wallRegionIndex;
      // wallRegionIndex maps each wall to a region index in the list built next. Index 0 is the
      // contour and indexes from 1 are the holes, so holeCount empty hole skeletons are created up
      // front.
      WallToolkit.GetWallRegionIndexes(((IPrism) m2Room).Floor, out holeCount, out wallRegionIndex);
      for (int index = 0; index < holeCount; ++index)
        m3dRoom.Floor.Holes.Add(new M3dFloorSkeleton());
      // This list holds the floor's own skeleton objects, not copies, so lines added through
      // skeletons[i] land directly in the floor's contour (i = 0) or hole i - 1.
      List<M3dFloorSkeleton> skeletons = new List<M3dFloorSkeleton>();
      skeletons.Add(m3dRoom.Floor.Contour);
      skeletons.AddRange((IEnumerable<M3dFloorSkeleton>) m3dRoom.Floor.Holes);
      // One M3dWall is added per wall map, in wallMaps order, so Walls[i] matches wallMaps[i].
      // Door, window and wall elevation placement below index Walls on that assumption, so no step
      // may add walls out of this order.
      Mapping.WallMap[] wallMaps = Mapping.MapWallsIncludeMissing(m2Room);
      List<WallToolkit.LineTransPair> collect = new List<WallToolkit.LineTransPair>();
      foreach (Mapping.WallMap innerOuterWall in wallMaps)
      {
        IWall wall = innerOuterWall.wall;
        int outerIndex = innerOuterWall.outerIndex;
        Line2dObj inner = innerOuterWall.inner;
        Line2dObj outer = innerOuterWall.outer;
        // An arc wall becomes one arc section made of several parts. Its inner and outer pieces
        // are paired by index, so both arrays need the same length.
        if (inner is Arc2dAbs)
        {
          Point2d center = ((Arc2dAbs) inner).Center;
          WallToolkit.LineTransPair[] pairs;
          WallToolkit.ConvertWallInnerOuterArc(inner as Arc2dAbs, outer as Arc2dAbs, outerIndex, innerOuterWall, out pairs);
          Line2D[] innerPieces = ((IEnumerable<WallToolkit.LineTransPair>) pairs).SelectMany<WallToolkit.LineTransPair, Line2D>((Func<WallToolkit.LineTransPair, IEnumerable<Line2D>>) (p => p.innerTarget)).ToArray<Line2D>();
          Line2D[] outerPieces = ((IEnumerable<WallToolkit.LineTransPair>) pairs).SelectMany<WallToolkit.LineTransPair, Line2D>((Func<WallToolkit.LineTransPair, IEnumerable<Line2D>>) (p => p.outerTarget)).ToArray<Line2D>();
          List<M3dWallSectionPart> m3dWallSectionPartList = new List<M3dWallSectionPart>();
          for (int index = 0; index < innerPieces.Length; ++index)
          {
            Line2D innerPiece = innerPieces[index];
            Line2D outerPiece = outerPieces[index];
            M3dWallSectionPart m3dWallSectionPart = new M3dWallSectionPart(innerPiece, outerPiece);
            m3dWallSectionPartList.Add(m3dWallSectionPart);
            // Each inner piece goes to the skeleton of the region this wall bounds. A wall missing
            // from wallRegionIndex would throw here.
            skeletons[wallRegionIndex[wall]].Inners.Add(innerPiece);
          }
          Point2D point2d = new Point2D(center.X, center.Y);
          M3dWallSectionArc wallSectionLine = new M3dWallSectionArc(point2d, m3dWallSectionPartList.ToArray());
          // A wall whose floor line is flagged MissingWall is still added, only hidden, so the
          // Walls index stays aligned with wallMaps.
          m3dRoom.Walls.Add(new M3dWall(wallSectionLine)
          {
            IsVisible = !wall.FloorLine.MissingWall,
            WallHeight = wall.Height,
            InnerTextureImage = new M3dBackgroundImage(this.GetImageInWallInner(wall), (object) wall),
            OuterTextureImage = new M3dBackgroundImage(this.GetImageInWallOuter(wall), (object) wall)
          });
          // The inner/outer pairs are cached so the outer-contour pass can replace contour lines
          // with the matching pieces of this wall.
          foreach (WallToolkit.LineTransPair lineTransPair in pairs)
            collect.Add(lineTransPair);
        }
        else
        {
          Line2D innerLine = Shape3DFactory.ConvertToLine2D(inner);
          Line2D outerLine = Shape3DFactory.ConvertToLine2D(outer);
          M3dWallSectionLine wallSectionLine = new M3dWallSectionLine(new M3dWallSectionPart(innerLine, outerLine));
          skeletons[wallRegionIndex[wall]].Inners.Add(innerLine);
          m3dRoom.Walls.Add(new M3dWall(wallSectionLine)
          {
            IsVisible = !wall.FloorLine.MissingWall,
            WallHeight = wall.Height,
            InnerTextureImage = new M3dBackgroundImage(this.GetImageInWallInner(wall), (object) wall),
            OuterTextureImage = new M3dBackgroundImage(this.GetImageInWallOuter(wall), (object) wall)
          });
          // A straight wall caches a single pair. Its missing flag is read from the inner line
          // only when that line is an IFloorLine, otherwise false.
          bool lineMissingWall = inner is IFloorLine && ((IFloorLine) inner).MissingWall;
          collect.Add(new WallToolkit.LineTransPair(lineMissingWall, inner, outer, new Line2D[1]
          {
            innerLine
          }, new Line2D[1]
          {
            outerLine
          }));
        }
      }
      // Contours are visited in dictionary enumeration order, and contour k fills skeletons[k], so
      // that order must match the contour-then-holes order of the skeleton list.
      Dictionary<int, Line2dObj[]> wallOuterContours = WallToolkit.GetWallOuterContours(m2Room);
      for (int contourIndex = 0; contourIndex < wallOuterContours.Count; ++contourIndex)
      {
        Dictionary<int, bool> missingWallAt = new Dictionary<int, bool>();
        Dictionary<int, int> missingPartStart = new Dictionary<int, int>();
        Dictionary<int, int> missingPartLength = new Dictionary<int, int>();
        int lineIndex = 0;
        foreach (Line2dObj line in ((IEnumerable<Line2dObj[]>) wallOuterContours.Values).ElementAt<Line2dObj[]>(contourIndex))
        {
          Line2D[] matchOuter;
          bool missingWall;
          Line2D[] pieces;
          // A contour line that matches a cached wall uses that wall's outer pieces; any other
          // line becomes one straight piece and is recorded as a missing part.
          bool matched = WallToolkit.MatchOuterLineInCaches(collect, line, out matchOuter, out missingWall);
          if (matched)
          {
            Point2D fromPoint = new Point2D(line.From.X, line.From.Y);
            Point2D toPoint = new Point2D(line.To.X, line.To.Y);
            Line2D[] snapped = matchOuter;
            int length = snapped.Length;
            // Only the ends are snapped: the first piece starts at the contour line's From and the
            // last ends at its To, so the pieces join the neighbouring contour lines exactly while
            // interior joints are unchanged. With a single piece, both ends are replaced.
            snapped[0] = new Line2D()
            {
              From = fromPoint,
              To = snapped[0].To
            };
            snapped[length - 1] = new Line2D()
            {
              From = snapped[length - 1].From,
              To = toPoint
            };
            // ToArray copies the snapped pieces before they are added to Outers.
            pieces = ((IEnumerable<Line2D>) snapped).ToArray<Line2D>();
          }
          else
            pieces = new Line2D[1]
            {
              Shape3DFactory.ConvertToLine2D(line)
            };
          skeletons[contourIndex].Outers.AddRange((IEnumerable<Line2D>) pieces);
          missingWallAt[lineIndex] = missingWall;
          // For each unmatched line, the start offset and count of its pieces in OuterMissingParts
          // are recorded so the range can be removed later.
          if (!matched)
          {
            missingPartStart[lineIndex] = skeletons[contourIndex].OuterMissingParts.Count;
            missingPartLength[lineIndex] = pieces.Length;
            skeletons[contourIndex].OuterMissingParts.AddRange((IEnumerable<Line2D>) pieces);
          }
          ++lineIndex;
        }
        // Walk the unmatched contour lines from last to first, so removing a range from
        // OuterMissingParts never shifts the start indexes stored for lines not yet visited.
        // missingPartStart holds each unmatched line's start in OuterMissingParts and
        // missingPartLength its piece count. A range is dropped when a neighbouring contour line
        // matched a wall flagged as missing.
        for (int entry = missingPartStart.Count - 1; entry >= 0; --entry)
        {
          int missingLineIndex = ((IEnumerable<int>) missingPartStart.Keys).ElementAt<int>(entry);
          int partStart = ((IEnumerable<int>) missingPartStart.Values).ElementAt<int>(entry);
          int length = ((IEnumerable<int>) missingPartLength.Values).ElementAt<int>(entry);
          int nextIndex = missingLineIndex + 1 < skeletons[contourIndex].Outers.Count ? missingLineIndex + 1 : 0;
          int prevIndex = missingLineIndex - 1 >= 0 ? missingLineIndex - 1 : skeletons[contourIndex].Outers.Count;
          if ((missingWallAt.ContainsKey(nextIndex) && missingWallAt[nextIndex]) || missingWallAt.ContainsKey(prevIndex) && missingWallAt[prevIndex])
            skeletons[contourIndex].OuterMissingParts.RemoveRange(partStart, length);
        }
      }
      // A unit listed both as own and as docked is handled once, because Distinct removes the
      // duplicate.
      foreach (IWallUnit wallUnit in ((IEnumerable<IWallUnit>) m2Room.OwnWallUnits).Concat<IWallUnit>((IEnumerable<IWallUnit>) m2Room.DockWallUnits).Distinct<IWallUnit>())
      {
        int segmentIndex = 0;
        double position;
        IWall wallInForeign;
        // segmentIndex is passed by reference, and its value after each successful call indexes
        // m3dRoom.Walls. The increment after each hit moves the next search past that segment, so
        // one unit can be placed on several walls.
        while (WallToolkit.GetWallUnitPositionInOwnAndDock(wallUnit, wallMaps, ref segmentIndex, out position, out wallInForeign))
        {
          if (wallUnit is IDoor)
          {
            IDoor door = wallUnit as IDoor;
            // Compares the door's dock line with the floor line of the wall reported by the
            // position search; a match hides the leaf below.
            bool dockedOnThisWall = door.DockLine == wallInForeign.FloorLine;
            M3dDoor m3dDoor = new M3dDoor()
            {
              IsMergeHalfBottomAreaToFloor = true,
              Position = position,
              Width = door.Width,
              Height = door.Height
            };
            bool hasLeaf;
            M3dDoorLeafOpenStyle openStyle;
            // Common and Folding doors get a single-style leaf, French and DoubleFolding a
            // French-style leaf; any other style has no leaf, and the open style is only a
            // placeholder.
            switch (door.Style)
            {
              case DoorStyle.Common:
              case DoorStyle.Folding:
                hasLeaf = true;
                openStyle = M3dDoorLeafOpenStyle.Common;
                break;
              case DoorStyle.French:
              case DoorStyle.DoubleFolding:
                hasLeaf = true;
                openStyle = M3dDoorLeafOpenStyle.French;
                break;
              default:
                hasLeaf = false;
                openStyle = M3dDoorLeafOpenStyle.Common;
                break;
            }
            // The leaf shows only when the hook allows it, the door is not docked on this wall and
            // the style has a leaf. Open direction and hand are still set on a hidden leaf.
            m3dDoor.DoorLeaf.IsVisible = (this.GetSystemDoorLeafVisible(door) && !dockedOnThisWall && hasLeaf);
            m3dDoor.DoorLeaf.OpenStyle = openStyle;
            m3dDoor.DoorLeaf.OpenIO = door.OpenIn ? M3dDoorLeafOpenIO.In : M3dDoorLeafOpenIO.Out;
            m3dDoor.DoorLeaf.OpenHand = door.OpenLeft ? M3dDoorLeafOpenHand.Left : M3dDoorLeafOpenHand.Right;
            m3dDoor.DoorLeaf.DoorLeafTextureImage = new M3dBackgroundImage(this.GetImageInDoor(door), (object) door);
            m3dRoom.Walls[segmentIndex].Doors.Add(m3dDoor);
          }
          else if (wallUnit is IWindow)
          {
            IWindow window = wallUnit as IWindow;
            // Same docking test as for doors. Windows have no style check, so only the hook and
            // docking decide visibility.
            bool dockedOnThisWall = window.DockLine == wallInForeign.FloorLine;
            M3dWindow m3dWindow = new M3dWindow()
            {
              AltitudeHeight = window.Altitude,
              Position = position,
              Width = window.Width,
              Height = window.Height
            };
            m3dWindow.WindowLeaf.IsVisible = (this.GetSystemWindowLeafVisible(window) && !dockedOnThisWall);
            m3dWindow.WindowLeaf.WindowLeafTextureImage = new M3dBackgroundImage(this.GetImageInWindow(window), (object) window);
            m3dRoom.Walls[segmentIndex].Windows.Add(m3dWindow);
          }
          ++segmentIndex;
        }
      }
      // Floor elevations go through the sunken-aware builder, so a sunken one gets a negative
      // height and is still added as an elevation, not an indent.
      foreach (IElevation floorElevation in (IEnumerable<IElevation>) ((IPrism) m2Room).FloorElevations)
      {
        M3dElevation m3dElevation = this.CreateElevationWithSunken(floorElevation);
        m3dRoom.Floor.Elevations.Add(m3dElevation);
      }
      foreach (IElevation wallElevation in (IEnumerable<IElevation>) m2Room.WallElevations)
      {
        // The wall elevation is attached to the first wall map whose wall is its deck, at the same
        // index in Walls. An elevation with no such wall is skipped.
        int index = -1;
        for (int segmentIndex = 0; segmentIndex < wallMaps.Length; ++segmentIndex)
        {
          if (wallElevation.Deck == wallMaps[segmentIndex].wall)
          {
            index = segmentIndex;
            break;
          }
        }
        if (index != -1)
        {
          // A sunken wall elevation becomes an indent cut into the wall; other wall elevations are
          // built with a positive height and added as raised elevations.
          if (wallElevation.IsSunken)
          {
            M3dIndent m3dIndent = this.CreateIndent(wallElevation);
            m3dRoom.Walls[index].Indents.Add(m3dIndent);
          }
          else
          {
            M3dElevation m3dElevation = this.CreateElevation(wallElevation);
            m3dRoom.Walls[index].Elevations.Add(m3dElevation);
          }
        }
      }
      // Inner and outer outlines of the contour and of every hole are collected. These are the
      // skeletons' own lists, so the cleanup below edits the floor in place.
      List<List<Line2D>> line2DListList = new List<List<Line2D>>();
      line2DListList.Add(m3dRoom.Floor.Contour.Inners);
      line2DListList.Add(m3dRoom.Floor.Contour.Outers);
      line2DListList.AddRange(
      ((IEnumerable<M3dFloorSkeleton>) m3dRoom.Floor.Holes).Select<M3dFloorSkeleton, List<Line2D>>(
      (Func<M3dFloorSkeleton, List<Line2D>>) (h => h.Inners)));
      line2DListList.AddRange(
      ((IEnumerable<M3dFloorSkeleton>) m3dRoom.Floor.Holes).Select<M3dFloorSkeleton, List<Line2D>>(
      (Func<M3dFloorSkeleton, List<Line2D>>) (h => h.Outers)));
      foreach (List<Line2D> line2DList in line2DListList)
      {
        // Zero-length segments are removed first. Iterating over a copy lets the list change
        // during the loop.
        foreach (Line2D line2D in line2DList.ToArray())
        {
          if (line2D.From == line2D.To)
            line2DList.Remove(line2D);
        }
        Line2D[] segments = line2DList.ToArray();
        line2DList.Clear();
        // The remaining segments are rebuilt into a closed chain: where one segment's end is not
        // the next one's start, a connector is inserted, including from the last segment back to
        // the first. For example, (0,0)-(10,0) followed by (10,5)-(0,0) gains (10,0)-(10,5). An
        // empty list skips the loop, so the modulo never divides by zero.
        for (int index = 0; index < segments.Length; ++index)
        {
          int next = (index + 1) % segments.Length;
          line2DList.Add(segments[index]);
          if (segments[index].To != segments[next].From)
          {
            Line2D line2D = new Line2D()
            {
              From = segments[index].To,
              To = segments[next].From
            };
            line2DList.Add(line2D);
          }
        }
      }
      return m3dRoom;
    }

    /// <summary>
    /// Top elevations and wall elevations use the overload without the sunken flag, so their height
    /// and the heights of nested elevations stay non-negative.
    /// </summary>
    private M3dElevation CreateTopElevation(ITopElevation m2Elevation)
    {
      return this.CreateElevationByData(((IPrism) m2Elevation).Walls, ((IPrism) m2Elevation).Floor, ((IPrism) m2Elevation).FloorElevations);
    }

    private M3dElevation CreateElevation(IElevation m2Elevation)
    {
      return this.CreateElevationByData(((IPrism) m2Elevation).Walls, ((IPrism) m2Elevation).Floor, ((IPrism) m2Elevation).FloorElevations);
    }

    /// <summary>
    /// Passes the elevation's own IsSunken flag, which negates this elevation's height and is
    /// applied again to each nested floor elevation.
    /// </summary>
    private M3dElevation CreateElevationWithSunken(IElevation m2Elevation)
    {
      return this.CreateElevationByData(((IPrism) m2Elevation).Walls, ((IPrism) m2Elevation).Floor, ((IPrism) m2Elevation).FloorElevations, m2Elevation.IsSunken);
    }

    private M3dElevation CreateElevationByData(
      IEnumerable<IWall> eleWalls,
      IFloor eleFloor,
      IList<IElevation> eleFloorElevations)
    {
      // Height is the tallest enclosing wall, or 0 when there are no walls.
      double height = ((IEnumerable<double>) eleWalls.Select<IWall, double>((Func<IWall, double>) (wall => wall.Height))).DefaultIfEmpty<double>().Max<double>();
      M3dElevation elevation = 
        new M3dElevation()
        {
          Height = height,
          CeilingOuterTextureImage = 
          new M3dBackgroundImage(this.GetImageInFloor(eleFloor), (object) eleFloor)
        };
      // The region's outer lines form the elevation polygon, and each hole adds its own edge
      // array.
      Region2dObj geoRegion = ((IAreaShape) eleFloor).GeoRegion as Region2dObj;
      M3dElevationEdge[] edges = this.GetElevationEdges(((IEnumerable<Line2dObj>) geoRegion.Lines).ToArray<Line2dObj>());
      elevation.Polygon.AddRange((IEnumerable<M3dElevationEdge>) edges);
      for (int index = 0; index < geoRegion.HoleCount; ++index)
      {
        Polygon2dObj hole = geoRegion.GetHole(index);
        M3dElevationEdge[] holeEdges = this.GetElevationEdges(((IEnumerable<Line2dObj>) hole.Lines).ToArray<Line2dObj>());
        elevation.Holes.Add(holeEdges);
      }
      // Nested floor elevations become ceiling elevations of this one, built recursively without
      // the sunken flag.
      foreach (IElevation floorElevation in (IEnumerable<IElevation>) eleFloorElevations)
      {
        M3dElevation nestedElevation = this.CreateElevation(floorElevation);
        elevation.CeilingOuterElevations.Add(nestedElevation);
      }
      return elevation;
    }

    /// <summary>
    /// Same as the overload above, except that the sunken flag flips the sign of the height and the
    /// recursion keeps reading each nested elevation's flag.
    /// </summary>
    private M3dElevation CreateElevationByData(
      IEnumerable<IWall> eleWalls,
      IFloor eleFloor,
      IList<IElevation> eleFloorElevations,
      bool isSunken)
    {
      double height = ((IEnumerable<double>) eleWalls.Select<IWall, double>((Func<IWall, double>) (wall => wall.Height))).DefaultIfEmpty<double>().Max<double>();
      // For example, walls of 150 and 200 give 200, or -200 when sunken.
      if (isSunken)
        height *= -1.0;
      M3dElevation elevation = 
        new M3dElevation()
        {
          Height = height,
          CeilingOuterTextureImage = 
          new M3dBackgroundImage(this.GetImageInFloor(eleFloor), (object) eleFloor)
        };
      Region2dObj geoRegion = ((IAreaShape) eleFloor).GeoRegion as Region2dObj;
      M3dElevationEdge[] edges = this.GetElevationEdges(((IEnumerable<Line2dObj>) geoRegion.Lines).ToArray<Line2dObj>());
      elevation.Polygon.AddRange((IEnumerable<M3dElevationEdge>) edges);
      for (int index = 0; index < geoRegion.HoleCount; ++index)
      {
        Polygon2dObj hole = geoRegion.GetHole(index);
        M3dElevationEdge[] holeEdges = this.GetElevationEdges(((IEnumerable<Line2dObj>) hole.Lines).ToArray<Line2dObj>());
        elevation.Holes.Add(holeEdges);
      }
      foreach (IElevation floorElevation in (IEnumerable<IElevation>) eleFloorElevations)
      {
        M3dElevation nestedElevation = this.CreateElevationWithSunken(floorElevation);
        elevation.CeilingOuterElevations.Add(nestedElevation);
      }
      return elevation;
    }

    /// <summary>
    /// Builds one edge per region line, keeping arcs as arc edges, and textures each edge with the
    /// inner-wall image of the wall behind it.
    /// </summary>
    private M3dElevationEdge[] GetElevationEdges(Line2dObj[] geoLines)
    {
      List<M3dElevationEdge> m3dElevationEdgeList = new List<M3dElevationEdge>();
      foreach (Line2dObj geoLine in geoLines)
      {
        // Lines that are not FEP floor lines have no wall, so the texture hook receives null.
        IFepFloorLine fepFloorLine = geoLine as IFepFloorLine;
        IWall wall;
        if (fepFloorLine == null)
          wall = (IWall) null;
        else
          wall = ((IFloorLine) fepFloorLine).Wall;
        Line2dObj line2dObj = geoLine;
        if (line2dObj is Arc2dAbs)
        {
          Arc2dAbs arc2dAbs = line2dObj as Arc2dAbs;
          // Elevation arcs always use a fixed 24 pieces, unlike the length-based split used for
          // stairways.
          int cutCount = 24;
          Line2D[] lines = Shape3DFactory.SplitArc(arc2dAbs, cutCount);
          Point2D center = new Point2D(arc2dAbs.Center.X, arc2dAbs.Center.Y);
          M3dEdgeArc edge = new M3dEdgeArc(center, lines);
          m3dElevationEdgeList.Add(new M3dElevationEdge(edge)
          {
            OuterTextureImage = new M3dBackgroundImage(this.GetImageInWallInner(wall), (object) wall)
          });
        }
        else
        {
          Line2D line = Shape3DFactory.ConvertToLine2D(line2dObj);
          M3dEdgeLine edge = new M3dEdgeLine(line);
          m3dElevationEdgeList.Add(new M3dElevationEdge(edge)
          {
            OuterTextureImage = new M3dBackgroundImage(this.GetImageInWallInner(wall), (object) wall)
          });
        }
      }
      return m3dElevationEdgeList.ToArray();
    }

    /// <summary>
    /// Built from the non-sunken elevation, so Depth is the positive height of the tallest wall.
    /// Only the outer polygon is carried over; holes and nested elevations of the source elevation
    /// are not.
    /// </summary>
    private M3dIndent CreateIndent(IElevation m2Elevation)
    {
      M3dElevation m3dElevation = this.CreateElevation(m2Elevation);
      double height = m3dElevation.Height;
      // Each elevation edge's outer texture becomes the indent edge's inner texture, since an
      // indent's walls are seen from inside the recess.
      M3dIndentEdge[] array = ((IEnumerable<M3dElevationEdge>) m3dElevation.Polygon).Select<M3dElevationEdge, M3dIndentEdge>((Func<M3dElevationEdge, M3dIndentEdge>) (e => new M3dIndentEdge(e.Edge)
      {
        InnerTextureImage = e.OuterTextureImage
      })).ToArray<M3dIndentEdge>();
      // The elevation's ceiling texture becomes the floor texture at the bottom of the indent.
      M3dIndent m3dIndent = new M3dIndent()
      {
        Depth = height,
        FloorInnerTextureImage = m3dElevation.CeilingOuterTextureImage
      };
      m3dIndent.Polygon.AddRange((IEnumerable<M3dIndentEdge>) array);
      return m3dIndent;
    }

    /// <summary>
    /// Copies only the end points, so an arc passed here becomes a single chord from From to To.
    /// </summary>
    private static Line2D ConvertToLine2D(Line2dObj line)
    {
      Point2D fromPoint = new Point2D(line.From.X, line.From.Y);
      Point2D toPoint = new Point2D(line.To.X, line.To.Y);
      return new Line2D()
      {
        From = fromPoint,
        To = toPoint
      };
    }

    /// <summary>
    /// GetInscribedLines fills the list with the arc's straight pieces, which are then converted to
    /// Line2D in the same order.
    /// </summary>
    private static Line2D[] SplitArc(Arc2dAbs arc, int cutCount)
    {
      List<Line2dAbs> results = new List<Line2dAbs>();
      arc.GetInscribedLines(results, false, cutCount, false);
      return ((IEnumerable<Line2dAbs>) results).Select<Line2dAbs, Line2D>((Func<Line2dAbs, Line2D>) (line => Shape3DFactory.ConvertToLine2D(line))).ToArray<Line2D>();
    }
  }
}
