/*
 * Holds the description of a stairway for the 3D model: stairway-wide flags and handrail settings
 * sit on M3dStairway, and per-step rise, tread, texture and line data sit on M3dStairwayStep.
 * Neither class computes anything; both are plain state read and written through properties. A
 * stairway owns its list of steps, and each step owns its connection and frame lists. Callers fill
 * all of these lists through the getters.
 */
using System.Collections.Generic;
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.M3d.Stairway
{
    /// <summary>
    /// Stairway-wide settings; the per-step data lives in the Steps list.
    /// </summary>
    public sealed class M3dStairway
    {
        /// <summary>
        /// Both flags start true in the constructor, so rises and treads read as visible unless a
        /// caller turns them off.
        /// </summary>
        private bool isRiseVisible;
        private bool isTreadVisible;

        /// <summary>
        /// Handrail sizes start at 0.0 and textures at null. No setter checks ranges, so zero or
        /// negative values are stored as given.
        /// </summary>
        private double handrailMargin;
        private double handrailHeight;
        private double handrailThickness;
        private M3dBackgroundImage handrailLhsTextureImage;
        private M3dBackgroundImage handrailRhsTextureImage;

        /// <summary>
        /// Readonly only fixes the list instance. Its contents still change through Steps, which is
        /// the only way to add or remove steps, and the list keeps the order in which callers
        /// insert.
        /// </summary>
        private readonly List<M3dStairwayStep> steps;

        public M3dStairway()
        {
            isRiseVisible = true;
            isTreadVisible = true;

            handrailMargin = 0.0;
            handrailHeight = 0.0;
            handrailThickness = 0.0;
            handrailLhsTextureImage = null;
            handrailRhsTextureImage = null;

            steps = new List<M3dStairwayStep>();
        }

        public bool IsRiseVisible
        {
            get { return isRiseVisible; }
            set { isRiseVisible = value; }
        }

        public bool IsTreadVisible
        {
            get { return isTreadVisible; }
            set { isTreadVisible = value; }
        }

        public double HandrailMargin
        {
            get { return handrailMargin; }
            set { handrailMargin = value; }
        }

        public double HandrailHeight
        {
            get { return handrailHeight; }
            set { handrailHeight = value; }
        }

        public double HandrailThickness
        {
            get { return handrailThickness; }
            set { handrailThickness = value; }
        }

        public M3dBackgroundImage HandrailLhsTextureImage
        {
            get { return handrailLhsTextureImage; }
            set { handrailLhsTextureImage = value; }
        }

        public M3dBackgroundImage HandrailRhsTextureImage
        {
            get { return handrailRhsTextureImage; }
            set { handrailRhsTextureImage = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so edits by callers act on this stairway directly;
        /// there is no setter to replace it.
        /// </summary>
        public List<M3dStairwayStep> Steps
        {
            get { return steps; }
        }
    }

    /// <summary>
    /// One step: rise and tread sizes and textures, two lines fixed at construction, and three
    /// lists filled afterwards.
    /// </summary>
    public sealed class M3dStairwayStep
    {
        private double riseHeight;
        private double riseThickness;
        private M3dBackgroundImage riseTextureImage;

        private double treadWidth;
        private double treadDepth;
        private double treadThickness;
        private M3dBackgroundImage treadTextureImage;

        /// <summary>
        /// Set only in the constructor and exposed without setters, so a step's source and target
        /// lines cannot be replaced later; null is not rejected.
        /// </summary>
        private readonly Line2D upGoingSource;
        private readonly Line2D upGoingTarget;
        /// <summary>
        /// Both lists start empty; callers append Line2D segments through UpGoingConnectionLhs and
        /// UpGoingConnectionRhs, which return these same instances.
        /// </summary>
        private readonly List<Line2D> upGoingConnectionLhs;
        private readonly List<Line2D> upGoingConnectionRhs;

        private readonly List<Line2D> frames;

        /// <summary>
        /// All sizes read 0.0 and both textures null until their properties are set.
        /// </summary>
        public M3dStairwayStep(
            Line2D upGoingSource,
            Line2D upGoingTarget)
        {
            riseHeight = 0.0;
            riseThickness = 0.0;
            riseTextureImage = null;

            treadWidth = 0.0;
            treadDepth = 0.0;
            treadThickness = 0.0;
            treadTextureImage = null;

            this.upGoingSource = upGoingSource;
            this.upGoingTarget = upGoingTarget;
            upGoingConnectionLhs = new List<Line2D>();
            upGoingConnectionRhs = new List<Line2D>();

            frames = new List<Line2D>();
        }

        public double RiseHeight
        {
            get { return riseHeight; }
            set { riseHeight = value; }
        }

        public double RiseThickness
        {
            get { return riseThickness; }
            set { riseThickness = value; }
        }

        public M3dBackgroundImage RiseTextureImage
        {
            get { return riseTextureImage; }
            set { riseTextureImage = value; }
        }

        public double TreadWidth
        {
            get { return treadWidth; }
            set { treadWidth = value; }
        }

        public double TreadDepth
        {
            get { return treadDepth; }
            set { treadDepth = value; }
        }

        public double TreadThickness
        {
            get { return treadThickness; }
            set { treadThickness = value; }
        }

        public M3dBackgroundImage TreadTextureImage
        {
            get { return treadTextureImage; }
            set { treadTextureImage = value; }
        }

        public Line2D UpGoingSource
        {
            get { return upGoingSource; }
        }

        public Line2D UpGoingTarget
        {
            get { return upGoingTarget; }
        }

        public List<Line2D> UpGoingConnectionLhs
        {
            get { return upGoingConnectionLhs; }
        }

        public List<Line2D> UpGoingConnectionRhs
        {
            get { return upGoingConnectionRhs; }
        }

        public List<Line2D> Frames
        {
            get { return frames; }
        }
    }
}
