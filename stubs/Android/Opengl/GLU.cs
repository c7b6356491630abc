// Stand-in for the Android host: Android.Opengl.GLU and Android.Opengl.Matrix as the app calls them. GLU's calls
// are recorded (OpenTK.Graphics.GLRecorder); Matrix computes.
using System;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Opengl
{
    public class GLU : Java.Lang.Object
    {
        public static void GluLookAt(IGL10 gl, float eyeX, float eyeY, float eyeZ, float centerX, float centerY, float centerZ, float upX, float upY, float upZ) =>
            OpenTK.Graphics.GLRecorder.Record(nameof(GluLookAt), eyeX, eyeY, eyeZ, centerX, centerY, centerZ, upX, upY, upZ);
    }

    public class Matrix : Java.Lang.Object
    {
        // result = lhs x rhs, 4x4 column-major matrices at the given offsets.
        public static void MultiplyMM(float[] result, int resultOffset, float[] lhs, int lhsOffset, float[] rhs, int rhsOffset)
        {
            var product = new float[16];
            for (int col = 0; col < 4; col++)
                for (int row = 0; row < 4; row++)
                {
                    float sum = 0;
                    for (int k = 0; k < 4; k++) sum += lhs[lhsOffset + k * 4 + row] * rhs[rhsOffset + col * 4 + k];
                    product[col * 4 + row] = sum;
                }
            Array.Copy(product, 0, result, resultOffset, 16);
        }

        // A perspective projection, column-major, into m from offset (as glFrustum).
        public static void FrustumM(float[] m, int offset, float left, float right, float bottom, float top, float near, float far)
        {
            float rWidth = 1.0f / (right - left);
            float rHeight = 1.0f / (top - bottom);
            float rDepth = 1.0f / (near - far);
            for (int i = 0; i < 16; i++) m[offset + i] = 0;
            m[offset + 0] = 2.0f * near * rWidth;
            m[offset + 5] = 2.0f * near * rHeight;
            m[offset + 8] = (right + left) * rWidth;
            m[offset + 9] = (top + bottom) * rHeight;
            m[offset + 10] = (far + near) * rDepth;
            m[offset + 11] = -1.0f;
            m[offset + 14] = 2.0f * far * near * rDepth;
        }
    }
}
