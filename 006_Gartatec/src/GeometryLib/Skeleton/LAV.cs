/*
 * Keeps a closed ring of active vertices as a circular doubly linked list, reached through a first
 * vertex and a stored count. Replace, Split, MergeLavs and SetRoof rewrite the ring. Each unlinks
 * the vertices it retires, marks them inactive, points their Top1 or Top2 at the vertices that
 * take their place, and moves each vertex's Lav back-reference to the ring that now holds it. The
 * count is adjusted arithmetically rather than by walking the ring, so each operation must keep it
 * in step with the links.
 */
using System;
using System.Linq;
using System.Diagnostics;


namespace Gartatec.GeometryLib.Skeleton
{
    internal class LAV : IObjData
    {
        private Vertex _first;
        private int _cnt = 0;
        private bool _hole;

        /// <summary>
        /// Set only on a ring created by Split, pointing at the ring it came from; MergeLavs clears
        /// it on both rings.
        /// </summary>
        private LAV _splittedFrom = null;

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public LAV(bool hole)
        {
            _hole = hole;
        }

        public Vertex First
        {
            get { return _first; }
        }

        public int Count
        {
            get { return _cnt; }
        }

        public bool IsHole
        {
            get { return _hole; }
        }

        /// <summary>
        /// Returns false for null, true for the same ring, false when neither ring is a hole, and
        /// false for a direct split parent and child; any other pair returns true.
        /// </summary>
        public bool CanMergeOrSplitWith(LAV other)
        {
            if (other == null) return false;
            else if (this == other) return true;
            else if (!IsHole && !other.IsHole) return false;
            else if (_splittedFrom == other || other._splittedFrom == this) return false;
            else return true;
        }

        public void AddLast(Vertex ver)
        {
            // The vertex must be unlinked. It is inserted just before _first, which makes it the
            // tail of the ring.
            if (ver.Prev != null || ver.Next != null) throw new ArgumentException();
            ver.IsActive = true;
            if (_first == null)
            {
                _first = ver;
                _first.Prev = _first;
                _first.Next = _first;
                _cnt = 1;
            }
            else
            {
                Vertex last = _first.Prev;
                Vertex first = _first;
                last.Next = ver; ver.Prev = last;
                first.Prev = ver; ver.Next = first;
                _cnt++;
            }
        }

        /// <summary>
        /// Marks every vertex of the ring inactive with verTop as its Top1, then rebuilds the ring
        /// as verTop alone. verTop must have no Prev or Next, or AddLast throws.
        /// </summary>
        public void SetRoof(Vertex verTop)
        {
            Vertex ver = _first;
            do
            {
                ver.Top1 = verTop;
                ver.IsActive = false;
                ver = ver.Next;
            } while (ver != _first);
            _first = null;
            _cnt = 0;
            AddLast(verTop);
            verTop.Lav = this;
        }

        public void Replace(Vertex ver1, Vertex ver2, Vertex verNew)
        {
            if (!(ver1.IsActive && ver2.IsActive) || verNew.IsActive) throw new ArgumentException();

            // Puts the pair in ring order so that ver1 precedes ver2; a pair that is not adjacent
            // throws.
            if (ver1.Prev == ver2)
            {
                Vertex tmp = ver1;
                ver1 = ver2;
                ver2 = tmp;
            }
            else if (ver1.Next != ver2) throw new ArgumentException();

            Debug.Assert(this == ver1.Lav && this == ver2.Lav);
            Vertex prev = ver1.Prev;
            Vertex next = ver2.Next;
            prev.Next = verNew;
            next.Prev = verNew;
            verNew.Next = next;
            verNew.Prev = prev;

            verNew.Lav = this;
            verNew.IsActive = true;
            ver1.IsActive = false;
            ver2.IsActive = false;
            ver1.Top1 = verNew;
            ver2.Top1 = verNew;
            // _first may be one of the removed vertices, so it moves to the replacement. Two
            // vertices leave and one enters, so the count drops by one.
            if (ver1 == _first || ver2 == _first) _first = verNew;
            _cnt--;
        }

