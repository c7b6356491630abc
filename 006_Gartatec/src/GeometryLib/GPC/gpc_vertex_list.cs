/*
 * Stores the vertices of one contour in insertion order, along with hole and contributing flags
 * that callers set freely. The bounding box is computed lazily on first read and cached. Add
 * clears the cache, so the next read rebuilds it from every vertex.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib.GPC
{
    /*
    ===========================================================================

                                Public Data Types

    ===========================================================================
    */
    internal class gpc_vertex_list : Igpc_vertex_list
    {
#region Igpc_list<gpc_vertex> Members

        public gpc_vertex this[int index]
        {
            get { return _lst[index]; }
        }

        public int Count
        {
            get { return _lst.Count; }
        }

#endregion

#region Igpc_vertex_list Members

        public bool IsHole
        {
            get { return _hole; }
            set { _hole = value; }
        }


        public void Add(gpc_vertex vertex)
        {
            _lst.Add(vertex);
            // A new vertex may lie outside the cached box, so the cache is dropped and recomputed
            // on demand.
            _bbox = null;
        }

        public bool IsContributing
        {
            get { return _isContributing; }
            set { _isContributing = value; }
        }

        public gpc_bounding_box BoundingBox
        {
            get
            {
                if (_bbox.HasValue) return _bbox.Value;
                else
                {
                    gpc_bounding_box ret = new gpc_bounding_box();
                    // The box starts inverted, so the first vertex sets all four limits. For an
                    // empty list the inverted box is returned and cached as it is.
                    ret.xmin = Double.MaxValue;
                    ret.xmax = Double.MinValue;
                    ret.ymin = Double.MaxValue;
                    ret.ymax = Double.MinValue;

                    // Single pass over all vertices. For (1,2) and (3,-1) the result is xmin 1,
                    // xmax 3, ymin -1, ymax 2.
                    for (int i = 0; i < _lst.Count; i++)
                    {
                        gpc_vertex vertex = _lst[i];
                        if (vertex.x < ret.xmin) ret.xmin = vertex.x;
                        if (vertex.x > ret.xmax) ret.xmax = vertex.x;
                        if (vertex.y < ret.ymin) ret.ymin = vertex.y;
                        if (vertex.y > ret.ymax) ret.ymax = vertex.y;
                    }
                    _bbox = ret;
                    return ret;
                }
            }
        }

        #endregion

        private List<gpc_vertex> _lst = new List<gpc_vertex>();
        private bool _hole = false;
        private bool _isContributing = false;
        /// <summary>
        /// Null means no valid cached box; it is cleared by Add and filled by BoundingBox.
        /// </summary>
        private gpc_bounding_box? _bbox = null;
    }
}
