/*
 * Forwards region geometry, hole management and transformations to the region returned by the
 * abstract WrappedRgn, so a subclass supplies only that region. The one member that is not a
 * direct call-through is Holes. It builds a RegionHoleList: a read-only IList view that reads the
 * hole count and each hole from the wrapped region on every access rather than keeping its own
 * list, and enumerates them through a struct enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public abstract class Region2dObjWrapper : Region2dObj
    {
        public abstract Region2dObj WrappedRgn { get; }

        public override IList<Line2dObj> Lines
        {
            get { return WrappedRgn.Lines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return WrappedRgn.PolyInfo; }
        }

        public override Polygon2dObj Frame
        {
            get
            {
                return WrappedRgn.Frame;
            }
        }

        /// <summary>
        /// A new view is built on each access, and it stays tied to the wrapped region, so holes
        /// added or removed there appear in it at once.
        /// </summary>
        protected override IList<Polygon2dObj> Holes
        {
            get { return new RegionHoleList(WrappedRgn); }
        }

        public override int HoleCount
        {
            get
            {
                return WrappedRgn.HoleCount;
            }
        }

        public override Polygon2dObj GetHole(int index)
        {
            return WrappedRgn.GetHole(index);
        }

        public override int GetHoleIndex(Polygon2dObj hole)
        {
            return WrappedRgn.GetHoleIndex(hole);
        }

        public override void AddHole(Polygon2dObj hole, bool checkClockwise)
        {
            WrappedRgn.AddHole(hole, checkClockwise);
        }

        public override void RemoveHole(int ind)
        {
            WrappedRgn.RemoveHole(ind);
        }

        public override void ClearHole()
        {
            WrappedRgn.ClearHole();
        }

        public override void Clear()
        {
            WrappedRgn.Clear();
        }


        /// <summary>
        /// The point is passed by ref straight through, so any change the wrapped region makes to
        /// it reaches the caller.
        /// </summary>
        public override double DistanceSqr(ref Point2d pt)
        {
            return WrappedRgn.DistanceSqr(ref pt);
        }

        public override void Transform(Matrix2d matrix)
        {
            WrappedRgn.Transform(matrix);
        }

        public override void Rotate(Angle angle)
        {
            WrappedRgn.Rotate(angle);
        }

        public override void RotateAt(Point2d center, Angle angle)
        {
            WrappedRgn.RotateAt(center, angle);
        }


        public override void Offset(Vector2d vt)
        {
            WrappedRgn.Offset(vt);
        }
        public override void Reflect(Point2d pt, Angle angle)
        {
            WrappedRgn.Reflect(pt, angle);
        }

        public override void Reflect(Point2d pt)
        {
            WrappedRgn.Reflect(pt);
        }

        /// <summary>
        /// Every mutating member, including the indexer setter, throws NotSupportedException, in
        /// line with IsReadOnly returning true.
        /// </summary>
        class RegionHoleList : IList<Polygon2dObj>
        {
            Region2dObj _rgn;
            public RegionHoleList(Region2dObj info)
            {
                _rgn = info;
            }

            /// <summary>
            /// Read from the region on every call, so loops that test it re-evaluate it each pass.
            /// </summary>
            public virtual int Count
            {
                get { return _rgn.HoleCount; }
            }

            public bool IsReadOnly
            {
                get { return true; }
            }

            public bool Contains(Polygon2dObj item)
            {
                return IndexOf(item) >= 0;
            }

            public virtual Polygon2dObj this[int index]
            {
                get
                {
                    return _rgn.GetHole(index);
                }
                set
                {
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Linear scan that compares each hole to item with == and returns the first matching
            /// index, or -1 when none matches.
            /// </summary>
            public int IndexOf(Polygon2dObj item)
            {
                for (int i = 0; i < Count; i++)
                {
                    Polygon2dObj l = this[i];
                    if (l == item) return i;
                }
                return -1;
            }

            public void Add(Polygon2dObj item)
            {
                throw new NotSupportedException();
            }

            public void Clear()
            {
                throw new NotSupportedException();
            }

            public void CopyTo(Polygon2dObj[] array, int arrayIndex)
            {
                // Copies no further than the end of the array instead of throwing. With 3 holes,
                // an array of length 4 and arrayIndex 2, only holes 0 and 1 are copied.
                for (int i = 0; i < Count && i + arrayIndex < array.Length; i++)
                {
                    array[arrayIndex + i] = this[i];
                }
            }

            public bool Remove(Polygon2dObj item)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// The public method returns the enumerator through the interface, so the struct is
            /// boxed; the two explicit implementations do the same.
            /// </summary>
            public IEnumerator<Polygon2dObj> GetEnumerator()
            {
                return new Enumerator(this);
            }

            IEnumerator<Polygon2dObj> IEnumerable<Polygon2dObj>.GetEnumerator()
            {
                return new Enumerator(this);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return new Enumerator(this);
            }

            public void Insert(int index, Polygon2dObj item)
            {
                throw new NotSupportedException();
            }

            public void RemoveAt(int index)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// _index is 0 before the first MoveNext, counts the holes read while enumerating, and
            /// is set to Count + 1 once the end is passed.
            /// </summary>
            public struct Enumerator : IEnumerator<Polygon2dObj>
            {
                RegionHoleList _lineList;
                int _index;
                Polygon2dObj _current;

                public Polygon2dObj Current
                {
                    get { return _current; }
                }

                /// <summary>
                /// The non-generic Current throws in the before-start and after-end states, while
                /// the generic Current returns null there.
                /// </summary>
                object System.Collections.IEnumerator.Current
                {
                    get
                    {
                        if (_index == 0 || _index == _lineList.Count + 1)
                            throw new IndexOutOfRangeException();
                        return Current;
                    }
                }

                internal Enumerator(RegionHoleList list)
                {
                    _lineList = list;
                    _index = 0;
                    _current = null;
                }

                public void Dispose()
                {

                }

                /// <summary>
                /// Each call re-reads Count. For 2 holes the calls return true, true, then false,
                /// leaving _index at 3 and Current null.
                /// </summary>
                public bool MoveNext()
                {
                    if (_index < _lineList.Count)
                    {
                        _current = _lineList[_index];
                        ++_index;
                        return true;
                    }
                    else
                    {
                        _index = _lineList.Count + 1;
                        _current = null;
                        return false;
                    }
                }

                /// <summary>
                /// Returns to the before-start state so enumeration can start again from the first
                /// hole.
                /// </summary>
                void System.Collections.IEnumerator.Reset()
                {
                    _index = 0;
                    _current = null;
                }
            }
        }
    }


}
