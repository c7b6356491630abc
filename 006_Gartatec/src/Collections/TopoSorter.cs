/*
 * Orders the indices 0 to size-1 so that each comes after all of its recorded predecessors, and
 * uses this to reorder a list by pairwise comparison. Relations are stored as
 * successor-to-predecessor lists. PopRoot removes a remaining vertex that has no remaining
 * predecessor, and GetRoot finds it by scanning circularly from where the previous removal
 * happened. ListTopoSorter derives the relations from every pair of items, and GeoApiTopoSort
 * chains construction, InitTopo and GetSorted, reporting a cycle as null or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Gartatec.Collections
{
    // sort objects by predecessor-successor relationship
    public class TopoSorter
    {
        protected int _size;
        /// <summary>
        /// Vertices not yet popped. It starts as 0..size-1 and only loses elements, so it stays
        /// ascending for the BinarySearch in GetRoot.
        /// </summary>
        protected List<int> _vertices;
        /// <summary>
        /// Maps a successor to its predecessors, with each list sorted and without duplicates.
        /// Predecessors that were already popped are pruned lazily by GetRoot.
        /// </summary>
        protected SortedDictionary<int, List<int>> _dictSuccToPreds;
        protected int _scanPos = 0;  // Root scan start position

        /// <summary>
        /// 创建指定大小的TopoSorter实例。
        /// </summary>
        /// <param name="size">拓扑排序数组的大小。</param>
        public TopoSorter(int size)
        {
            _size = size;
            _vertices = new List<int>(size);
            for (int i = 0; i < size; i++) _vertices.Add(i);
            _dictSuccToPreds = new SortedDictionary<int, List<int>>();
        }

        public bool AddRelation(int predecessor, int successor)
        {
            if (predecessor < 0 || predecessor >= _size || successor < 0 || successor >= _size)
                return false;
            List<int> lstPred = new List<int>();
            // TryGetValue leaves lstPred null when the successor has no entry, so a fresh list is
            // then created and stored.
            _dictSuccToPreds.TryGetValue(successor, out lstPred);
            if (lstPred == null)
            {
                lstPred = new List<int>();
                _dictSuccToPreds[successor] = lstPred;
            }
            // A negative result is the complement of the insertion point, so inserting there keeps
            // the list sorted. A repeated relation is stored once but still returns true.
            int index = lstPred.BinarySearch(predecessor);
            if (index < 0)
            {
                index = ~index;
                lstPred.Insert(index, predecessor);
            }
            return true;
        }

        public int PopRoot()
        {
            if (_vertices.Count == 0)
                return -1;
            int pos;
            int root = GetRoot(out pos);
            // -1 here means every remaining vertex still has a remaining predecessor, which
            // happens only with a cycle.
            if (root == -1)
                return -1;
            _vertices.RemoveAt(pos);
            _dictSuccToPreds.Remove(root);
            // RemoveAt shifts the next vertex into pos, so the next scan starts just after the
            // removed one. Wrapping to 0 keeps the start in range.
            _scanPos = pos;
            if (_scanPos >= _vertices.Count)
                _scanPos = 0;
            return root;  // index of element in original list
        }

        protected int GetRoot(out int index)
        {
            index = -1;
            int times = 0;
            int i = _scanPos;
            while (times <= _vertices.Count)
            {
                int u = _vertices[i];
                List<int> preds;
                if (!_dictSuccToPreds.TryGetValue(u, out preds) || preds.Count == 0)
                {  // no predecessor
                    index = i;
                    return u;
                }
                // Walks backwards so RemoveAt does not shift entries not yet visited. A
                // predecessor missing from _vertices was already popped and no longer blocks u.
                // Example: once 0 and 1 are popped, vertex 2 with predecessors [0, 1] loses both
                // and becomes the root.
                for (int j = preds.Count - 1; j >= 0; j--)
                {
                    if (_vertices.BinarySearch(preds[j]) < 0)
                        preds.RemoveAt(j);
                }
                if (preds.Count == 0)
                {  // no predecessor
                    index = i;
                    return u;
                }
                i++;
                times++;
                if (i >= _vertices.Count)
                    i = 0;
            }
            return -1;
        }
    }

    public class ListTopoSorter<T> : TopoSorter
    {
        protected IList<T> _src;

        public ListTopoSorter(IList<T> list)
            : base(list.Count)
        {
            _src = list;
        }

        public void InitTopo(Comparison<T> cmper)
        {
            // A null Comparison still yields a non-null adapter, so the null check in the other
            // overload does not apply to it.
            InitTopo(new ComparisonComparer<T>(cmper));
        }

        public void InitTopo(IComparer<T> cmper)
        {
            if (cmper == null)
                return;
            // Each unordered pair is compared once. A negative result makes i a predecessor of j,
            // a positive one makes j a predecessor of i, and zero leaves them unrelated. A
            // comparer that is not transitive can create a cycle.
            for (int i = 0; i < _src.Count; i++)
            {
                T item1 = _src[i];
                for (int j = i + 1; j < _src.Count; j++)
                {
                    T item2 = _src[j];
                    int comp = cmper.Compare(item1, item2);
                    if (comp == 0)
                        continue;
                    else if (comp < 0) AddRelation(i, j);
                    else AddRelation(j, i);
                }
            }
        }

        public List<T> GetSorted()
        {
            List<T> sorted = new List<T>(_src.Count);
            while (true)
            {
                // Popping consumes the sorter's vertices, so a second call on the same instance
                // returns null for a non-empty list.
                int id = PopRoot();
                if (id < 0)
                    break;
                sorted.Add(_src[id]);
            }
            if (sorted.Count != _src.Count)
                return null;
            return sorted;
        }

        // Comparison<> to IComparer<> adapter
        private class ComparisonComparer<I> : IComparer<I>
        {
            private readonly Comparison<I> _comparison;
            public ComparisonComparer(Comparison<I> comparison)
            {
                _comparison = comparison;
            }
            public int Compare(I x, I y)
            {
                return _comparison(x, y);
            }
        }
    }

    public static class GeoApiTopoSort
    {
        public static List<T> GetSortedList<T>(IList<T> src, Comparison<T> cmper)
        {
            ListTopoSorter<T> sorter = new ListTopoSorter<T>(src);
            sorter.InitTopo(cmper);
            return sorter.GetSorted();
        }

        public static List<T> GetSortedList<T>(IList<T> src, IComparer<T> cmper)
        {
            ListTopoSorter<T> sorter = new ListTopoSorter<T>(src);
            sorter.InitTopo(cmper);
            return sorter.GetSorted();
        }

        public static bool SortOnList<T>(List<T> src, Comparison<T> cmper)
        {
            List<T> sorted = GetSortedList(src, cmper);
            if (sorted == null)
                return false;
            // sorted is a separate list, so clearing src before copying the items back loses
            // nothing. On failure src is left as it was.
            src.Clear();
            src.AddRange(sorted);
            return true;
        }
        public static bool SortOnList<T>(List<T> src, IComparer<T> cmper)
        {
            List<T> sorted = GetSortedList(src, cmper);
            if (sorted == null)
                return false;
            src.Clear();
            src.AddRange(sorted);
            return true;
        }
    }
}
