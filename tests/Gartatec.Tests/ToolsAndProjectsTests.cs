/*
 * Checks the room outline measurer and the snap rules. A helper places points one at a time, as
 * the room tool does, each through the measurer's current locate state. The tests then check which
 * new points and closures are refused, including when tracing backwards. They also check how
 * combined and point-to-point snap rules move a point and report whether it aligned.
 */
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Tools;
using Gartatec.GeometryLib;
using Xunit;
using CommandManager = Gartatec.Commands.CommandManager;

namespace Gartatec.Tests
{
    public class ToolsAndProjectsTests
    {
        // Places each point the way the room tool does: set the pending point, then let the current state locate it.
        static PolygonMeasurer Measure(params (double X, double Y)[] points)
        {
            var measurer = new PolygonMeasurer();
            var commands = new CommandManager();
            foreach (var p in points)
            {
                measurer.CurrentPoint = new Point2d(p.X, p.Y);
                Assert.True(measurer.IsCurrentPointValid);
                measurer.CurrentLocateState.Locate(commands);
            }
            return measurer;
        }

        [Fact]
        public void RoomMeasurerRefusesSidesThatCrossTheOutline()
        {
            var measurer = Measure((0, 0), (4000, 0), (4000, 3000));
            // The side from (4000, 3000) to (2000, -1000) would cross the first side at (2500, 0),
            // so the point is refused.
            measurer.CurrentPoint = new Point2d(2000, -1000);
            Assert.False(measurer.IsCurrentPointValid);

            // A bow tie: the closing side would cross the second side.
            var bowTie = Measure((0, 0), (4000, 0), (0, 3000), (4000, 3000));
            Assert.False(bowTie.CanClose);

            // Traced backwards from the start point, the new corners go to the front and still close.
            var reversed = Measure((0, 0), (4000, 0));
            reversed.IsReversed = true;
            foreach (var p in new[] { new Point2d(0, 3000), new Point2d(4000, 3000) })
            {
                reversed.CurrentPoint = p;
                Assert.True(reversed.IsCurrentPointValid);
                reversed.CurrentLocateState.Locate(new CommandManager());
            }
            Assert.True(reversed.CanClose);
            Assert.Equal(new Point2d(4000, 3000), reversed.GetLastPoint());
        }

        [Fact]
        public void SnapRulesCombineAndForgetTheLastMatch()
        {
            var horizontal = new AlmostHorVertRule { ReferencePoint = new Point2d(0, 0) };
            var vertical = new AlmostHorVertRule { ReferencePoint = new Point2d(1000, 1000) };
            var both = new AndRule(horizontal, vertical);

            // (1010, 20) is near the horizontal through (0, 0) and the vertical through (1000,
            // 1000), so both coordinates snap, giving (1000, 0).
            Assert.Equal(new Point2d(1000, 0), both.Align(new Point2d(1010, 20)));
            Assert.True(both.IsAligned);

            var p2p = new PointToPointRule { ReferencePoint = new Point2d(0, 0), Length = 50 };
            // (30, 30) lies about 42 from the reference, within 50, so it snaps there. (300, 300),
            // about 424 away, is returned unchanged and clears IsAligned.
            Assert.Equal(new Point2d(0, 0), p2p.Align(new Point2d(30, 30)));
            Assert.True(p2p.IsAligned);
            Assert.Equal(new Point2d(300, 300), p2p.Align(new Point2d(300, 300)));
            Assert.False(p2p.IsAligned);
        }
    }
}
