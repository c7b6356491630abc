/*
 * Drags one plan line of a plan region sideways, keeping its direction. The line is the first
 * shape held by the base MoveTool, and its region and floor come from the Parent chain. When the
 * drag ends, Move removes the whole region if the end point lies outside the floor, or else
 * UploadPlanRegion shifts the line by the drag offset and moves the shared corners to where the
 * shifted line meets its two neighbours. That edit runs as one command and is cancelled if the new
 * outline crosses itself or flips. DoDraw previews the shifted line and turns it red when it would
 * fall outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Droid;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
    public class MoveDividerTool: MoveTool
    {
        private Line2d _reuseLine;
        /// <summary>
        /// These properties walk the parent chain again on every access, so they always follow the
        /// current first shape.
        /// </summary>
        IPlanLine PlanLine => this._shapes.FirstOrDefault() as IPlanLine;
        IPlanRegion PlanRegion => PlanLine.Parent as IPlanRegion;
        private IFepFloor Floor => PlanRegion.Parent as IFepFloor;
        public  MoveDividerTool(ToolManager toolManager) : base(toolManager)
        {
            _reuseLine = new Line2d(0, 0, 0, 0);
        }
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            ModelToolHost.ToolView.TapShape = null;
        }
        protected override void Move()
        {
            var floor = this.Floor;
            // A negative Contains result counts as outside. DoDraw uses the same test, so a red
            // preview matches the case that removes the region.
            var isccontains = floor.GeoRegion.Contains(this._endPoint.Value);
            // 判断这个面有没有包含我们的端点
            if( isccontains < 0  )
            {
                // 说明没包含
                // 自己把这个，给他移除，记得保存
                using (CommandManager.Start("", false, "Move"))
                {
                    // The region is removed and the floor updated within a single command.
                    floor.PlanRegions.Remove(PlanRegion);
                    floor.Update();
                    CommandManager.Commit();
                }
            }
            else
            {
                UploadPlanRegion();
            }
        }
        protected override void DoDraw(Canvas canvas)
        {
            base.DoDraw(canvas);
            Point2d sp = LogicalToDevice(this._startPoint.Value);
            Point2d ep = LogicalToDevice(this._endPoint.Value);
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Alpha = 127;
            Paint.StrokeWidth = 2 * Coordinate.Scale;
            canvas.Save();
            var isccontains = Floor.GeoRegion.Contains(this._endPoint.Value);
            if( isccontains < 0 )
            {
                // 这个意思，判断完之后， 这个布局轮廓的这一条线，就是不包裹，
                // 我们选择变成红，来提示用户。
                Paint.Color = Color.Red;
                // 先平移到原地  相对平移, 这个平移的意思，贴合我们的偏移量
            }
            // Translating by the device offset between start and end draws the line at its old
            // logical place, shifted by the drag. Save and Restore keep the translation from
            // reaching later drawing.
            canvas.Translate((float)(ep.X - sp.X), (float)(ep.Y - sp.Y));
            DrawHelper.DrawLine(canvas, this.PlanLine.GeoLine, this.Coordinate, this.Paint);
            canvas.Restore();
        }
        private void UploadPlanRegion()
        {
            var planLine = this.PlanLine;
            var planRegion = planLine.Parent as IPlanRegion;
            var poly = planRegion.GeoRegion;
            var line = planLine.GeoLine;
            var lines = planRegion.PlanLines.ToList();
            var index = lines.IndexOf(planLine);
            // Neighbours wrap around the list. With 5 lines, index 0 has prior 4, and index 4 has
            // next 0.
            var priorIndex = index == 0 ? lines.Count - 1 : index - 1 ; 
            var nextIndex = index == lines.Count -1 ? 0 : index + 1;
            // If the next line in list order does not start where this line ends, the whole list
            // is searched, and the first line that starts at line.To is used.
            if( ! lines[nextIndex].GeoLine.From.Equals(line.To))
            {
                nextIndex = -1;
                for(var i = 0; i < lines.Count; i++)
                {
                    if (lines[i].GeoLine.From.Equals(line.To) ){
                        nextIndex = i;
                        break;
                    }
                }
            }
            if (!lines[priorIndex].GeoLine.To.Equals(line.From))
            {
                priorIndex = -1;
                for (var i = 0; i < lines.Count; i++)
                {
                    if (lines[i].GeoLine.To.Equals(line.From))
                    {
                        priorIndex = i;
                        break;
                    }
                }
            }
            // If no connected neighbour is found on either side, nothing is changed and no command
            // is opened.
            if (priorIndex < 0 || nextIndex < 0)
            {
                return;
            }
            var priorLine = lines[priorIndex].GeoLine;
            var nextLine = lines[nextIndex].GeoLine;

            // Example: a drag from (1,1) to (3,2) gives an offset of (2,1), so a line from (0,0)
            // to (4,0) becomes (2,1) to (6,1).
            var offset = _endPoint.Value - _startPoint.Value;

            var reuseLine = new Line2d(line.From + offset, line.To + offset);

            
            // nextLineCrossPoint holds the crossing with the prior line and becomes the new From.
            // priorLineCrosspoint holds the crossing with the next line and becomes the new To.
            CrossPoint2d nextLineCrossPoint = new CrossPoint2d();
            CrossPoint2d priorLineCrosspoint = new CrossPoint2d();
            

            if (priorLine.IsValidArc)
            {
                // # 检测圆弧和直线是否相交
                // # 交点落在别的线上
                var next1 = new CrossPoint2d();
                var next2 = new CrossPoint2d();
                GeoApiLine.Arc_Line_Crosses(priorLine as Arc2dAbs, reuseLine, ref next1, ref next2);
                // An arc can meet the line twice. The crossing nearer the prior line's To, the
                // corner being moved, is kept, and a tie goes to next1.
                if( ( next1  - priorLine.To ).Length <= (next2 - priorLine.To).Length )
                {
                    nextLineCrossPoint = next1;
                }
                else
                {
                    nextLineCrossPoint = next2;
                }
            }
            else
            {
                GeoApiLine.Line_Crosses(priorLine as Line2dAbs,reuseLine, ref nextLineCrossPoint);
            }
            if (nextLine.IsValidArc)
            {
                var next1 = new CrossPoint2d();
                var next2 = new CrossPoint2d();
                GeoApiLine.Arc_Line_Crosses(nextLine as Arc2dAbs, reuseLine, ref next1, ref next2);
                // Here the crossing nearer the next line's From is kept, for the same reason.
                if (( next1  - nextLine.From ).Length <= (next2 - nextLine.From).Length)
                {
                    priorLineCrosspoint = next1;
                }
                else
                {
                    priorLineCrosspoint = next2;
                }
            }
            else
            {
                GeoApiLine.Line_Crosses(nextLine as Line2dAbs, reuseLine, ref priorLineCrosspoint);
            }
            using (CommandManager.Start("", false, "UploadPlanRegion"))
            {
                // All four endpoint writes happen inside the command, and the checks below cancel
                // it when the new shape is rejected.
                priorLine.To = nextLineCrossPoint;
                line.From = nextLineCrossPoint ;
                line.To = priorLineCrosspoint ;
                nextLine.From = priorLineCrosspoint ;
                var upperPlanLines = planRegion.PlanLines.ToList();
                // The check against crossings with the other lines runs only when the line count
                // is unchanged, because it reuses the indices found before the edit.
                if(lines.Count == upperPlanLines.Count )
                {
                    // 但是index可能改变了
                    for(var i = 0 ; i < upperPlanLines.Count ; i++ )
                    {
                        if( index != i && priorIndex != i && nextIndex != i )
                        {
                            var planrline = upperPlanLines[i].GeoLine;
                            
                            if(  planrline.Crosses(line)
                                )
                            {
                                CommandManager.Cancel();
                                return;
                            }
                        }
                    }
                    
                }


                // If the prior line crosses the next line, the outline has folded. A negative
                // signed area means its orientation has flipped.
                if(priorLine.Crosses(nextLine) || poly.SignedArea < 0)
                {
                    // 说明自己相交了， 或者说， 图形反转了。
                    CommandManager.Cancel();
                    return;
                }
                // The region is updated before its floor, and only then is the command committed.
                planRegion.Update();
                (planRegion.Parent as IFloor).Update();
                CommandManager.Commit();
            }

        }
    }
}
