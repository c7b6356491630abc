/*
 * Makes a comparison stable by breaking ties with each element's position in a given list. Each
 * constructor records every element's index in a dictionary and keeps either an IComparer or a
 * Comparison. Compare consults that first and only falls back to the recorded indexes when it
 * reports equality.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.Revertible
{
    public class StableComparer<T> : IComparer<T>
    {
        public StableComparer(IList<T> lst, IComparer<T> cmper, Dictionary<T, int> indexDict)
        {
            _indexes = indexDict;
            // A caller-supplied dictionary is cleared and refilled, so its earlier contents are
            // lost.
            _indexes.Clear();
            
            // An element that appears more than once keeps the index of its last occurrence.
            for (int ii = 0; ii < lst.Count; ++ii)
                _indexes[lst[ii]] = ii;

            _cmper = cmper;
        }

        public StableComparer(IList<T> lst, IComparer<T> cmper)
        {
            for (int ii = 0; ii < lst.Count; ++ii)
                _indexes[lst[ii]] = ii;

            _cmper = cmper;
        }

        public StableComparer(IList<T> lst, Comparison<T> cmpar)
        {
            for (int ii = 0; ii < lst.Count; ++ii)
                _indexes[lst[ii]] = ii;

            _cmpar = cmpar;
        }

        public int Compare(T lhs, T rhs)
        {
            // The Comparison is used only when no IComparer was given.
            int cmp = (_cmper == null) ? _cmpar(lhs, rhs) : _cmper.Compare(lhs, rhs);
            if (cmp != 0)
                return cmp;

            int li;
            // Elements not in the list rank after every listed one, and two unlisted elements
            // compare equal.
            if (!_indexes.TryGetValue(lhs, out li))
                li = int.MaxValue;
            int ri;
            if (!_indexes.TryGetValue(rhs, out ri))
                ri = int.MaxValue;

            if (li == ri)
                return 0;

            return (li < ri) ? -1 : 1;   
        }

        IComparer<T> _cmper;
        Comparison<T> _cmpar;
        Dictionary<T, int> _indexes = new Dictionary<T,int>();
    }
}