        /// <summary>
        /// For ring A B C D E F with splitted A and splitter D, the new ring is ver2 B C with count
        /// 3. This ring becomes A ver1 E F, with count 6 - 2 = 4.
        /// </summary>
        public LAV Split(Vertex splitted, Vertex splitter, Vertex ver1, Vertex ver2)
        {
            LAV lavx = new LAV(IsHole);
            lavx._splittedFrom = this;
            int cnt = 0;
            lavx.AddLast(ver2); ver2.Lav = lavx;
            // splitted.Next is read before it is overwritten below; the walk depends on the
            // original chain from splitted to splitter.
            Vertex tmp = splitted.Next;
            ver2.Next = tmp; tmp.Prev = ver2;
            while (tmp != splitter)
            {
                tmp.Lav = lavx;
                tmp = tmp.Next;
                cnt++;
            }
            Vertex splitterPrev = splitter.Prev;
            // Closes the new ring: the vertex before the splitter links back to ver2.
            splitterPrev.Next = ver2; ver2.Prev = splitterPrev;

            lavx._cnt += cnt;

            Debug.Assert(ver1.IsActive == false && ver2.IsActive == true && splitter.IsActive == true);

            ver1.IsActive = true;
            ver2.IsActive = true;
            splitter.IsActive = false;

            splitted.Next = ver1; ver1.Prev = splitted;
            Vertex splitterNext = splitter.Next;
            ver1.Next = splitterNext; splitterNext.Prev = ver1;
            ver1.Lav = this;

            _cnt -= cnt;
            // The old _first may now belong to the new ring, so splitted, which stays here,
            // becomes the anchor.
            _first = splitted;

            splitter.Top1 = ver1;
            splitter.Top2 = ver2;
            return lavx;
        }

        /// <summary>
        /// For rings A B C (splitted A) and X Y Z (splitter Y), the result is A ver1 Z X ver2 B C
        /// with count 7: both counts, minus the splitter, plus ver1 and ver2.
        /// </summary>
        public static void MergeLavs(Vertex splitted, Vertex splitter, Vertex ver1, Vertex ver2)
        {
            if (splitted.Lav == splitter.Lav)
            {
                throw new ArgumentException();
            }

            Debug.Assert(ver1.IsActive == false && ver2.IsActive == false && splitter.IsActive == true);
            Vertex splittedNext = splitted.Next;
            splitted.Next = ver1; ver1.Prev = splitted;
            Vertex splitterNext = splitter.Next;
            ver1.Next = splitterNext; splitterNext.Prev = ver1;
            Vertex splitterPrev = splitter.Prev;
            splitterPrev.Next = ver2; ver2.Prev = splitterPrev;
            ver2.Next = splittedNext; splittedNext.Prev = ver2;
            ver1.IsActive = true;
            ver2.IsActive = true;
            splitter.IsActive = false;

            splitter.Top1 = ver1;
            splitter.Top2 = ver2;

            LAV lavResult;
            LAV lavRelease;
            Vertex verR1;
            Vertex verR2;

            LAV lav_1 = splitted.Lav;
            LAV lav_2 = splitter.Lav;
            // The larger ring survives; on a tie, the splitter's ring is kept.
            if (lav_1.Count > lav_2.Count)
            {
                lavResult = lav_1;
                lavRelease = lav_2;
                verR1 = ver1;
                verR2 = ver2;
            }
            else
            {
                lavResult = lav_2;
                lavRelease = lav_1;
                verR1 = ver2;
                verR2 = ver1;
            }

            lavResult._cnt += lavRelease._cnt + 1;
            if (lavResult._first == splitter) lavResult._first = splitted;
            lavRelease._first = null;
            lavRelease._cnt = 0;
            // The merged ring is a hole only if both inputs were.
            lavResult._hole &= lavRelease._hole;
            lavResult._splittedFrom = null;
            lavRelease._splittedFrom = null;

            ver1.Lav = lavResult;
            ver2.Lav = lavResult;
            // Walks only the segment that came from the released ring, from the vertex after verR1
            // up to verR2, and repoints those vertices to the surviving ring.
            Vertex ver = verR1.Next;
            while (ver != verR2)
            {
                ver.Lav = lavResult;
                ver = ver.Next;
            }
        }

        private Object _data = null;
    }
}
