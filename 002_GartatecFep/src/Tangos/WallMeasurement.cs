using System;
using Com.Google.Atap.Tangoservice;
using Com.Projecttango.Tangosupport;

namespace Gartatec.Fep.Tangos
{
    /// <summary>
    /// A wall plane measured by tapping the camera image: the plane fitted to the depth points near
    /// the tap, kept in the depth camera's frame and placed in the area frame (x right, y ahead,
    /// z up) from the pose of its depth frame.
    /// </summary>
    public class WallMeasurement
    {
        /// <summary>
        /// A plane whose normal leans more than this out of level (sine) is a floor or ceiling, not
        /// a wall.
        /// </summary>
        private const double MAX_WALL_NORMAL_Z = 0.3;

        /// <summary>
        /// Area frame (z up) to OpenGL world (y up), column-major.
        /// </summary>
        private static readonly float[] AREA_TO_OPENGL = { 1, 0, 0, 0, 0, 0, -1, 0, 0, 1, 0, 0, 0, 0, 0, 1 };

        private readonly float[] _planeInDepthFrame;
        private readonly double _depthTimestamp;

        /// <summary>
        /// Column-major transform of the wall plane in the area frame: x along the wall, z its
        /// normal, the origin where the wall was tapped.
        /// </summary>
        public float[] PlaneTransform { get; private set; }

        /// <summary>
        /// The same transform in the renderer's OpenGL world.
        /// </summary>
        public float[] OpenGlTPlaneTransform { get; private set; }

        public double Timestamp { get; private set; }

        private WallMeasurement(float[] planeInDepthFrame, double depthTimestamp, double timestamp)
        {
            _planeInDepthFrame = planeInDepthFrame;
            _depthTimestamp = depthTimestamp;
            Timestamp = timestamp;
        }

        /// <summary>
        /// u and v are the tap in 0..1 of the view. Returns null when there is no depth frame, no
        /// surface at the tap, the surface is not a wall, or its pose is unknown.
        /// </summary>
        public static WallMeasurement DoWallMeasurement(float u, float v, TangoPointCloudData pointCloud, double rgbTimestamp, int displayRotation)
        {
            if (pointCloud == null)
            {
                return null;
            }
            var pair = TangoSupport.FitPlaneModelNearPoint(pointCloud, u, v, displayRotation);
            if (pair == null || Math.Abs(pair.PlaneModel[2]) > MAX_WALL_NORMAL_Z)
            {
                return null;
            }
            var measurement = new WallMeasurement(PlaneTransformOf(pair.IntersectionPoint, pair.PlaneModel), pointCloud.Timestamp, rgbTimestamp);
            return measurement.Update() ? measurement : null;
        }

        /// <summary>
        /// Places the plane again from the latest pose of its depth frame, which the area learning
        /// keeps correcting. False when that pose is not valid; the last placement is kept.
        /// </summary>
        public bool Update()
        {
            var pose = TangoSupport.GetMatrixTransformAtTime(_depthTimestamp,
                TangoPoseData.CoordinateFrameAreaDescription, TangoPoseData.CoordinateFrameCameraDepth,
                TangoSupport.TangoSupportEngineTango, TangoSupport.TangoSupportEngineTango, 0);
            if (pose.StatusCode != TangoPoseData.PoseValid)
            {
                return false;
            }
            PlaneTransform = Multiply(pose.Matrix, _planeInDepthFrame);
            OpenGlTPlaneTransform = Multiply(AREA_TO_OPENGL, PlaneTransform);
            return true;
        }

        /// <summary>
        /// The wall's line on the floor plan: a point of it and its direction.
        /// </summary>
        public void GetFloorLine(out double x, out double y, out double dx, out double dy)
        {
            x = PlaneTransform[12];
            y = PlaneTransform[13];
            dx = PlaneTransform[0];
            dy = PlaneTransform[1];
        }

        private static float[] PlaneTransformOf(double[] point, double[] plane)
        {
            double length = Math.Sqrt(plane[0] * plane[0] + plane[1] * plane[1] + plane[2] * plane[2]);
            double nx = plane[0] / length, ny = plane[1] / length, nz = plane[2] / length;
            // x runs level along the wall (up x normal), y up the wall (normal x x).
            double xLength = Math.Sqrt(ny * ny + nx * nx);
            double xx = -ny / xLength, xy = nx / xLength;
            double yx = -nz * xy, yy = nz * xx, yz = nx * xy - ny * xx;
            return new[]
            {
                (float)xx, (float)xy, 0, 0,
                (float)yx, (float)yy, (float)yz, 0,
                (float)nx, (float)ny, (float)nz, 0,
                (float)point[0], (float)point[1], (float)point[2], 1
            };
        }

        private static float[] Multiply(float[] lhs, float[] rhs)
        {
            var result = new float[16];
            Android.Opengl.Matrix.MultiplyMM(result, 0, lhs, 0, rhs, 0);
            return result;
        }
    }
}
