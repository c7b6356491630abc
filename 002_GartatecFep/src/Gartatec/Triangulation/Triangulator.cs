/*
 * Splits a simple polygon into triangles by ear clipping, using the start points of its lines as
 * vertices. Process walks the remaining vertices three at a time and asks Snip whether the middle
 * one is an ear. Snip requires a positive turn and uses InsideTriangle to reject any other vertex
 * that lies inside or on the candidate triangle.
 */
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Triangulation
{
    public static class Triangulator
    {
        #region Global Type
        private const float EPSILON = 0.0000000001f;
        #endregion

        /// <summary>
        /// Tests P against a triangle with positive orientation by checking that P lies on the
        /// non-negative side of each edge, so points on an edge count as inside. For A(0,0),
        /// B(1,0), C(0,1) and P(0.2,0.2), the three cross products are 0.6, 0.2 and 0.2, so the
        /// result is true.
        /// </summary>
        public static bool InsideTriangle(double Ax, double Ay, double Bx, double By, double Cx,
            double Cy, double Px, double Py)
        {
            double ax, ay, bx, by, cx, cy;
            double apx, apy;
            double bpx, bpy;
            double cpx, cpy;
            double cCROSSap, bCROSScp, aCROSSbp;

            ax = Cx - Bx; ay = Cy - By;
            bx = Ax - Cx; by = Ay - Cy;
            cx = Bx - Ax; cy = By - Ay;
            apx = Px - Ax; apy = Py - Ay;
            bpx = Px - Bx; bpy = Py - By;
            cpx = Px - Cx; cpy = Py - Cy;

            aCROSSbp = ax * bpy - ay * bpx;
            cCROSSap = cx * apy - cy * apx;
            bCROSScp = bx * cpy - by * cpx;

            return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
        }

        public static bool Snip(Polygon2dObj contour, int u, int v, int w, int n, int[] V)
        {
            int p;
            double Ax, Ay, Bx, By, Cx, Cy, Px, Py;

            Ax = contour.Lines[V[u]].From.X;
            Ay = contour.Lines[V[u]].From.Y;

            Bx = contour.Lines[V[v]].From.X;
            By = contour.Lines[V[v]].From.Y;

            Cx = contour.Lines[V[w]].From.X;
            Cy = contour.Lines[V[w]].From.Y;

            //先判断有没有图形上的点在三角形内或者边上
            //下边的代码片段主要是：判断三角形是否具备内角小于180度这一特性，如果不是，需舍弃，进行下一个三角形的判断。
            if (EPSILON > (((Bx - Ax) * (Cy - Ay)) - ((By - Ay) * (Cx - Ax))))
            {
                return false;
            }

            for (p = 0; p < n; p++)
            {
                if ((p == u) || (p == v) || (p == w))
                {
                    continue;
                }

                Px = contour.Lines[V[p]].From.X;
                Py = contour.Lines[V[p]].From.Y;
                if (InsideTriangle(Ax, Ay, Bx, By, Cx, Cy, Px, Py))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends three points per triangle to result, so a square with 4 lines adds 6 points for
        /// 2 triangles. Returns false for fewer than 3 lines, or when no ear is found within 2*nv
        /// tries; any triangles found before that stay in result.
        /// </summary>
        public static bool Process(Polygon2dObj contour, List<Point2d> result)
        {
            /* allocate and initialize list of Vertices in polygon */

            int n = contour.Lines.Count;
            if (n < 3)
            {
                return false;
            }

            // V holds the original indexes of the vertices not yet clipped; u, v and w are
            // positions in V.
            int[] V = new int[n];

            for (int vv = 0; vv < n; vv++)
            {
                V[vv] = vv;
            }

            int nv = n;

            //  remove nv-2 Vertices, creating 1 triangle every time
            int count = 2 * nv;   /* error detection */

            int i = 0;
            int v = nv - 1;
            while (nv > 2)
            {
                /* if we loop, it is probably a non-simple polygon */
                if (0 >= (count--))
                {
                    //** Triangulate: ERROR - probable bad polygon!**
                    return false;
                }

                /* three consecutive vertices in current polygon, <u,v,w> */
                int u = v;
                // The first triple is (nv-1, 0, 1), and each index wraps to 0 once it passes the
                // end.
                if (nv <= u)
                {
                    u = 0; /* previous */
                }

                v = u + 1;
                if (nv <= v)
                {
                    v = 0; /* new v    */
                }

                int w = v + 1;
                if (nv <= w)
                {
                    w = 0; /* next     */
                }

                if (Snip(contour, u, v, w, nv, V))
                {
                    /* true names of the vertices */
                    int a, b, c;
                    a = V[u];
                    b = V[v];
                    c = V[w];

                    result.Add(contour.Lines[a].From);
                    result.Add(contour.Lines[b].From);
                    result.Add(contour.Lines[c].From);

                    i++;

                    /* remove clipped vertex from polygon */
                    for (int s = v, t = v + 1; t < nv; s++, t++)
                    {
                        V[s] = V[t];
                    }

                    nv--;

                    /* reset the loop counter */
                    count = 2 * nv;
                }
            }

            return true;
        }
    }
}
