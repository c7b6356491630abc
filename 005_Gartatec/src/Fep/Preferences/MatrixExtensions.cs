/*
 * Converts the geometry library's 2D affine matrices to Android Matrix objects and maps a single
 * point through an Android Matrix.
 */
#nullable enable

using Android.Graphics;
using Gartatec.Droid.Utils;
using Android.Util;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Preferences
{
    public static class MatrixExtensions
    {
        public static Matrix ToMatrix(this Matrix2dData matrixData)
        {
            var matrix = new Matrix();
            // SetValues is row-major, so m11, m21, m31 fill the first row and m12, m22, m32 the
            // second, putting m31 and m32 in the translation slots; the last row stays 0, 0, 1 for
            // an affine transform.
            matrix.SetValues(new float[]
            { 
                (float)matrixData.m11, (float)matrixData.m21, (float)matrixData.m31,
                (float)matrixData.m12, (float)matrixData.m22, (float)matrixData.m32,
                0, 0, 1
            });
            return matrix;
        }

        public static Matrix ToMatrix(this Matrix2d matrix)
        {
            return ToMatrix(matrix.MatrixData);
        }

        public static Point2d MapPoint(this Matrix matrix, Point2d point)
        {
            // MapPoints transforms the array in place, so the point goes in and comes back through
            // a two-element float array, narrowed to float.
            var pointData = new float[] { (float)point.X, (float)point.Y };
            matrix.MapPoints(pointData);
            return new Point2d(pointData[0], pointData[1]);
        }
    }
}
