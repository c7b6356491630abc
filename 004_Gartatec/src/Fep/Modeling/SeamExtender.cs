/*
 * Makes seams movable and hit-tests them line by line instead of by area. Contains always answers
 * false, so only HitTest can find a seam.
 */
using Gartatec.GeometryLib;
using System;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class SeamExtender : ShapeExtender
    {
        public SeamExtender()
        {
            Ability = ShapeAbility.CanMove;
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence)
        {
            return false;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            // The predicate is checked before any geometry, so a rejected seam is skipped without
            // testing its lines.
            if ((null != predicate) && !predicate(shape)) return null;
            var seam = (shape as ISeam);
            foreach (var line in seam.Lines)
            {
                // The first line within tolerance returns the whole seam rather than the line. A
                // zero tolerence uses LineUtil's default band.
                if (LineUtil.Contains(line.GeoLine, coordinate, point, tolerence))
                {
                    return seam;
                }
            }
            return null;
        }

        public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            throw new NotImplementedException();
        }

        public override Point2d GetCenter(IShape shape, Coordinate coordinate)
        {
            throw new NotImplementedException();
        }
    }
}
