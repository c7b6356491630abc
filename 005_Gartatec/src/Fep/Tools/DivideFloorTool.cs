/*
 * Lets the user draw a polyline over a floor and uses it to divide that floor's plan regions.
 * Panning picks the floor under the first touch, and each committed measuring step searches for
 * boundary lines that could close the shape from its last point back to its first. When a finished
 * gesture forms an open cut whose ends lie on a region's boundary, that region is split and
 * replaced at once. Otherwise, finishing closes the shape with the detected lines and divides the
 * floor by the resulting polygon, mapping points through the elevation matrix or its inverse for
 * floors on an elevation.
 */
namespace Gartatec.Fep.Tools
{
	using Android.Views;
	using Android.Graphics;
	using Droid.Gestures;
	using Gartatec.GeometryLib;
	using Gartatec.Commands;
	using Command = Gartatec.Commands.Command;
    using FepModel;
	using AutoClose;
    using Model;
    using Revertible;
    using Views;
    using Gartatec.Fep.Alignments;
    using Gartatec.Fep.Dialogs;
    using Android.Content;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Preferences;
    using Gartatec.ValvoLio;

    public class DivideFloorTool : PolygonBaseTool
	{
		/// <summary>
		/// Floor being divided; it comes from Enter or from a hit test, and Clear sets it back to
		/// null after every close.
		/// </summary>
		IPlanArea? _planArea;
		/// <summary>
		/// Holds the boundary lines found by DetectAutoCloseLines that would close the drawn path;
		/// Commit appends them to the measurement.
		/// </summary>
		AutoCloseDivideFloorManager _autoCloseManager = new AutoCloseDivideFloorManager();
		/// <summary>
		/// Region that SplitRegion replaces; DetectSplit only sets it together with _splitted.
		/// </summary>
		IPlanRegion? _source;
		IPlanRegion? _splitted;

		public DivideFloorTool(ToolManager toolManager) : base(toolManager) { }

		public override void Enter(params object?[] args)
		{
			if (args.Length > 0)
			{
				// An argument that is not an IPlanArea leaves the tool with no floor until a hit
				// test finds one.
				_planArea = args[0] as IPlanArea;
			}
			base.Enter(args);
		}

		protected override void SetupBarItems()
		{
			OptionBarItems = new OptionBarItem[]
			{
				_distoItem,
				_keyboardItem,
				_switchStartPointItem,
				_triangleItem,
				_alignOptionItem,
				_measureArcItem,
				_lockHorzVert45Item,
				_switchMeasureDirectionItem,
				_minusDistanceItem,
			};
		}

		protected override void InitializeAlignRules()
		{
			base.InitializeAlignRules();
			// Point-to-point snapping is switched off here; Commit also skips the auto-close lines
			// whenever this rule reports an alignment.
			_p2pRule.Enable = false;

			_snapToLineRule.Coordinate = Coordinate;
			// Only floors whose parent is an IRoom snap to their own region outline; every other
			// case clears the line and corner targets.
			if (_planArea != null && _planArea.Parent is IRoom)
			{
                _snapToLineRule.Lines = _planArea.GeoRegion.Lines;
				_snapToCornerRule.Points = _planArea.GeoRegion.Lines.Select(l => l.From);
			}
			else
			{
				_snapToLineRule.Lines = null;
				_snapToCornerRule.Points = null;
			}

			_lockHorzVert45Item.IsSelected = AlignOption.HorzVert45;
		}

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			Point2d logicalPoint = GetOffsetedPoint(gestureRecognizer.MotionEvent);
			// The first touch, with no points measured yet, picks the floor under the finger; a
			// finished gesture re-checks the hit only when a floor is already set.
			if (_measure.Points.Count == 0 || (gestureRecognizer.IsDone && _planArea != null))
			{
				HitTestWithoutCheck(logicalPoint);
			}

			base.Pan(gestureRecognizer);

			if (gestureRecognizer.IsDone)
			{
				// An open cut that already runs edge to edge across a region is applied at once,
				// without waiting for Finish.
				if (DetectSplit())
				{
					AutoClose();
				}
			}
		}

		public override void Finish()
		{
			AutoClose();

			base.Finish();
		}
		
		protected override void ShowAlignOption()
		{
			// OK rebuilds the align rules so the chosen options take effect on the next gesture.
			var alignOptionDialogBuilder = new AlignOptionDialogBuilder(Host.Activity, false);
			alignOptionDialogBuilder.SetPositiveButton(Resource.String.ok, delegate { InitializeAlignRules(); });
			alignOptionDialogBuilder.Show();
		}

