/*
 * Presents an IList<O> as an IList<T> without copying it. Every read, write and count goes
 * straight to the wrapped list, and elements are converted with the as operator on the way in and
 * out. Writes accept null or objects that are also O, and reads require each stored element to
 * also be a T. The non-generic IList members cast their object argument to T and reuse the generic
 * ones. The optional read-only flag is checked by every mutating member before it touches the
 * wrapped list, and enumeration walks the converter's own indexer, so it applies the same read
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
    public class ListConverter<T, O> : IList<T>, IList 
        where T:class 
        where O:class
    {
        /// <summary>
        /// The wrapped list. Only the reference is held, so changes made through either view are
        /// seen by the other.
        /// </summary>
        private IList<O> _originalList;
        /// <summary>
        /// When true, Add, Insert, Remove, RemoveAt, Clear and the indexer setter throw
        /// InvalidOperationException before changing anything.
        /// </summary>
        private bool _readOnly = false;

        public ListConverter (IList<O> originalList, bool readOnly = false)
        {
            _originalList = originalList;
            _readOnly = readOnly;
        }

        public int Count
        {
            get { return _originalList.Count; }
        }
        public bool IsReadOnly
        {
            // Reports the wrapped list's own flag; the readOnly constructor argument is reported
            // by IList.IsReadOnly instead.
            get
            {
                return _originalList.IsReadOnly;
            }

        }

        public bool Contains (T item)
        {
            // An item that is not an O becomes null here, so the search is then for a null
            // element.
            return _originalList.IndexOf (item as O) >= 0;
        }

        public virtual T this [int index]
        {
            get
            {
                var obj = _originalList [index];
                var ret = obj as T;
                // A stored element that is not null and not a T makes ret null while obj is not,
                // and only that case throws; a stored null comes back as null.
                if ((object)obj != ret)
                    throw new InvalidOperationException ("Can not convert type" + typeof(O).FullName + " to type" + typeof(T).FullName);
                return ret;
            }
            set
            {
                ThrowExceptionIfReadOnly ();

                // Null is stored as is. Any other value must also be an O, else ArgumentException
                // is thrown and the list stays unchanged.
                if (value == null)
                    _originalList [index] = null;
                else
                {
                    var o = value as O;
                    if (o == null)
                        throw new ArgumentException ("value is not type:" + typeof(O).FullName);
                    _originalList [index] = o;
                }
            }
        }
        private void ThrowExceptionIfReadOnly()
        {
            if (_readOnly == false)
                return;

            string str = string.Format ("This list is set to readOnly. T:{0}, O:{1}", typeof(T).FullName, typeof(O).FullName);
            throw new InvalidOperationException (str);
        }

        public int IndexOf (T item)
        {
            // Null is searched for directly. A non-null item that is not an O cannot be in the
            // list, so -1 is returned without a search.
            if (item == null)
                return _originalList.IndexOf (null);

            O val = item as O;
            if (val == null)
                return -1;

            return _originalList.IndexOf (val);
        }
        
        public virtual void Add (T item)
        {
            ThrowExceptionIfReadOnly ();

            if (item == null)
                _originalList.Add (null);
            else
            {
                var ret = item as O;
                if (ret == null)
                    throw new ArgumentException ("value is not type:" + typeof(O).FullName);
                _originalList.Add (ret);
            }
        }

        public virtual void Clear()
        {
            ThrowExceptionIfReadOnly ();
            _originalList.Clear ();
        }
        public void CopyTo (T[] array, int arrayIndex)
        {
            // Copies Count elements starting at arrayIndex and writes any element that is not a T
            // as null. The array must have room for all of them, else indexing throws.
            for (int ndx = 0; ndx < _originalList.Count; ndx++)
                array [arrayIndex + ndx] = _originalList [ndx] as T;
        }
        public bool Remove(T item)
        {
            ThrowExceptionIfReadOnly ();

            if (item == null)
                return _originalList.Remove (null);
            
            O val = item as O;
            if (val == null)
                return false;

            return _originalList.Remove (val);
        }


        public IEnumerator<T> GetEnumerator()
        {
            // The enumerator reads through this converter's indexer, so a stored element that is
            // not a T throws during enumeration.
            return new ConverterEnumerator (this);
        }
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new ConverterEnumerator (this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ConverterEnumerator (this);
        }

        public void Insert(int index, T item)
        {
            ThrowExceptionIfReadOnly ();

            if (item == null)
                _originalList.Insert (index, null);
            else
            {
                var ret = item as O;
                if (ret == null)
                    throw new ArgumentException ("value is not type:" + typeof(O).FullName);

                _originalList.Insert (index, ret);
            }
        }
        public void RemoveAt(int index)
        {
            ThrowExceptionIfReadOnly ();
            
            _originalList.RemoveAt (index);
        }
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // Unlike the generic CopyTo, this stores the raw O objects, and Array.SetValue throws
            // if the array's element type cannot hold them.
            for (int ndx = 0; ndx < _originalList.Count; ndx++)
                array.SetValue (_originalList [ndx], arrayIndex + ndx);
        }
        int IList.Add(object item)
        {
            // The cast throws InvalidCastException for an argument that is not a T. The new item
            // sits at Count - 1 because Add appends.
            Add ((T)item);
            return Count - 1;
        }
        bool IList.Contains(object item)
        {
            return Contains ((T)item);
        }
        int IList.IndexOf(object item)
        {
            return IndexOf ((T)item);
        }
        void IList.Insert(int index, object item)
        {
            Insert (index, (T)item);
        }
        void IList.Remove(object item)
        {
            // The bool result is dropped, since IList.Remove returns nothing.
            Remove ((T)item);
        }

        Object IList.this [int index]
        {
            get
            {
                return this [index];
            }
            set
            {
                this [index] = (T)value;
            }
        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        bool IList.IsReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }
        
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// The index field counts elements already returned, so 0 means before the first MoveNext
        /// and Count + 1 means past the end; current holds the last element read.
        /// </summary>
        public struct ConverterEnumerator : IEnumerator <T>, IEnumerator
        {
            private IList<T> list;
            private int index;
            private T current;

            public T Current
            {
                get
                {
                    return current;
                }
            }
            
            object IEnumerator.Current
            {
                get
                {
                    // Before the first MoveNext or after the end, the untyped Current throws,
                    // while the typed Current returns null.
                    if (this.index == 0 || this.index == this.list.Count + 1)
                        throw new InvalidOperationException (
                            String.Format ("T:{0}, O:{1}", typeof(T).FullName, typeof(O).FullName));
                    return this.Current;
                }
            }

            internal ConverterEnumerator(IList<T> list)
            {
                this.list = list;
                this.index = 0;
                current = null;
            }
            
            public void Dispose()
            {}
            
            public bool MoveNext()
            {
                // Example with Count 2: the calls return element 0 (index becomes 1), then element
                // 1 (index 2), then false with index set to 3.
                if (index < this.list.Count)
                {
                    this.current = this.list[index];
                    index++;
                    return true;
                }

                return this.MoveNextRare();
            }
            private bool MoveNextRare()
            {
                this.index = this.list.Count + 1;
                this.current = null;
                return false;
            }
            void IEnumerator.Reset()
            {
                // Going back to index 0 lets the same enumerator run over the list again.
                this.index = 0;
                this.current = null;
            }
        }
    }
}
