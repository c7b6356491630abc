/*
 * Lets the user redraw a removed stretch of an existing room's floor outline. Enter takes a room
 * and a list of floor-line indices to delete, and seeds the point list with the corners of the
 * floor lines that remain. The user then extends that chain from its active end by panning, typing
 * lengths, adding doors or marking missing walls, and each step runs through CommandContainer so
 * it can be undone. DoneTool turns the chain into floor lines, splices them into the floor where
 * the deleted lines were, and attaches doors and missing-wall flags inside one CommandManager
 * transaction. Leave undoes the hidden shape and the view option that Enter set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using Gartatec.Commands;
using Command = Gartatec.Commands.Command;
using Gartatec.GeometryLib;
using Gartatec.Geometries;
using Gartatec.Fep.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Alignments;
using Gartatec.Droid.Gestures;
using System.Drawing;
using Android.Graphics;
using Gartatec.Fep.Model.Shapes;
using Gartatec.ValvoLio;
using Gartatec.Droid.App;
using Gartatec.Fep.Preferences;

namespace Gartatec.Fep.Tools
{
	public class ReopenPolygonalRoomTool : PolygonTool
	{
		#region Private Fields

		/// <summary>
		/// Room being reopened; set in Enter and hidden from the layer until Leave.
		/// </summary>
		Fep.FepModel.IFepRoom _room;
		/// <summary>
		/// Indices into the floor's GeoRegion.Lines that are replaced; Enter and DoneTool read the
		/// first and last entries as the bounds of the removed run.
		/// </summary>
		List<int> _delHandleList;
        /// <summary>
        /// Kept floor lines in order, from the one after the last deleted index round to the one
        /// before the first.
        /// </summary>
        List<Line2dObj> _remainFloorLine = new List<Line2dObj>();
		/// <summary>
		/// From of every kept line plus the To of the last one, so n kept lines give n+1 points.
		/// </summary>
		List<Point2d> _remainPoints = new List<Point2d>();
		/// <summary>
		/// Set when a typed length moves the first drawn point while it still lies on the kept
		/// start line; DoneTool writes it back into the floor lines.
		/// </summary>
		Point2d? _newStartPoint;
        Point2d? _newEndPoint;
		/// <summary>
		/// New Line2d objects built from the first and last kept lines;
		/// ChangeFirstOrLastPointPosition moves their ends together with the drawn points.
		/// </summary>
		Line2dObj _startLine;
		Line2dObj _endLine;
        OptionBarItem _doorItem;
        ToggleOptionBarItem _toggleDiagramItem;
		ToggleOptionBarItem _missingWallItem;
		SnapToCornerRule _snapToCornerRule = new SnapToCornerRule();

		/// <summary>
		/// Null when no room has been loaded.
		/// </summary>
		IFloor Floor
		{
			get { return _room?.Floor; }
		}

		#endregion Private Fields

		#region Constructors

		public ReopenPolygonalRoomTool(ToolManager toolManager) :
			base(toolManager)
		{
			// Built from the rules with their own | and & operators; _p2pRule is also read in Pan
			// to finish the tool when the pointer snaps back onto the start point.
			_alignRule = _p2pRule | _snapToCornerRule | (_horzVert45Rule | _orthoRule) & (_snapToLineRule | _cornerRule);
		}

		#endregion Constructors

		#region Overridden Methods

		protected override void CreateBarItems()
		{
			base.CreateBarItems();

			_doorItem = OptionBarHelper.CreateAddDoor();
			_doorItem.Clicked += (a, b) => { AddDoor(); };

			_missingWallItem = OptionBarHelper.CreateMissingWall();

			_toggleDiagramItem = OptionBarHelper.CreateToggleDiagram();
			// Selecting the toggle hides the diagram, and snapping to other rooms' sides and
			// corners is then switched off; when the diagram shows again both rules take their
			// state from the saved align options.
			_toggleDiagramItem.IsSelectedChanged += (s, isSelect) =>
			{
				var viewOption = DrawerManager.ViewOption;
				viewOption.DiagramVisible = !isSelect;
				DrawerManager.ViewOption = viewOption;
				if (viewOption.DiagramVisible)
				{
					var alignOption = AlignOption;
					_snapToLineRule.Enable = alignOption.RoomSide;
					_snapToCornerRule.Enable = alignOption.RoomCorner;
				}
				else
				{
					_snapToLineRule.Enable = false;
					_snapToCornerRule.Enable = false;
				}
				RefreshDrawingView();
				RefreshModelView();
				RefreshToolView();
			};

			_lockHorzVert45Item = OptionBarHelper.CreateLock4590();
			// The lock state goes through SetLockHorzVert45, so it is saved to shared preferences
			// and not only to this tool.
			_lockHorzVert45Item.Clicked += (s, e) =>
			{
				SetLockHorzVert45(_lockHorzVert45Item.IsSelected);
			};
		}

		protected override void UpdateBarItems()
		{
			base.UpdateBarItems();
			// Keeps the lock button in step with the saved HorzVert45 option after the rules are
			// rebuilt.
			_lockHorzVert45Item.IsSelected = AlignOption.HorzVert45;
		}

		protected override void SetupBarItems()
		{
			OptionBarItems = new OptionBarItem[]
			{
				_distoItem,
				_keyboardItem,
				_doorItem,
				_missingWallItem,
				_toggleDiagramItem,
				_switchStartPointItem,
				_triangleItem,
				_alignOptionItem,
				_lockHorzVert45Item,
				_minusDistanceItem,
			};
		}

		protected override void InitializeAlignRules()
		{
			base.InitializeAlignRules();
			UpdateBarItems();
			// Runs after the base rules are set up, so the corner snap follows the saved
			// RoomCorner option.
			_snapToCornerRule.Enable = AlignOption.RoomCorner;
		}

		protected override void SetAlignmentArgs()
		{
			base.SetAlignmentArgs();

			// An 8-unit device tolerance converted to logical units, so the snap radius stays the
			// same on screen at any zoom.
			_snapToCornerRule.Distance = Coordinate.DeviceToLogical(8);
			// The room being edited is left out, so its own corners and sides never attract the
			// pointer.
			_snapToCornerRule.Points = SnapToCornerRule.GetRoomCornerPoints(
				LayerContext.Layer.Rooms.Where(r => r != _room), Fep.FepModel.FepShapeSettings.CurrentInstance.DefaultWallThickness.Value);
			_snapToLineRule.Coordinate = Coordinate;
			_snapToLineRule.Lines = SnapToLineRule.GetRoomOuterLines(
				LayerContext.Layer.Rooms.Where(r => r != _room));
		}

		protected void SetLockHorzVert45(bool enable)
		{
			// Saves the option, then rebuilds the rules so the change takes effect straight away.
			var sp = Host.Activity.GetDefaultSharedPreferences();
			var alignOption = sp.GetAlignOption();
			alignOption.HorzVert45 = enable;
			sp.SaveAlignOption(alignOption);

			InitializeAlignRules();
		}

		public override void Enter(params object[] args)
		{
			base.Enter(args);
			// Start from an empty chain; with fewer than two arguments it stays empty.
			Points.Clear();

            _remainFloorLine.Clear();
			_remainPoints.Clear();
			_currentPoint = null;
			_newStartPoint = null;
			_newEndPoint = null;

            if (args.Length > 1)
			{
				_room = args[0] as FepModel.IFepRoom;
				_delHandleList = args[1] as List<int>;
				// Hides the original room while its outline is redrawn; Leave shows it again.
				LayerContext.AddHiddenShape(_room);
                if (Floor != null)
				{
					var floorLines = Floor.GeoRegion.Lines;
					int start = _delHandleList[_delHandleList.Count - 1] + 1;
					int end = _delHandleList[0];
                    // The loop count caps the walk at one full lap of the floor.
                    for (int i = 0; i < floorLines.Count; i++)
					{
						int j = start % floorLines.Count;
						if (j == end)
						{
							break;
						}
						_remainFloorLine.Add(floorLines[j]);
						start++;
                    }

					for (int i = 0; i < _remainFloorLine.Count; i++)
					{
						// Only the last line adds its To, because each earlier To equals the next
						// line's From.
						_remainPoints.Add(_remainFloorLine[i].From);
						if(i == _remainFloorLine.Count - 1)
							_remainPoints.Add(_remainFloorLine[i].To);
                    }

					if (_remainFloorLine.Count > 0)
					{
						_startLine = new Line2d(_remainFloorLine[0].From, _remainFloorLine[0].To);
						_endLine = new Line2d(_remainFloorLine[_remainFloorLine.Count - 1].From, _remainFloorLine[_remainFloorLine.Count - 1].To);
                    }
                }

				if (_remainPoints.Count > 0)
				{
					foreach(var pnt in _remainPoints)
					{
						// Each kept corner enters the chain as a Wall point, so DoneTool
						// recognises it as a floor vertex.
						var pvt = new PointObj { Point = pnt };
						pvt.AddType(PointType.Wall);
						Points.Add(pvt);
					}
                }
            }
			_missingWallItem.IsSelected = false;
			// Missing wall only makes sense once there is a point to start a segment from.
			_missingWallItem.Enabled = _points.Count > 0;

			var viewOption = DrawerManager.ViewOption;
			viewOption.ProductSummaryVisible = false;
			// Product summary is hidden while the tool runs; Leave pops this view option.
			DrawerManager.PushViewOption(viewOption);
		}

		protected override void InitializeBarItems()
		{
			base.InitializeBarItems();
			if (_minusDistanceItem != null)
				_minusDistanceItem.Enabled = true;
		}

		protected override void CommandCommitted()
		{
			base.CommandCommitted();
			// After every committed command the buttons are re-enabled from the point count: the
			// triangle needs three points and minus distance needs a segment.
			if (_triangulor.Enabled)
				_triangleItem.IsSelected = false;

			if (_triangleItem != null)
			{
				_triangleItem.Enabled = _points.Count > 2;
				_triangleItem.IsSelected = false;
			}

			if (_missingWallItem != null)
			{
				_missingWallItem.Enabled = _points.Count > 0;
				_missingWallItem.IsSelected = false;
            }

            if (_minusDistanceItem != null)
				_minusDistanceItem.Enabled = _points.Count > 1;
		}

		public override void InputLength(double length)
		{
			// With minus distance selected, the typed value is taken off the current end segment.
			// Example: a 300 segment and an input of 50 pass 250 to the base. A result of zero or
			// less shows a toast and changes nothing.
			if (_minusDistanceItem.IsSelected && _points.Count > 1)
			{
				var newLength = UpdateLenthByMinusDistance(length);
				if (newLength <= 0)
				{
					NotificationHelper.ShowToast(Resource.String.invalid_input);
					return;
				}

				_minusDistanceItem.IsSelected = false;
				RefreshToolView();

				base.InputLength(newLength);
			}
			else
				base.InputLength(length);
		}

		public double UpdateLenthByMinusDistance(double length)
		{
			// When Reversed, points are added at the front, so the end segment is the first two
			// points; otherwise it is the last two.
			double oldLength = Reversed ? _points[0].Point.Distance(_points[1].Point) : _points[_points.Count - 1].Point.Distance(_points[_points.Count - 2].Point);
			return oldLength - length;
		}

		public override string ChangeFirstOrLastPointPosition(double length)
		{
			// A valid triangulator turns the length into a position for the last point and
			// bypasses the sliding logic below.
			if (_triangulor.IsValid)
			{
				var pos = _triangulor.Triangulate(length);
				if (!pos.HasValue)
					return string.Empty;

				var lp = GetLastPoint();
				CommandContainer.Execute(pos, lp.Point, v => lp.Point = v.Value);
				RefreshToolView();
				return string.Empty;
			}

			if (_points.Count > 1)
			{
				if (Reversed)
				{
					// Places the front point at the given position along the line from its
					// neighbour, keeping the segment's direction.
					var pos = new Line2d(_points[1].Point, _points[0].Point).GetPointOnPosition(length);
					var c = new Command<List<PointObj>, Point2d, Point2d>(
						_points, _points[0].Point, pos,
						(l, a1, a2) =>
						{
							l[0].Point = a2;
							if (_startLine != null)
							{
								// Only when the neighbour is the kept start line's To is the user
								// editing that floor line, so its From and _newStartPoint follow.
								// With just two points, both kept lines describe the same floor
								// line, so _endLine moves too.
								if (l.Count > 1 && l[1].Point == _startLine.To)
								{
									_newStartPoint = a2;
									_startLine.From = a2;
									if (l.Count == 2)
										_endLine.From = a2;
								}
							}
                        },
						(l, a1, a2) =>
						{
							// Undo restores the old position and runs the same start-line
							// bookkeeping.
							l[0].Point = a1;
							if (_startLine != null)
							{
								if (l.Count > 1 && l[1].Point == _startLine.To)
								{
									_newStartPoint = a1;
									_startLine.From = a1;
									if (l.Count == 2)
										_endLine.From = a1;
                                }
							}
                        });
					CommandContainer.Execute(c);
				}
				else
				{
                    var pos = new Line2d(_points[_points.Count - 2].Point, _points[_points.Count - 1].Point).GetPointOnPosition(length);
					int lastIndex = _points.Count - 1;
					var cmd = new Command<List<PointObj>, Point2d, Point2d>(
						_points, _points[lastIndex].Point, pos,
						(l, a1, a2) =>
						{
							l[l.Count - 1].Point = a2;
							if (_endLine != null)
							{
								// Mirror of the reversed case for the end of the chain: the kept
								// end line's To and _newEndPoint follow the last point.
								if (l.Count > 1 && l[l.Count - 2].Point == _endLine.From)
								{
									_newEndPoint = a2;
									_endLine.To = a2;
									if(l.Count == 2)
										_startLine.To = a2;
                                }
							}
                        },
						(l, a1, a2) =>
						{
							l[l.Count - 1].Point = a1;
							if (_endLine != null)
							{
								if (l.Count > 1 && l[l.Count - 2].Point == _endLine.From)
								{
									_newEndPoint = a1;
									_endLine.To = a1;
									if (l.Count == 2)
										_startLine.To = a1;
                                }
							}
                        });
					CommandContainer.Execute(cmd);
				}
				RefreshToolView();
			}

			return string.Empty;
		}

		protected void AddDoor()
		{
			// A door needs an existing end segment to give its direction.
			if (_points.Count > 1)
			{
				Command c;
                if (Reversed)
				{
					var line = new Line2d(_points[1].Point, _points[0].Point);
					var v = new PointObj();
					v.AddType(PointType.Wall);
					// Continues straight past the active end by the default door width, so the new
					// segment is the door opening.
					var p = line.GetPointOnPosition(line.Length + Model.Shape.Settings.DefaultDoorWidth.Value);
					v.Point = p;

					c = new Command<List<PointObj>, PointObj>(
						_points, v,
						(l, pv) =>
						{
							// The kept floor's start corner keeps its Wall type so it stays a
							// floor vertex. Any other end point loses it, so DoneTool folds the
							// door into one straight wall.
							if(l[0].Point != _startLine.From)
								l[0].RemoveType(PointType.Wall);
							l[0].AddType(PointType.DoorEnd);
							pv.AddType(PointType.DoorStart);
							// The new point goes at the front with DoorStart, because Draw and
							// DoneTool read DoorStart on a point as marking the segment to the
							// next point.
							l.Insert(0, pv);
						},
						(l, pv) =>
						{
							// Undo drops the inserted point and turns the old end back into a
							// plain wall corner.
							l.RemoveAt(0);
							l[0].RemoveType(PointType.DoorEnd);
							l[0].AddType(PointType.Wall);
						});
				}
				else
				{
					var line = new Line2d(_points[Points.Count - 2].Point, _points[Points.Count - 1].Point);
					var v = new PointObj();
					v.AddType(PointType.Wall);
					var p = line.GetPointOnPosition(line.Length + Model.Shape.Settings.DefaultDoorWidth.Value);
					v.Point = p;

					c = new Command<List<PointObj>, PointObj>(
						_points, v,
						(l, pv) =>
						{
							// Same rule at the back: the kept floor's end corner stays a wall, and
							// the old last point gets DoorStart for the segment to the new point.
							if (l[l.Count - 1].Point != _endLine.To)
								l[l.Count - 1].RemoveType(PointType.Wall);
							l[l.Count - 1].AddType(PointType.DoorStart);
							pv.AddType(PointType.DoorEnd);
							l.Add(pv);
						},
						(l, pv) =>
						{
							l.RemoveAt(l.Count - 1);
							l[l.Count - 1].RemoveType(PointType.DoorStart);
							l[l.Count - 1].AddType(PointType.Wall);
						});
                }
				CommandContainer.Execute(c);
				RefreshToolView();
			}
		}

		#endregion Overridden Methods

		#region Overridden Gestures

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			var pt = gestureRecognizer.GetLocation(0);
			// Shifts the touch 32 pixels up and left, so the placed point sits beside the finger
			// instead of under it.
			pt.X -= 32f;
			pt.Y -= 32f;
			var point = DeviceToLogical(new Point2d(pt.X, pt.Y));

			if (_points.Count > 0)
			{
				// Align point
				SetAlignmentArgs();
				_currentPoint = _alignRule.Align(point);
			}
			else
			{
				_currentPoint = point;
			}

			if (gestureRecognizer.IsDone)
			{
				// If distance between current point and the start point is small enough,
				// end the command.
				if (_points.Count > 2 && _p2pRule.IsAligned)
				{
					DoneTool();
					return;
				}

				if (Reversed)
				{
					// Adds at the active end: index 0 when Reversed, otherwise after the last
					// point.
					AddPointCommand(_points[0], 0);
				}
				else
				{
                    AddPointCommand(_points[Points.Count - 1], Points.Count);
				}

				_currentPoint = null;
				// Reset alignRules
				_alignRule.Reset();
				_triangulor.ResetReferencePoint();
				return;
			}

			RefreshToolView();
		}

		public void AddPointCommand(PointObj pvEnd, int index)
		{
			var pv = new PointObj { Point = _currentPoint.Value };
			pv.AddType(PointType.Wall);

			// Process parallel
			if (_points.Count > 1)
			{
				PointObj pvStart;
				PointType pType;
				if (Reversed)
				{
					pvStart = _points[1];
					pType = PointType.DoorStart;
				}
				else
				{
					pvStart = _points[Points.Count - 2];
					pType = PointType.DoorEnd;
				}

				// When the new segment runs straight on from a door segment, the door's far point
				// loses Wall, so DoneTool does not make it a floor corner.
				if (LineHelper.IsTwoLineParallel(pvStart.Point, pvEnd.Point, pvEnd.Point, pv.Point) &&
					pvEnd.ContainsType(pType))
				{
					CommandContainer.ExecuteQueue(
						() => pvEnd.RemoveType(PointType.Wall),
						() => pvEnd.AddType(PointType.Wall));
				}
			}

			// Missing Wall
			if (_points.Count > 0 && _missingWallItem.IsSelected)
			{
				// MissingWall goes on the point that starts the new segment in list order: the new
				// point when Reversed, the old end otherwise.
				if (Reversed)
                {
					CommandContainer.ExecuteQueue(PointType.MissingWall, pv.AddType, pv.RemoveType);
                }
				else
				{
                    CommandContainer.ExecuteQueue(PointType.MissingWall, pvEnd.AddType, pvEnd.RemoveType);
                }

			}

			// The insertion and the triangulator reset are queued as commands, so undo removes the
			// point and its type changes together.
			CommandContainer.ExecuteQueueListInsert(_points, index, pv);
			CommandContainer.Execute(() => _triangulor.ClearReferencePoint());
		}

		#endregion Overridden Gestures

		#region Overridden Drawing Method

		public override void Draw(Android.Graphics.Canvas canvas)
		{
			// Segment i runs from point i to i+1; its door and missing-wall marks are read from
			// point i.
			for (int i = 0; i < _points.Count - 1; i++)
			{
				DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
				var from = LogicalToDevice(_points[i].Point);
				var to = LogicalToDevice(_points[i + 1].Point);
				var pvt = _points[i];
				Paint.Color = Android.Graphics.Color.Blue;
				DrawHelper.DrawLine(canvas, from, to, Paint);
				DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
				DrawHelper.DrawDimension(canvas, Coordinate, _points[i].Point, _points[i + 1].Point, Paint);

				// door start/end
				if (pvt.ContainsType(PointType.DoorStart))
				{
					DrawerManager.DrawScheme.SetDefaultFillPaint(Paint); ;
					Paint.Color = Android.Graphics.Color.Red;
					canvas.DrawCircle((float)from.X, (float)from.Y, 3, Paint);
					canvas.DrawCircle((float)to.X, (float)to.Y, 3, Paint);

					DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
					Paint.Color = Android.Graphics.Color.Red;
					DrawHelper.DrawLine(canvas, from, to, Paint);
				}

				if (pvt.ContainsType(PointType.MissingWall))
				{
					DrawHelper.DrawDashLine(canvas, Paint, from, to, Android.Graphics.Color.Green, 3, new float[] { 2, 2 });
				}
			}

			if (_points.Count > 0 && _currentPoint.HasValue)
			{
				var lastPoint = Reversed ? _points[0].Point : _points[_points.Count - 1].Point;
				var currentPointOnDevice = LogicalToDevice(_currentPoint.Value);
				DrawHelper.DrawLine(canvas, LogicalToDevice(lastPoint), currentPointOnDevice, Paint);
				DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);

				if (Reversed)
				{
					DrawHelper.DrawDimension(canvas, Coordinate, _currentPoint.Value, lastPoint, Paint);
					// A grey guide extends the rubber-band line far past the pointer along the
					// same direction.
					var pos = LogicalToDevice(new Line2d(lastPoint, _currentPoint.Value).GetPointOnPosition(60000));
                    DrawHelper.DrawDashLine(canvas, Paint, currentPointOnDevice, pos, Android.Graphics.Color.Gray, 1f, new float[] { 5, 5 });
				}
				else
				{
					DrawHelper.DrawDimension(canvas, Coordinate, lastPoint, _currentPoint.Value, Paint);
					var pos = LogicalToDevice(new Line2d(lastPoint, _currentPoint.Value).GetPointOnPosition(60000));
                    DrawHelper.DrawDashLine(canvas, Paint, currentPointOnDevice, pos, Android.Graphics.Color.Gray, 1f, new float[] { 5, 5 });
                }
			}

			TriangulationDrawing.Draw(_triangulor, canvas, Coordinate, _currentPoint, Paint);

			// A purple cross and circle mark the active end where the next point will attach.
			if (_points.Count > 1)
			{
				Point2d ptFirst;
				if (Reversed)
				{
					ptFirst = LogicalToDevice(_points[0].Point);
				}
				else
				{
                    ptFirst = LogicalToDevice(_points[_points.Count - 1].Point);
                }

				DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
				Paint.Color = Android.Graphics.Color.Purple;
				DrawHelper.DrawLine(canvas, new Point2d(ptFirst.X, ptFirst.Y - 15), new Point2d(ptFirst.X, ptFirst.Y + 15), Paint);
				DrawHelper.DrawLine(canvas, new Point2d(ptFirst.X - 15, ptFirst.Y), new Point2d(ptFirst.X + 15, ptFirst.Y), Paint);
				canvas.DrawCircle((float)ptFirst.X, (float)ptFirst.Y, 8, Paint);
			}

			if (_currentPoint != null && _currentPoint.HasValue)
			{
				var pt = _currentPoint.Value;
				var ptOnDevice = LogicalToDevice(pt);
				ReusePath.CreateCrosshairPath((float)ptOnDevice.X, (float)ptOnDevice.Y, View.Width, View.Height);
				DrawerManager.DrawScheme.SetCrosshairPaint(Paint);
				canvas.DrawPath(ReusePath, Paint);
			}

			DrawAlignment(canvas);

			// Highlights the end segment whose length the minus-distance input will shorten.
			if (_minusDistanceItem.IsSelected && _points.Count > 1)
			{
				if (Reversed)
				{
					DrawHelper.DrawDashLine(
						canvas, Paint,
						Coordinate.LogicalToDevice(_points[0].Point),
						Coordinate.LogicalToDevice(_points[1].Point),
						Android.Graphics.Color.White, 5, new float[] { 10, 10 });
				}
				else
				{
                    DrawHelper.DrawDashLine(
						canvas, Paint,
						Coordinate.LogicalToDevice(_points[_points.Count - 1].Point),
						Coordinate.LogicalToDevice(_points[_points.Count - 2].Point),
						Android.Graphics.Color.White, 5, new float[] { 10, 10 });
				}
			}
		}

		#endregion Overridden Drawing Method

		public override void DoneTool()
		{
			// Needs at least three drawn points and at least two kept corners; otherwise nothing
			// changes and the model view is only refreshed.
			if (Points.Count > 2 && _remainPoints.Count > 1)
			{
                var points = new List<Point2d>();
				var floorDoor = new List<TempDoor>();
				var floorMissWall = new List<Line2d>();
                List<Point2d> polyPoints = new List<Point2d>();
                foreach (var pointObj in Points)
                {
					polyPoints.Add(pointObj.Point);
                }
                // The winding decides each door's line direction and FromLeft, so the door faces
                // the same way whichever end was drawn.
                var isClockWise = (new Polygon2d(polyPoints, false)).IsClockwise;
                if (_missingWallItem.IsSelected)
				{
					var v = GetLastPoint();
					v.AddType(PointType.MissingWall);
				}

                Point2d startPos = new Point2d();
				for (int i = 0; i < Points.Count; i++)
				{
					// Only Wall or MissingWall points become floor vertices; startPos keeps the
					// last such corner, so a door's Position is its distance from the corner
					// before it.
					if (Points[i].ContainsType(PointType.Wall) || Points[i].ContainsType(PointType.MissingWall))
					{
						startPos = Points[i].Point;
						points.Add(Points[i].Point);
					}

					// door
					if (Points[i].ContainsType(PointType.DoorStart))
					{
						var door = new TempDoor { Width = Points[i].Point.Distance(Points[i + 1].Point) };
						if (isClockWise)
						{
							door.Line = new Line2d(Points[i].Point, Points[i + 1].Point);
							door.Position = Points[i].Point.Distance(startPos);
							door.FromLeft = true;
						}
						else
						{
                            door.Line = new Line2d(Points[i + 1].Point, Points[i].Point);
                            door.Position = Points[i].Point.Distance(startPos);
                            door.FromLeft = false;
                        }

						floorDoor.Add(door);
					}

					// miss wall
					if (Points[i].ContainsType(PointType.MissingWall))
					{
                        // The index wraps, so a missing wall on the last point closes back to the
                        // first.
                        floorMissWall.Add(new Line2d(Points[i].Point, Points[(i + 1) % Points.Count].Point));
					}
				}

                // Kept chain ends, using the moved positions when a typed length changed them.
                Point2d firstPos = _newStartPoint != null && _newStartPoint.HasValue ? _newStartPoint.Value : _remainPoints[0];
				Point2d endPos = _newEndPoint != null && _newEndPoint.HasValue ? _newEndPoint.Value : _remainPoints[_remainPoints.Count - 1];
				var firstPointsRoom = new List<IFloorLine>();
				var endPointsRoom = new List<IFloorLine>();
				bool isStart = false;
				bool isEnd = false;

				// Skips the kept stretch between firstPos and endPos, because those lines stay in
				// the floor. Lines before firstPos go to the first list; from endPos on, the end
				// list wraps to index 0. Example: kept p0..p3 and drawn q1,q2 give p3→q1, q1→q2,
				// q2→p0.
				for (int i = 0; i < points.Count; i++)
				{
					if (points[i] != firstPos && !isStart)
					{
						firstPointsRoom.Add(FepShapeFactory.Instance.CreateFloorLine(points[i], points[i+1]));
					}
					else
					{
						isStart = true;
						if (points[i] == endPos || isEnd)
						{
							isEnd = true;
							endPointsRoom.Add(FepShapeFactory.Instance.CreateFloorLine(points[i], points[(i+1) % points.Count]));
						}
					}
				}

				// Joining the lists gives one chain running from the kept end round to the kept
				// start.
				endPointsRoom.AddRange(firstPointsRoom);

                if (Floor != null && this.Floor is Floor)
				{
					using (var transaction = CommandManager.Start())
                    {					    
						var floor = Floor as Floor;
						var totalLineCount = floor.GeoRegion.Lines.Count;
						// The first deleted line's From and its predecessor's To are where the
						// kept end line ends, so both take the moved end point.
						if (_newEndPoint != null && _newEndPoint.HasValue)
						{
							var right = _delHandleList[0];
							floor.GeoRegion.Lines[right].From = _newEndPoint.Value;
							floor.GeoRegion.Lines[((right - 1 + totalLineCount) % totalLineCount)].To = _newEndPoint.Value;
						}
						if (_newStartPoint != null && _newStartPoint.HasValue)
						{
							// Likewise, the last deleted line's To and its successor's From take
							// the moved start point.
							var left = _delHandleList[_delHandleList.Count - 1];
							floor.GeoRegion.Lines[left].To = _newStartPoint.Value;
							floor.GeoRegion.Lines[((left + 1) % totalLineCount)].From = _newStartPoint.Value;
						}

						// Removes from the back so the indices still to be checked do not shift.
						for (int i = floor.GeoRegion.Lines.Count - 1; i >= 0; i--)
						{
							if (_delHandleList.Contains(i))
							{
								floor.GeoRegion.Lines.Remove(floor.GeoRegion.Lines[i]);
							}
						}

						var startHandle = -1;
						// A run that includes index 0 or ends on the last line wraps the list, so
						// new lines go in at the front. Otherwise they go where the run started.
						// Example: 6 lines with [2,3] leave 0,1,4,5, and the new lines go in at
						// index 2.
						if (_delHandleList.Contains(0) || _delHandleList[_delHandleList.Count-1] == totalLineCount - 1)
						{
							startHandle = 0;
                        }
						else if (_delHandleList[0] == _delHandleList[_delHandleList.Count - 1] ||
								_delHandleList[0] != 0 && _delHandleList[_delHandleList.Count - 1] != totalLineCount - 1)
						{
							startHandle = _delHandleList[0];
						}
						if (startHandle != -1)
						{
                            foreach (var floorLine in endPointsRoom)
							{
								floor.GeoRegion.Lines.Insert(startHandle, floorLine.GeoLine);
								startHandle += 1;
                            }
						}
                        var hasNewDoor = false;
                        foreach (var l in floor.GeoRegion.Lines)
                        {
                            var fl = l as IFloorLine;
                            var pntStart = fl.GeoLine.From;
                            var pntEnd = fl.GeoLine.To;
                            for (int i = floorMissWall.Count - 1; i >= 0; i--)
                            {
                                var missStart = floorMissWall[i].From;
                                var missEnd = floorMissWall[i].To;
                                // Missing Wall
                                if (LineHelper.IsTwoLineParallel(pntStart, pntEnd, missStart, missEnd) &&
                                    LineHelper.IsPointOnSegment(new Point2d((missStart.X + missEnd.X) / 2.0, (missStart.Y + missEnd.Y) / 2.0), pntStart, pntEnd))
                                    fl.MissingWall = true;
                            }

							bool found = false;
                            //Door 
                            for (int i = floorDoor.Count - 1; i >= 0; i--)
							{
								var flStart = floorDoor[i].Line.From;
								var flEnd = floorDoor[i].Line.To;
								// A door attaches to a parallel floor line containing its start
								// point; once valid it is removed from the pending list, so it is
								// placed only once.
								if (LineHelper.IsTwoLineParallel(pntStart, pntEnd, flStart, flEnd) &&
									LineHelper.IsPointOnSegment(flStart, pntStart, pntEnd))
								{
									var door = Shape.Factory.CreateDoor();
									door.FloorLine = fl;
									door.Position = floorDoor[i].Position;
									door.FromLeft = floorDoor[i].FromLeft;

									door.Width = floorDoor[i].Width;
									door.IgnoreFloorArea = false;
									door.Style = Fep.FepModel.FepShapeSettings.CurrentInstance.DefaultDoorStyle;
									door.Height = Shape.Settings.DefaultDoorHeight.Value; ;
									door.Update();

									if (door.IsValidOnFloorLine)
									{
										door.UpdateLabelPos();
										_room.AddWallUnit(door);
                                        floorDoor.Remove(floorDoor[i]);
                                        hasNewDoor = true;
                                        found = true;
                                    }
                                }
							}
							if (found)
							{
								// Only walls that received a door are rebuilt here.
								fl.Wall.Update(true);
							}
                        }

                        if (hasNewDoor)
						{
                            LayerContext.Layer.UpdateDoorWindow();
						}

                        // Recomputes the floor, forces anticlockwise winding and refreshes walls
                        // and labels before the transaction commits.
                        Fep.Model.Shape.UpdateFloor(_room.Floor, false);
						_room.Floor.GeoRegion.MakeAntiClockwise();
						_room.UpdateWallSection();
                        _room.UpdateWall(false);
						_room.Floor.Update();
						_room.UpdateLabelPos();
						CommandManager.Commit();
                    }
                    RefreshToolView();
				}
            }
			else
			{
				RefreshModelView();
			}
			Clear();

			// Resets the diagram toggle for the next use.
			_toggleDiagramItem.IsSelected = false;

			base.DoneTool();
		}

		public override void Leave()
		{
			base.Leave();
			// Undoes the hidden room and the pushed view option from Enter.
			LayerContext.RemoveHiddenShape(_room);
			DrawerManager.PopViewOption();
		}

		public override void Finish()
		{
			// Finishing applies the drawn outline before the base tool ends.
			DoneTool();
			base.Finish();
		}

		protected override void Clear()
		{
			base.Clear();
			// Minus distance is switched off so it does not carry over to the next input.
			_minusDistanceItem.IsSelected = false;
		}
	}
}
