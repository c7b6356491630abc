/*
 * Lets the user pick which floor edges of a room to open before it is edited as a polygonal room.
 * The room is added to the hidden shapes while the tool draws its outline itself. Tapping an
 * edge's delete handle adds that edge's index to _deletedHandleList, which grows only as one run
 * of neighbouring edges, possibly wrapping from the last index to 0; each addition goes through
 * CommandContainer with a matching removal. Tapping the floor of another room switches to it and
 * drops the marks and their history. Continue passes the room and the indices to
 * ReopenPolygonalRoomTool.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.View;
using AndroidX.AppCompat.Widget;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools;

public class ReopenRoomTool : DiscreteTool
{
    private Path _path = new Path();
    private IFepRoom _room;
    /// <summary>
    /// Marked edge indices in run order: the first element is where the run starts and the last
    /// where it ends, so with 6 edges [5, 0, 1] is a run that wraps.
    /// </summary>
    protected List<int> _deletedHandleList = new List<int>();
    private IMenuItem _continueButton;

    public override int MenuResource => Gartatec.ValvoLio.Resource.Menu.continue_menu;

    public ReopenRoomTool(ToolManager toolManager) : base(toolManager)
    {
    }

    protected override void RegisterMenuItems(IMenu menu)
    {
        _continueButton = menu.FindItem(Gartatec.ValvoLio.Resource.Id.tool_action_continue);
        // Continue stays hidden until the first edge is marked.
        _continueButton.SetVisible(false);
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        // An empty argument list throws; args[0] is expected to be the room to reopen.
        if (args.Length == 0)
        {
            throw new Exception();
        }

        _room = args[0] as IFepRoom;

        // The room stays among the hidden shapes while the tool is active; Leave and a room switch
        // remove it again.
        LayerContext.AddHiddenShape(_room);
        _deletedHandleList.Clear();
        RefreshToolView();
        RefreshModelView();
    }

    public override bool OnActionItemClicked(ActionMode mode, IMenuItem item)
    {
        // The click is logged before the item is checked, and true is returned for any item.
        var className = FirebaseAnalyticsHelper.GetObjectClickName(this, "continue_menu");
        Host.Activity.LogClickEvent(className);

        if (Gartatec.ValvoLio.Resource.Id.tool_action_continue == item.ItemId)
        {
            EnterEditPolygonalRoom();
        }

        return true;
    }

    private Handle HitTestRoomFloorLineDeleteHandler(PointF point)
    {
        // Only the delete handles of the room being reopened are hit-tested; other rooms are
        // skipped.
        foreach (IShape shape in LayerContext.GetAllShapes())
        {
            if (shape.ShapeType == ShapeType.Room)
            {
                if (shape is IRoom room && ReferenceEquals(room, _room))
                {
                    Handle handle = HandleHelper.HitRoomFloorLineDeleteHandle(room, point, Coordinate);
                    if (handle != null) return handle;
                }
            }
        }

        return null;
    }

    public override void Tap(TapGestureRecognizer gestureRecognizer)
    {
        base.Tap(gestureRecognizer);
        if (gestureRecognizer.State != GestureRecognizerState.Ended)
            return;
        var handle = HitTestRoomFloorLineDeleteHandler(gestureRecognizer.GetLocation(0));
        //如果没找到handle 直接切换房间
        if (handle != null && _room != null)
        {
            int index = handle.Index;
            // Tapping an edge that is already marked does nothing.
            if (_deletedHandleList.Contains(index))
            {
                return;
            }
            if (_deletedHandleList.Count == 0)
            {
                // Each mark is a Command whose undo removes the element it added: the last one
                // after an append, the first one after an insert at the front.
                Command<List<int>, int> command = new Command<List<int>, int>(_deletedHandleList, index,
                    (list, value) => list.Add(value), (list, _) => list.RemoveAt(_deletedHandleList.Count - 1));
                CommandContainer.Execute(command);
                _continueButton.SetVisible(true);
            }
            else
            {
                var count = _room.Floor.GeoRegion.Lines.Count;
                // Once the list holds count - 1 entries no more marks are added, so at least one
                // edge is left unmarked.
                if (_deletedHandleList.Count < count - 1)
                {
                    // A tap before the run's first index extends the run backwards when it is
                    // adjacent, or continues a wrapped run forwards. Example with 6 edges: [3,4,5]
                    // and a tap on 0 gives [3,4,5,0]; [5,0,1] and a tap on 2 appends through the
                    // index == last + 1 check.
                    if (index < _deletedHandleList[0])
                    {
                        if (index == _deletedHandleList[0] - 1)
                        {
                            Command<List<int>, int> command = new Command<List<int>, int>(_deletedHandleList, index,
                                (list, value) => list.Insert(0, value), (list, _) => list.RemoveAt(0));
                            CommandContainer.Execute(command);
                        }
                        else if (index == _deletedHandleList[_deletedHandleList.Count - 1] + 1 ||
                                 (_deletedHandleList[_deletedHandleList.Count - 1] == count - 1 && index ==
                                     (_deletedHandleList[_deletedHandleList.Count - 1] + 1) % count))
                        {
                            Command<List<int>, int> command = new Command<List<int>, int>(_deletedHandleList, index,
                                (list, value) => list.Add(value), (list, _) => list.RemoveAt(_deletedHandleList.Count - 1));
                            CommandContainer.Execute(command);
                        }
                    }
                    else if (index > _deletedHandleList[_deletedHandleList.Count - 1])
                    {  
                        if (index == _deletedHandleList[_deletedHandleList.Count - 1] + 1)
                        {
                            Command<List<int>, int> command = new Command<List<int>, int>(_deletedHandleList, index,
                                (list, value) => list.Add(value), (list, _) => list.RemoveAt(_deletedHandleList.Count - 1));
                            CommandContainer.Execute(command);
                        }
                        else if (_deletedHandleList[0] == 0 && index == count - 1)
                        {
                            Command<List<int>, int> command = new Command<List<int>, int>(_deletedHandleList, index,
                                (list, value) => list.Insert(0, value), (list, _) => list.RemoveAt(0));
                            CommandContainer.Execute(command);
                        }
                    }
                }
            }

            RefreshModelView();
            RefreshToolView();
        }
        else
        {
            var point = gestureRecognizer.GetLocation(0).ToPoint2d();
            var pointOnLogical = DeviceToLogical(point);
            var shape = LayerContext.HitTestShape(pointOnLogical);
            // A tap that misses every handle switches rooms only when it lands on the floor of a
            // different room.
            if (shape is { ShapeType: ShapeType.Floor })
            {
                if (shape.Parent is IFepRoom room && room != _room)
                {
                    LayerContext.RemoveHiddenShape(_room);
                    _room = room;
                    LayerContext.Select(_room);
                    LayerContext.AddHiddenShape(_room);
                    _deletedHandleList.Clear();
                    // The command history is cleared with the marks so old undo entries cannot act
                    // on the new room's list.
                    CommandContainer.Clear();
                    RefreshToolView();
                    RefreshModelView();
                }
            }
        }
    }

    public override void Draw(Canvas canvas)
    {
        if (_room is null)
        {
            return;
        }

        if (_room.Floor is not null)
        {
            // With no marks the room's wall section is drawn; once edges are marked, only the
            // unmarked ones are outlined.
            if (_deletedHandleList.Count == 0)
            {
                _room.DrawWallSection(canvas, Coordinate, Paint);
            }
            else
            {
                DrawFloorLines(canvas);
            }
        }

        _room.DrawFloorLineDeleteHandle(canvas, Coordinate, _deletedHandleList);
    }

    private void DrawFloorLines(Canvas canvas)
    {
        IList<Line2dObj> lines = _room.Floor.GeoRegion.Lines;
        // Walks from the edge after the run's last index round to the run's first index, so only
        // unmarked edges are drawn. Example with 6 edges and marks [1,2]: edges 3, 4, 5 and 0 are
        // drawn, stopping at 1.
        int index = _deletedHandleList[_deletedHandleList.Count - 1] + 1;
        int endIndex = _deletedHandleList[0];
        // The path starts at the From point of the first unmarked edge, and each step adds that
        // edge's end as an arc or a straight segment.
        Point pointDevice = Coordinate.LogicalToDevice(lines[index % lines.Count].From).ToPoint();
        _path.Reset();
        _path.MoveTo(pointDevice.X, pointDevice.Y);
        for (int i = 0; i < lines.Count; i++)
        {
            int key = index % lines.Count;
            if (key == endIndex)
            {
                break;
            }

            Line2dObj line = lines[key];
            if (line.IsValidArc)
            {
                ShapeDrawHelper.BuildArc(_path, line as Arc2dAbs, Coordinate);
            }
            else
            {
                var p = Coordinate.LogicalToDevice(line.To).ToPoint();
                _path.LineTo(p.X, p.Y);
            }

            index++;
        }

        canvas.Save();
        DrawerManager.DrawScheme.SetDefaultPaint(Paint);
        Paint.Color = Color.LightGray;
        Paint.StrokeWidth = 3;
        Paint.SetStyle(Paint.Style.Stroke);
        canvas.DrawPath(_path, Paint);
        canvas.Restore();
    }

    public void EnterEditPolygonalRoom()
    {
        // Nothing happens until at least one edge is marked.
        if (_deletedHandleList.Count < 1)
        {
            return;
        }

        // The tool is finished first, then ReopenPolygonalRoomTool is pushed with the room and the
        // marked indices.
        DoneTool();
        Push(typeof(ReopenPolygonalRoomTool), _room, _deletedHandleList);
    }

    public override void Leave()
    {
        base.Leave();
        // Removes from the hidden shapes the room added on Enter or on the last room switch.
        LayerContext.RemoveHiddenShape(_room);
        RefreshToolView();
        RefreshModelView();
    }
}
