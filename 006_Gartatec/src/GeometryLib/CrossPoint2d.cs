/*
 * Holds one intersection point between a left-hand and a right-hand line, with a LinePart value
 * per side saying where the point lies on that line. Part bits are read and written through the
 * LinePart.All mask. The Tangent bit of each field is reused for two extra flags: the left field's
 * bit for IsTangent and the right field's bit for IsCollided. The struct converts implicitly to
 * its Point2d.
 */
namespace Gartatec.GeometryLib
{
    public struct CrossPoint2d
    {
        public Point2d point;
        private LinePart _lhsLinePart; // 5bit line part, 1bit tangent reserved, 1bit collided reserved
        private LinePart _rhsLinePart; // 5bit line part, 1bit tangent reserved, 1bit collided reserved

        public static implicit operator Point2d(CrossPoint2d cross)
        {
            return cross.point;
        }

        #region attr
        public double X
        {
            get { return point.X; }
        }

        public double Y
        {
            get { return point.Y; }
        }

        /// <summary>
        /// The setter clears and merges only the bits inside LinePart.All and leaves every other
        /// bit untouched; the field comments place the tangent and collided flags there.
        /// </summary>
        public LinePart LhsLinePart
        {
            get { return (_lhsLinePart & LinePart.All); }
            set
            {
                _lhsLinePart &= ~LinePart.All;
                _lhsLinePart |= (value & LinePart.All);
            }
        }

        public LinePart RhsLinePart
        {
            get { return (_rhsLinePart & LinePart.All); }
            set
            {
                _rhsLinePart &= ~LinePart.All;
                _rhsLinePart |= (value & LinePart.All);
            }
        }

        /// <summary>
        /// Swaps through the masked properties, so any bits outside LinePart.All stay in their own
        /// field.
        /// </summary>
        public void SwapLinePart()
        {
            LinePart tempPart = LhsLinePart;
            LhsLinePart = RhsLinePart;
            RhsLinePart = tempPart;
        }

        /// <summary>
        /// Each of these queries tests the raw field and is true when any bit of the named LinePart
        /// value is set.
        /// </summary>
        public bool IsOnLhsFrom
        {
            get { return (_lhsLinePart & LinePart.OnFrom) != 0; }
        }

        public bool IsInLhs
        {
            get { return (_lhsLinePart & LinePart.InLine) != 0; }
        }

        public bool IsOnLhsTo
        {
            get { return (_lhsLinePart & LinePart.OnTo) != 0; }
        }

        public bool IsOnLhsEnd
        {
            get { return IsOnLhsFrom || IsOnLhsTo; }
        }

        public bool IsOnLhs
        {
            get { return (_lhsLinePart & LinePart.OnLine) != 0; }
        }

        public bool IsInLhsExt
        {
            get { return (_lhsLinePart & LinePart.Extension) != 0; }
        }

        public bool IsInLhsRevExt
        {
            get { return (_lhsLinePart & LinePart.ReversedExt) != 0; }
        }

        public bool IsOnRhsFrom
        {
            get { return (_rhsLinePart & LinePart.OnFrom) != 0; }
        }

        public bool IsInRhs
        {
            get { return (_rhsLinePart & LinePart.InLine) != 0; }
        }

        public bool IsOnRhsTo
        {
            get { return (_rhsLinePart & LinePart.OnTo) != 0; }
        }

        public bool IsOnRhsEnd
        {
            get { return IsOnRhsFrom || IsOnRhsTo; }
        }

        public bool IsOnRhs
        {
            get { return (_rhsLinePart & LinePart.OnLine) != 0; }
        }

        public bool IsInRhsExt
        {
            get { return (_rhsLinePart & LinePart.Extension) != 0; }
        }

        public bool IsInRhsRevExt
        {
            get { return (_rhsLinePart & LinePart.ReversedExt) != 0; }
        }

        public bool IsTangent
        {
            get { return (_lhsLinePart & LinePart.Tangent) != 0; }
            set
            {
                if (value)
                    _lhsLinePart |= LinePart.Tangent;
                else
                    _lhsLinePart &= ~LinePart.Tangent;
            }
        }

        /// <summary>
        /// Stored in the right field's Tangent bit, independent of IsTangent in the left field. Arc
        /// validation and Circle's three-point constructor reject a crossing that has this flag
        /// set.
        /// </summary>
        public bool IsCollided
        {
            get { return (_rhsLinePart & LinePart.Tangent) != 0; }
            set
            {
                if (value)
                    _rhsLinePart |= LinePart.Tangent;
                else
                    _rhsLinePart &= ~LinePart.Tangent;
            }
        }
        #endregion
    }
}