		protected override void CommandCommitted()
		{
			// Auto-close lines are recomputed after each committed step, so they always match the
			// current first and last points.
			DetectAutoCloseLines();

			base.CommandCommitted();
		}

		public override void RestoredFrom(Type toolType, params object?[] args)
		{
			if (args.Length == 1)
			{
				// A single argument carries two points: the first is both the arc start and the
				// point added after the arc.
				List<Point2d>? points = args[0] as List<Point2d>;
				if (points?.Count == 2)
				{
					Point2d from = points[0];
					Point2d fromCtr = points[1];

					// 원호 그리기
					Command command = _measure.CreateAddArcCommand(from, fromCtr);
					// The arc command is queued before the point command runs, so both become part
					// of the restored measurement.
					CommandContainer.ExecuteQueue(command);

					// 점 추가하기
					command = _measure.CreateAddPointCommand(from);
					CommandContainer.Execute(command);
				}
			}
			else if (args.Length == 2)
			{
				// Two arguments restore the undo and redo menu items, and their enabled state is
				// taken from the command container.
				_undoButton = args[0] as IMenuItem;
				_redoButton = args[1] as IMenuItem;
				SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
				SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);
				RefreshToolView();
			}
			base.RestoredFrom(toolType, args);
		}

		private void AutoClose()
		{
			// Evaluated before Commit and Clear, because Clear nulls every field this test reads.
			bool taskEnded = _planArea != null  || (_source != null && _splitted != null);

			Commit();
			Clear();

			// The step-by-step measuring history is dropped; after a completed division one
			// command built from CommandManager.Redo and CommandManager.Undo is pushed in its
			// place.
			CommandContainer.Clear();
			if (taskEnded)
			{
				var devideFinishCommand = Command.Create(CommandManager.Redo, () => CommandManager.Undo());
				CommandContainer.Push(devideFinishCommand);
			}
			else
			{
				RefreshToolView();
			}
			UpdateBarItems();
		}

		private void Clear()
		{
			_measure.Clear();
			_planArea = null;
			_source = null;
			_splitted = null;
			_autoCloseManager.Reset();
		}

		private void Commit()
		{
			// 감지되었으면 폴리곤에 더하기
			if (!_p2pRule.IsAligned && _autoCloseManager.AutoImplements.Count > 0)
			{
				var implements = _autoCloseManager.AutoImplements;
				for (int i = implements.Count - 1; i >= 0; i--)
				{
					if (i != implements.Count - 1)
					{
						_measure.Points.Add(implements[i].To);
					}

					if (implements[i].IsValidArc)
					{
						_measure.ArcDictionary.Add(_measure.Points.Last(), ((Arc2dAbs)implements[i]).OnArc);
					}
				}
            }

			// 영역 나누기
			if (_source != null && _splitted != null)
 			{
				SplitRegion();
			}
			else if (CanClose())
			{
				DividePlanRegion();
			}
		}

		private bool CanClose()
		{
			return _planArea != null 
				&& (_measure.CanClose || _autoCloseManager.AutoImplements.Count() > 1);
		}

		private void SplitRegion()
		{
			if (_source == null) return;
			if (_splitted == null) return;

			// The replacement goes into the same slot, so the order of the other regions does not
			// change.
			int index = _planArea.PlanRegions.IndexOf(_source);
			if (index < 0) return;

			using (CommandManager.Start())
			{
				var oldOne = _planArea.PlanRegions[index];
				// Area products of the replaced region carry over to the new one before the swap.
				_splitted.AreaAssignment.CopyProductsFrom(_planArea.PlanRegions[index].AreaAssignment);
				_planArea.PlanRegions[index] = _splitted;

				_planArea.UpdatePlanRegions();

				CommandManager.Commit(false);
			}
        }

        private void DividePlanRegion()
		{
            if (_planArea?.Model == null || _planArea == null) return;

			var lines = _measure.ToClosedLines().ToList();

			using (CommandManager.Start())
			{
				var polygon = new Polygon2d();
				// Lines are cloned so mapping them into elevation space leaves the measurement
				// untouched.
				var transformed = GeoApiLineSet.CloneAsLine2dArc2d(lines, false);
				Matrix? matrix = null;
				if (_planArea is IFepFloor fepFloor && fepFloor.Parent is IElevation parent)
				{
					matrix = parent.GetElevationMatrix(Coordinate);
					// Invert writes into the same matrix, turning the forward elevation transform
					// into its inverse so the drawn lines land in the floor's local space.
					matrix.Invert(matrix);
				}
				transformed = GetTransformedLines(transformed.ToArray(),matrix).ToList();
				polygon.CreateDirect(transformed);
				// The polygon is put into anticlockwise order before FepShape divides the regions
				// with it.
				polygon.MakeAntiClockwise();

				FepShape.DividePlanRegions(_planArea, polygon);
				CommandManager.Commit(false);
			}
		}

		private void DetectAutoCloseLines()
		{
			if (_planArea == null) return;

			_autoCloseManager.Reset();
			if (_measure.Points.Count >= 2)
			{
				var p1 = _measure.Points.First();
				var p2 = _measure.Points.Last();
				Matrix? matrix = null;
				// Points on a wall elevation are mapped into elevation-local space, because the
				// region outlines are stored there.
				if (_planArea is IFepFloor fepFloor && fepFloor.Parent is IElevation elevation && elevation.Deck is IWall)
				{
					matrix = elevation.GetElevationMatrix(Coordinate);

					// 입면인 경우에는 역매트릭스로 포인트를 입면 로컬로 나타낸다.
					matrix.Invert(matrix);
					var lp1 = matrix.MapPoint(Coordinate.LogicalToDevice(p1));
					p1 = Coordinate.DeviceToLogical(lp1);
					var lp2 = matrix.MapPoint(Coordinate.LogicalToDevice(p2));
					p2 = Coordinate.DeviceToLogical(lp2);
				}
				foreach (var planRegion in _planArea.PlanRegions)
				{
					// Only regions whose Contains result for the last point is 0 are searched for
					// closing lines.
					if (planRegion.GeoRegion.Contains(p2) == 0)
					{
						_autoCloseManager.DetectLineImplement(p1, p2, planRegion.GeoRegion);

						if (_autoCloseManager.AutoImplements.Any() && matrix != null)
						{
							// Invert runs in place, so this turns the inverse elevation matrix
							// back into the forward one, mapping the detected lines from
							// elevation-local space into the drawing space. The loop stops after
							// this, so the lines are mapped only once.
							matrix.Invert(matrix);
							var ls = GetTransformedLines(_autoCloseManager.AutoImplements.ToArray(), matrix);
							_autoCloseManager.AutoImplements.Clear();
							foreach (var l in ls)
							{
								_autoCloseManager.AutoImplements.Add(l);
							}
							break;
						}
					}
				}

				if (!_autoCloseManager.AutoImplements.Any())
				{
					// When no outer boundary yields a closing line, the holes of the same regions
					// are searched instead.
					foreach (var planRegion in _planArea.PlanRegions)
					{
						if (planRegion.GeoRegion.Contains(p2) == 0)
						{
							if (planRegion is Region2dObj region2d)
							{
								for (int i = 0; i < region2d.HoleCount; i++)
								{
									_autoCloseManager.DetectLineImplement(p1, p2, region2d.GetHole(i));
								}
							}
						}
					}
				}
				ValidateAutoImplements();
			}
		}


		private void ValidateAutoImplements()
		{
			foreach(var line in _autoCloseManager.AutoImplements)
			{
				// A closing line crossing the drawn polygon would give a self-intersecting shape,
				// so all detected lines are discarded.
				if(_measure.LineCrossesPolygon(line))
				{
					// 측정선이 폴리곤과 교차하면 무효화
					_autoCloseManager.Reset();
					return;
				}
			}
		}
		private Line2dObj[] GetTransformedLines(Line2dObj[] lines, Matrix? transform)
		{
			// A null matrix returns the same array, not a copy.
			if (transform == null) return lines;

			var ls = new List<Line2dObj>();
			foreach (var item in lines)
			{
				// Each point goes from logical to device space, through the matrix, and back,
				// since the matrix works in device coordinates.
				var from = transform.MapPoint(Coordinate.LogicalToDevice(item.From));
				var to = transform.MapPoint(Coordinate.LogicalToDevice(item.To));
				

				if (item is Arc2dAbs arc)
				{
					// Arcs keep their on-arc point so the mapped arc is rebuilt from three points.
					var onArc = transform.MapPoint(Coordinate.LogicalToDevice(arc.OnArc));
					var l = new Arc2d(Coordinate.DeviceToLogical(from), Coordinate.DeviceToLogical(to), Coordinate.DeviceToLogical(onArc));
					ls.Add(l);
				}
				else
				{
					var l = new Line2d(Coordinate.DeviceToLogical(from), Coordinate.DeviceToLogical(to));
					ls.Add(l);
				}
			}
			return ls.ToArray();
		}
		private void HitTestWithoutCheck(Point2d point)
		{
			var shape = LayerContext.HitTestShape(point);

            if (shape is IFepFloor fepFloor)
			{
				// Assigning the floor through a queued command makes the selection part of the
				// undoable history.
				Command command = Command.Create(fepFloor, null, s => _planArea = s);
				CommandContainer.ExecuteQueue(command);
			}
			else if (shape is IElevation elevation)
			{
				Command command = Command.Create((IFepFloor)elevation.Floor, null, s => _planArea = s);
				CommandContainer.ExecuteQueue(command);
			}
			else if (shape is ITopElevation top)
			{
				Command command = Command.Create((IFepFloor)top.Floor, null, s => _planArea = s);
				CommandContainer.ExecuteQueue(command);
			}
			// Snap targets are rebuilt after every hit test, even if no floor was found, so they
			// never point at a previous floor.
			InitializeSnapRules();
		}

		private void InitializeSnapRules()
		{
			_snapToLineRule.Coordinate = Coordinate;
			// Floor lines, elevation lines and the region outline are all mapped with the forward
			// elevation matrix, so snapping works in drawing space.
			if (_planArea is IFepFloor fepFloor && fepFloor.Parent is IPrism prism)
			{
				Matrix? matrix = null;
				if (prism is IElevation elevation)
				{
					matrix = elevation.GetElevationMatrix(Coordinate);
				}
				Line2dObj[] floorLines = GetTransformedLines(fepFloor.FloorLines.Select(fl => fl.GeoLine).ToArray(),matrix);
				Line2dObj[] elevationLines = GetTransformedLines(SnapToLineRule.GetElevationLines(prism).ToArray(),matrix);
				IEnumerable<Line2dObj> lines = floorLines.Concat(elevationLines).Concat(
					GetTransformedLines(fepFloor.GeoRegion.Lines.ToArray(),matrix));

				_snapToLineRule.Lines = lines;
				_snapToCornerRule.Points = lines.Select(l => l.From);
				_midPointRule.Points = lines.Select(l => l.MidPoint);
			}
			else
			{
				_snapToLineRule.Lines = null;
				_snapToCornerRule.Points = null;
				_midPointRule.Points = null;
			}
		}

		private bool DetectSplit()
		{
			_source = null;
			_splitted = null;
			var lines = _measure.ToOpenLines().ToList();
			if (lines.Count == 0) return false;
			// A closed path is left to the division in Commit; only open cuts can split a region.
			if (GeoApiLineSet.DetectIsClosed(lines)) return false; 

			if (_planArea == null) return false;

			Point2d from = lines.First().From;
			Point2d to = lines.Last().To;

			// Candidate regions must hold every drawn line, and both ends of the path must lie
			// within tolerance of the region boundary.
			foreach (var planRegion in _planArea.PlanRegions.Where(p => lines.All(l => p.GeoRegion.ContainsWhole(l) >= 0)))
			{
				if (planRegion.GeoRegion.DistanceSqr(from) > GeoMath.GEO_LEN_TOLERANCE_SQR ||
					planRegion.GeoRegion.DistanceSqr(to) > GeoMath.GEO_LEN_TOLERANCE_SQR)
					continue;

				Polygon2dObj? insideRegion, outsideRegion;
				List<Line2dObj>? splitLines;

				using(planRegion.GeoRegion.StoreAndClearLinesData(true))
				{
					if (!GeoApiPoly.GetSplittedRegion(
						planRegion.GeoRegion, lines, true, out splitLines, out insideRegion, out outsideRegion))
						continue;
				}

				// The split is accepted only when the call returns the same polygon for both
				// outputs.
				if (insideRegion != outsideRegion) continue;

				// Every drawn line must appear as a split line, so a cut that was trimmed or
				// merged is rejected.
				if (splitLines.Count != lines.Count) continue;

				foreach (var line in insideRegion.PolyInfo.PolyLines)
				{
					// Outline lines keep their plan line only if it is active; split lines get the
					// region as data, so both kinds count as active below.
					if (line.Data is IPlanLine planLine)
						line.Data = planLine.IsActive ? planLine : null;
					else
						line.Data = null;
				}
				foreach (var line in splitLines)
				{
					line.Data = insideRegion;
				}

				_splitted = FepShapeFactory.Instance.CreatePlanRegion(insideRegion, true);

				foreach (var line in _splitted.PlanLines)
				{
					// Data set above marks which new lines are active and assignable, and is
					// cleared once linear products have been copied from the original plan line.
					line.IsActive = line.GeoLine.Data != null;
					line.IsAssignable = line.IsActive;

					if (line.GeoLine.Data is IPlanLine planLine && line.IsAssignable)
					{
						line.LinearAssignment.CopyProductsFrom(planLine.LinearAssignment);
					}

					line.GeoLine.Data = null;
				}

				_source = planRegion;
				break;
			}

			return (_source ?? _splitted) is not null;
        }

	}

}
