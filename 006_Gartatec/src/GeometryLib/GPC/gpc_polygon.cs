/*
 * Holds a polygon as an ordered, growable list of contours. The indexer and Count give read access
 * through the interface's vertex-list type, and Add appends a concrete contour without checking
 * for null or duplicates.
 */
using System.Collections.Generic;


namespace Gartatec.GeometryLib.GPC
{
    /*
    ===========================================================================

                                Public Data Types

    ===========================================================================
    */

    internal class gpc_polygon : Igpc_polygon
    {
#region Igpc_list<gpc_vertex_list> Members

        public Igpc_vertex_list this[int index]
        {
            get { return _lst[index]; }
        }

        public int Count
        {
            get { return _lst.Count; }
        }

        #endregion

#region Igpc_polygon Members

        public void Add(gpc_vertex_list lstVertex)
        {
            _lst.Add(lstVertex);
        }

        #endregion

        /// <summary>
        /// Backing store for the contours, kept in the order they were added; indexes run from 0 to
        /// Count - 1.
        /// </summary>
        private List<gpc_vertex_list> _lst = new List<gpc_vertex_list>();
    }
}
