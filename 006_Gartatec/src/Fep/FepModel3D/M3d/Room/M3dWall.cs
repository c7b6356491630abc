/*
 * Stores one wall: its cross section, height, visibility, doors, windows, elevations, indents and
 * inner and outer textures. The section is fixed at construction, while the lists start empty and
 * are filled through their getters. TriangulationOnRoom skips a wall whose IsVisible is false. It
 * builds elevations only for a wall whose section is an M3dWallSectionLine and places them in the
 * frame of that line's inner surface.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dWall
    {
        /// <summary>
        /// Either a line or an arc section; only the line type lets TriangulationOnRoom build this
        /// wall's elevations.
        /// </summary>
        private readonly M3dWallSection section;
        private double wallHeight;
        /// <summary>
        /// Starts true; when false the wall adds no body surfaces and none of its elevations are
        /// built.
        /// </summary>
        private bool isVisible;
        private readonly List<M3dDoor> doors;
        private readonly List<M3dWindow> windows;
        /// <summary>
        /// Built in the frame of the wall's inner surface, not in the room frame.
        /// </summary>
        private readonly List<M3dElevation> elevations;
        private readonly List<M3dIndent> indents;
        private M3dBackgroundImage innerTextureImage;
        private M3dBackgroundImage outerTextureImage;

        public M3dWall(M3dWallSection section)
        {
            this.section = section;
            wallHeight = 0.0;
            isVisible = true;
            doors = new List<M3dDoor>();
            windows = new List<M3dWindow>();
            elevations = new List<M3dElevation>();
            indents = new List<M3dIndent>();
            innerTextureImage = null;
            outerTextureImage = null;
        }

        public M3dWallSection Section
        {
            get { return section; }
        }

        public double WallHeight
        {
            get { return wallHeight; }
            set { wallHeight = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public List<M3dDoor> Doors
        {
            get { return doors; }
        }

        public List<M3dWindow> Windows
        {
            get { return windows; }
        }

        public List<M3dElevation> Elevations
        {
            get { return elevations; }
        }

        public List<M3dIndent> Indents
        {
            get { return indents; }
        }

        public M3dBackgroundImage InnerTextureImage
        {
            get { return innerTextureImage; }
            set { innerTextureImage = value; }
        }

        public M3dBackgroundImage OuterTextureImage
        {
            get { return outerTextureImage; }
            set { outerTextureImage = value; }
        }
    }
}
