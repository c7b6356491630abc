/*
 * Measures a side that runs along an existing reference line: the new last point is placed on that
 * line at a chosen distance from one of its ends. Enter records the line and the point through
 * queued commands. Length checks keep the point within the line. Resize moves both AlignedPoint
 * and the measurer's last point together and then pushes the command batch. The state never
 * locates points itself.
 */
using Gartatec.Commands;
using Gartatec.Dimensions;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class AlignLineState : MeasureState
    {
        private Line2dObj alignedLine;
        public Line2dObj AlignedLine 
        { 
            get
            {
                return alignedLine;
            }

            set
            {
                alignedLine = value;
            }
        }

        public Point2d? AlignedPoint { get; set; }

        public bool IsReverse { get; set; }

        public override bool IsCurrent
        {
            get
            {
                // Current only while a line is set and the recorded point still equals the
                // measurer's last point; once the last point moves elsewhere, the state is no
                // longer current.
                if (AlignedLine != null && AlignedPoint == Measurer.GetLastPoint())
                {
                    return true;
                }
                return false;
            }
        }

        public override bool CanLocate
        {
            get
            {
                // Locate throws for this state; its point only changes through Enter or Resize.
                return false;
            }
        }

        public AlignLineState(PolygonMeasurer measurer) : base(measurer)
        {
        }

        /// <summary>
        /// Both changes use ExecuteQueue without Push, so the caller decides when the batch is
        /// committed. The point is only recorded when a line is given, so passing a null line
        /// clears the line but leaves AlignedPoint as it was.
        /// </summary>
        public void Enter(CommandManager commandManager, Line2dObj line, Point2d? point)
        {
            Command command;
            if (line != alignedLine)
            {
                command = Command.Create(line, alignedLine, l => alignedLine = l);
                commandManager.ExecuteQueue(command);
            }
            if (point != AlignedPoint && line != null)
            {
                var command2 = Command.Create(point, AlignedPoint, p => AlignedPoint = p);
                commandManager.ExecuteQueue(command2);
            }
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            var alignedLineLength = new Length(alignedLine.Length);
            // Lengths beyond the reference line's own length are rejected first, compared as
            // Length values, so the point cannot run past the line; the message shows that maximum
            // formatted by the measurement settings.
            if (new Length(length) > alignedLineLength)
            {
                return new ValidateResult
                {
                    IsValid = false,
                    Message = "It should be less than or equal to " + Measurement.Measure.LengthToString(alignedLineLength.Value)
                };
            }
            // Negative lengths fail here; the last check is whether the side to the resized point
            // would cross the polygon.
            if (length < 0)
            {
                return new ValidateResult
                {
                    IsValid = false,
                    Message = "It should be greater than 0"
                };
            }
            return Measurer.ValidateLastLineCrosses(ResizeAlignedSide(length));
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            // AlignedPoint gets the same point that replaces the last point, which keeps IsCurrent
            // true after the resize.
            var alignedSidePoint = ResizeAlignedSide(length);
            var command = Command.Create<Point2d?>(alignedSidePoint, AlignedPoint, p => AlignedPoint = p);
            commandManager.ExecuteQueue(command);
            ReplaceLastPoint(commandManager, alignedSidePoint);
            commandManager.Push();
        }

        private Point2d ResizeAlignedSide(double length)
        {
            // Example: for a line of length 10 and length 4, the point is offset 4 from From
            // toward To, or from To toward From when IsReverse is set.
            if (IsReverse) return AlignedLine.To.Offset(AlignedLine.From, length);
            return AlignedLine.From.Offset(AlignedLine.To, length);
        }

        public override void Clear()
        {
            // Sets the properties directly, so clearing is not recorded as a command.
            AlignedLine = null;
            AlignedPoint = null;
            IsReverse = false;
        }
    }
}
