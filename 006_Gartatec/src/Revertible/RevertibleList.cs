/*
 * Wraps a List<T> behind IList<T> so that edits to its content can be recorded for undo and redo.
 * Each public mutator asks the subclass-supplied RevertibleArea for its ModifyCommand and hands
 * the result to a protected overload. When a command exists, that overload registers a pair of
 * OperationInvoker delegates, the first replaying the edit and the second reversing it, and then
 * applies the edit to the inner list itself. With no area or no command, the edit is applied
 * directly and nothing is recorded. The recorded delegates use indexes captured at call time, so
 * each one expects the list to be in the state it had just before or just after that edit.
 * Read-only members forward straight to the inner list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Gartatec.Revertible
{
    /// <summary>
    /// IsReadOnly is always false, and most public List&lt;T&gt; members are mirrored one to one.
    /// </summary>
    public abstract class RevertibleList<T> : IList<T>
    {
        public RevertibleList()
        {
        }

        /// <summary>
        /// Seeds the inner list without consulting any command, so the initial items are never part
        /// of an undo step.
        /// </summary>
        public RevertibleList(IEnumerable<T> collection)
        {
            _list.AddRange(collection);
        }

        //subclasses responsibility to provider a RevertibleArea or int list area
        public abstract IRevertibleArea RevertibleArea
        {
            // Returning null here turns recording off: ModifyCommand and LazyCommand then yield
            // null, and every edit is applied without a change entry.
            get;
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public static bool IsEqual(T v1, T v2)
        {
            // Uses the type's default equality, so for reference types without an Equals override
            // this is reference identity; SetItem relies on it to drop assignments that change
            // nothing.
            return EqualityComparer<T>.Default.Equals(v1, v2);
        }

        protected virtual Command ModifyCommand
        {
            get
            {
                // Looked up afresh on every call rather than cached, so whether an edit is
                // recorded depends on the area's state at that moment.
                IRevertibleArea ra = RevertibleArea;
                return ra == null ? null : ra.ModifyCommand;
            }
        }

        protected virtual Command LazyCommand
        {
            get
            {
                // Same lookup against the area's LazyCommand; all of this class's own mutators use
                // ModifyCommand instead.
                IRevertibleArea ra = RevertibleArea;
                return ra == null ? null : ra.LazyCommand;
            }
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        private List<T> _list = new List<T>();

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public int Capacity
        {
            get
            {
                // Capacity changes are not recorded; List<T> throws if the capacity is set below
                // Count.
                return _list.Capacity;
            }
            set
            {
                _list.Capacity = value;
            }
        }

        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public virtual bool Swap(int lhs, int rhs)
        {
            // Out-of-range indexes and swapping a slot with itself return false and record
            // nothing, so the caller can tell whether anything changed.
            if (lhs < 0 || lhs >= Count)
                return false;
            if (rhs < 0 || rhs >= Count)
                return false;
            if (lhs == rhs)
                return false;

            // A swap is its own inverse, so the same SwapInner call serves as both replay and
            // reversal. Example: [A,B,C] with Swap(0,2) gives [C,B,A], and running it again
            // restores [A,B,C].
            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() => { SwapInner(lhs, rhs); }),
                    new OperationInvoker(() => { SwapInner(lhs, rhs); }));
            }

            SwapInner(lhs, rhs);
            return true;
        }

        /// <summary>
        /// Does no range checks of its own; Swap validates first, and List&lt;T&gt; throws on any
        /// bad index.
        /// </summary>
        protected void SwapInner(int lhs, int rhs)
        {
            T t = _list[lhs];
            _list[lhs] = _list[rhs];
            _list[rhs] = t;
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public virtual bool Move(T item, T target, bool before)
        {
            // Items are resolved by their first occurrence under default equality; an absent item
            // gives -1, which CanMove rejects, so the call returns false and nothing moves.
            int nItem = _list.IndexOf(item);
            int nTarget = _list.IndexOf(target);

            return Move(nItem, nTarget, before);
        }

        public virtual bool Move(int item, int target, bool before)
        {
            if (!CanMove(item, target, before))
                return false;

            // The move is applied before registration because the undo closure reads newPos, which
            // is only known after MoveInner runs. Example: [A,B,C,D] with Move(0,2,true) removes
            // A, lowers the target to 1 and inserts there, giving [B,A,C,D] with newPos 1; undo
            // takes index 1 out and reinserts it at 0.
            int newPos = MoveInner(item, target, before);

            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() =>
                    {
                        try
                        {
                            // Replays with the original arguments, which only give the same result
                            // when the list is back in its pre-move state.
                            MoveInner(item, target, before);
                        }
                        catch(Exception ex)
                        {
                            // Failures are rethrown wrapped with the operation name, the current
                            // count and the arguments that were used.
                            throw new RevListException<T>(
                                ex, "Move_Redo", _list.Count, item, target, before);
                        }
                    }),
                    new OperationInvoker(() =>
                    {
                        try
                        {
                            // Reverses the move by lifting the element from where it landed and
                            // putting it back at its original index.
                            T tempValue = _list[newPos];
                            _list.RemoveAt(newPos);
                            _list.Insert(item, tempValue);
                        }
                        catch (Exception ex)
                        {
                            throw new RevListException<T>(
                                ex, "Move_Undo", _list.Count, newPos, item);
                        }
                    }));
            }

            return true;
        }

        protected bool CanMove(int item, int target, bool before)
        {
            // Both indexes must be inside the list and must differ.
            if (item < 0 || item >= Count)
                return false;

            if (target < 0 || target >= Count)
                return false;

            if (item == target)
                return false;

            // Rejects moves that would leave the order unchanged: item already sits directly
            // before target when before is set, or directly after it when not. Example: item 1,
            // target 2, before true is a no-op.
            if ((before && item == target - 1) || (!before && item == target + 1))
                return false;

            return true;
        }

        protected int MoveInner(int item, int target, bool before)
        {
            // An invalid move leaves the list untouched and returns item itself.
            if (!CanMove(item, target, before))
                return item;

            T tempValue = _list[item];
            _list.RemoveAt(item);

            // Removing item shifts every later element left by one, so a target past it drops one
            // slot. Example: item 0, target 3 becomes target 2.
            if (target > item)
                --target;

            // Placing after the target means the slot one past it. Example: [A,B,C,D] with
            // Move(3,0,false) removes D, keeps target 0, then bumps it to 1, giving [A,D,B,C].
            if (!before)
                ++target;

            _list.Insert(target, tempValue);

            // The returned value is the final index of the moved element, which Move keeps for its
            // undo.
            return target;
        }


        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void SetItem(Command cmd, int index, T value)
        {
            // With a command, assigning an equal value is dropped entirely; without one, the value
            // is always written even if equal.
            if (cmd != null)
            {
                // The old value is read before anything is recorded, so a bad index throws here
                // with no change entry; undo writes this value back to the same index.
                T oldValue = _list[index];
                if (IsEqual(oldValue, value))
                    return;

                cmd.AddChange(
                    new OperationInvoker(() => _list[index] = value),
                    new OperationInvoker(() => { _list[index] = oldValue; }));
            }

            _list[index] = value;
        }

        public virtual T this[int index]
        {
            get
            {
                return _list[index];
            }
            // Reads are plain; only assignment goes through ModifyCommand and SetItem.
            set
            {
                Command cmd = ModifyCommand;
                SetItem(cmd, index, value);
            }
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void Add(Command cmd, T item)
        {
            if (cmd != null)
            {
                // nCnt is the count before adding, which is the index the new item lands at.
                // Example: with 3 items the item goes to index 3, and undo calls RemoveAt(3),
                // which needs the list to be 4 long again.
                int nCnt = _list.Count;
                cmd.AddChange(
                    new OperationInvoker(() => _list.Add(item)),
                    new OperationInvoker(() =>
                        {
                            try 
                            {
                                _list.RemoveAt(nCnt);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "Add_Undo", _list.Count, nCnt);
                            }
                        }));
            }

            _list.Add(item);
        }

        public virtual void Add(T item)
        {
            Command cmd = ModifyCommand;
            Add(cmd, item);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void AddRange(Command cmd, IList<T> clone)
        {
            // Empty input returns early and records nothing. Both delegates keep the clone
            // reference, so it must not change after this call; the public AddRange passes a
            // private copy.
            if (clone.Count == 0)
                return;

            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() => _list.AddRange(clone)),
                    new OperationInvoker(() =>
                        {
                            try 
                            {
                                // Removes the last clone.Count elements, which are the block this
                                // edit appended as long as nothing was added after it.
                                _list.RemoveRange(_list.Count - clone.Count, clone.Count);
                            }
                            catch (Exception e)
                            {
                                throw new RevListException<T>(
                                    e, "AddRange_Undo", _list.Count, clone.Count);
                            }
                        }));
            }

            _list.AddRange(clone);
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                // The source is copied only when recording, so the stored delegates replay exactly
                // the items added now, even if the source is lazy or changes later; unrecorded
                // calls pass it straight to List<T>.
                List<T> clone = new List<T>(collection);
                AddRange(cmd, clone);
            }
            else
            {
                _list.AddRange(collection);
            }
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public ReadOnlyCollection<T> AsReadOnly()
        {
            // The view wraps the current inner list object; a recorded Clear or Sort replaces that
            // object, after which an earlier view no longer follows this list.
            return _list.AsReadOnly();
        }

        public int BinarySearch(T item)
        {
            // List<T> rules apply: the list must already be sorted under the comparer used.
            return _list.BinarySearch(item);
        }

        public int BinarySearch(T item, IComparer<T> comparer)
        {
            return _list.BinarySearch(item, comparer);
        }

        public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
        {
            return _list.BinarySearch(index, count, item, comparer);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void Clear(Command cmd)
        {

            // An empty list returns at once, so no change entry is made.
            if (_list.Count == 0)
                return;

            if (cmd != null)
            {
                // A fresh list is swapped in instead of clearing in place, so the old list object
                // and its items stay whole for the undo delegate to restore.
                List<T> newList = new List<T>();
                List<T> oldList = _list;
                
                cmd.AddChange(
                    new OperationInvoker(() => { _list = newList; }),
                    new OperationInvoker(() => { _list = oldList; }));
                
                _list = newList;
            }
            else
            {
                // Without a command the same list object is emptied in place.
                _list.Clear();
            }
        }

        public virtual void Clear()
        {
            // An empty list returns before the command is even looked up.
            if (_list.Count == 0)
                return;

            Command cmd = ModifyCommand;
            Clear(cmd);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        public bool Contains(T item)
        {
            // This and the query members that follow forward to the inner list and record nothing;
            // FindAll, GetRange and ConvertAll return new lists.
            return _list.Contains(item);
        }


        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        public List<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            return _list.ConvertAll<TOutput>(converter);
        }


        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        public void CopyTo(T[] array)
        {
            _list.CopyTo(array);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public void CopyTo(int index, T[] array, int arrayIndex, int count)
        {
            _list.CopyTo(index, array, arrayIndex, count);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        public bool Exists(Predicate<T> match)
        {
            return _list.Exists(match);
        }

        public T Find(Predicate<T> match)
        {
            return _list.Find(match);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            return _list.FindAll(match);
        }

        public int FindIndex(Predicate<T> match)
        {
            return _list.FindIndex(match);
        }

        public int FindIndex(int startIndex, Predicate<T> match)
        {
            return _list.FindIndex(startIndex, match);
        }

        public int FindIndex(int startIndex, int count, Predicate<T> match)
        {
            return _list.FindIndex(startIndex, count, match);
        }

        public T FindLast(Predicate<T> match)
        {
            return _list.FindLast(match);
        }

        public int FindLastIndex(Predicate<T> match)
        {
            return _list.FindLastIndex(match);
        }

        public int FindLastIndex(int startIndex, Predicate<T> match)
        {
            return _list.FindLastIndex(startIndex, match);
        }

        public int FindLastIndex(int startIndex, int count, Predicate<T> match)
        {
            return _list.FindLastIndex(startIndex, count, match);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public void ForEach(Action<T> action)
        {
            _list.ForEach(action);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public IEnumerator<T> GetEnumerator()
        {
            // Yields List<T>'s enumerator; after a recorded Clear or Sort replaces the inner list,
            // an enumeration already under way keeps walking the old list object.
            return _list.GetEnumerator() as IEnumerator<T>;
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator() as System.Collections.IEnumerator;
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public List<T> GetRange(int index, int count)
        {
            return _list.GetRange(index, count);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        public int IndexOf(T item, int index)
        {
            return _list.IndexOf(item, index);
        }

        public int IndexOf(T item, int index, int count)
        {
            return _list.IndexOf(item, index, count);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void Insert(Command cmd, int index, T item)
        {
            // Both delegates use the index captured now: redo inserts there and undo removes from
            // there, so the item must still be at that index when undo runs.
            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() => 
                    {
                        try
                        {
                            _list.Insert(index, item);
                        }
                        catch (Exception ex)
                        {
                            throw new RevListException<T>(
                                ex, "Insert_Redo", _list.Count, index);
                        }
                    }),
                    new OperationInvoker(() =>
                    {
                        try
                        {
                            _list.RemoveAt(index);
                        }
                        catch (Exception ex)
                        {
                            throw new RevListException<T>(
                                ex, "Insert_Undo", _list.Count, index);
                        }
                    }));
            }

            _list.Insert(index, item);
        }

        public virtual void Insert(int index, T item)
        {
            Command cmd = ModifyCommand;
            Insert(cmd, index, item);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void InsertRange(Command cmd, int index, IList<T> clone)
        {
            // Empty input records nothing; undo removes clone.Count elements starting at index,
            // the block this insert placed there.
            if (clone.Count == 0)
                return;

            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() =>
                        {
                            try
                            {
                                _list.InsertRange(index, clone);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "InsertRange_Redo", _list.Count, index);
                            }
                        }),
                    new OperationInvoker(() =>
                        {
                            try
                            {
                                _list.RemoveRange(index, clone.Count);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "InsertRange_Undo", _list.Count, index, clone.Count);
                            }
                        }));
            }

            _list.InsertRange(index, clone);
        }

        public virtual void InsertRange(int index, IEnumerable<T> collection)
        {
            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                // Copied for the same reason as in AddRange, so replay inserts exactly the items
                // inserted now.
                List<T> clone = new List<T>(collection);
                InsertRange(cmd, index, clone);
            }
            else
            {
                _list.InsertRange(index, collection);
            }
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        public virtual bool Remove(T item)
        {
            // Removes only the first item equal under default equality and goes through the
            // virtual RemoveAt, so subclass overrides and recording apply; returns false and
            // records nothing when the item is absent.
            int nIndex = _list.IndexOf(item);
            if (nIndex < 0)
                return false;

            RemoveAt(nIndex);
            return true;
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void RemoveAt(Command cmd, int index)
        {
            if (cmd != null)
            {
                // The item is read before removal so undo can put it back at the same index; a bad
                // index throws here before anything is recorded.
                T item = _list[index];
                cmd.AddChange(
                    new OperationInvoker(() =>
                        {
                            try
                            {
                                _list.RemoveAt(index);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "RemoveAt_Redo", _list.Count, index);
                            }
                        }),
                    new OperationInvoker(() =>
                        {
                            try
                            {
                                _list.Insert(index, item);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "RemoveAt_Undo", _list.Count, index);
                            }
                        }));
            }

            _list.RemoveAt(index);
        }

        public virtual void RemoveAt(int index)
        {
            Command cmd = ModifyCommand;
            RemoveAt(cmd, index);
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------

        protected void RemoveRange(Command cmd, int index, int count)
        {
            // A zero count returns at once, so the index is not checked and nothing is recorded.
            if (count == 0)
                return;

            if (cmd != null)
            {
                // GetRange copies the elements about to go so undo can reinsert them; a bad range
                // throws here before anything is recorded.
                List<T> lstRange = _list.GetRange(index, count);
                cmd.AddChange(
                    new OperationInvoker(() =>
                        {
                            try 
                            {
                                _list.RemoveRange(index, count);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "RemoveRange_Redo", _list.Count, index, count);
                            }
                        }),
                    new OperationInvoker(() =>
                        {
                            try
                            {
                                _list.InsertRange(index, lstRange);
                            }
                            catch (Exception ex)
                            {
                                throw new RevListException<T>(
                                    ex, "RemoveRange_Undo", _list.Count, index);
                            }
                        }));
            }

            _list.RemoveRange(index, count);
        }

        public virtual void RemoveRange(int index, int count)
        {
            Command cmd = ModifyCommand;
            RemoveRange(cmd, index, count);
        }

        public void Reverse()
        {
            // Reversing twice restores the order, so the same call serves as both replay and undo.
            // Example: [1,2,3] becomes [3,2,1] and back.
            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() => _list.Reverse()),
                    new OperationInvoker(() => _list.Reverse())
                    );
            }

            _list.Reverse();
        }

        public void Reverse(int index, int count)
        {
            // A range reverse is likewise its own inverse for the same index and count.
            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                cmd.AddChange(
                    new OperationInvoker(() => _list.Reverse(index, count)),
                    new OperationInvoker(() => _list.Reverse(index, count))
                    );
            }

            _list.Reverse(index, count);
        }

        public void Sort()
        {
            // Lists of zero or one element return at once.
            if (Count <= 1)
                return;

            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                // Sorts a copy so the unsorted list object survives for undo; if the sorted copy
                // matches element for element under default equality, nothing is recorded or
                // changed.
                List<T> newList = new List<T>(_list);
                newList.Sort();

                if (IsSameWith(newList))
                    return;

                List<T> oldList = _list;

                cmd.AddChange(
                    new OperationInvoker(() => { _list = newList; }),
                    new OperationInvoker(() => { _list = oldList; })
                    );

                _list = newList;
            }
            else
            {
                _list.Sort();
            }
        }

        public void Sort(Comparison<T> comparison)
        {
            // Same copy-and-compare scheme as Sort(), using the caller's Comparison.
            if (Count <= 1)
                return;

            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                List<T> newList = new List<T>(_list);
                newList.Sort(comparison);

                if (IsSameWith(newList))
                    return;

                List<T> oldList = _list;

                cmd.AddChange(
                    new OperationInvoker(() => { _list = newList; }),
                    new OperationInvoker(() => { _list = oldList; })
                    );

                _list = newList;
            }
            else
            {
                _list.Sort(comparison);
            }
        }

        public void Sort(IComparer<T> comparer)
        {
            // Same copy-and-compare scheme as Sort(), using the caller's IComparer.
            if (Count <= 1)
                return;

            Command cmd = ModifyCommand;
            if (cmd != null)
            {
                List<T> newList = new List<T>(_list);
                newList.Sort(comparer);

                if (IsSameWith(newList))
                    return;

                List<T> oldList = _list;

                cmd.AddChange(
                    new OperationInvoker(() => { _list = newList; }),
                    new OperationInvoker(() => { _list = oldList; })
                    );

                _list = newList;
            }
            else
            {
                _list.Sort(comparer);
            }
        }

        public T[] ToArray()
        {
            return _list.ToArray();
        }

        /// <summary>
        /// Not recorded; it changes capacity only, not content.
        /// </summary>
        public void TrimExcess()
        {
            _list.TrimExcess();
        }

        public bool TrueForAll(Predicate<T> match)
        {
            // Returns true for an empty list, as List<T> does.
            return _list.TrueForAll(match);
        }

        public bool IsSameWith(IEnumerable<T> rhs)
        {
            // Walks rhs in step with this list through the indexer and fails on the first
            // mismatch. Example: this [1,2] against rhs [1,2,3] fails when nPos reaches 2, and
            // against [1] it fails at the final count check.
            EqualityComparer<T> etor = EqualityComparer<T>.Default;

            int nPos = 0;
            foreach (T item in rhs)
            {
                if (nPos >= Count)
                    return false;

                if (!etor.Equals(item, this[nPos]))
                    return false;

                ++nPos;
            }

            return nPos == Count;
        }

        public virtual bool Update(IEnumerable<T> lstNew)
        {
            // Returns false and changes nothing when lstNew already matches. Otherwise the virtual
            // Clear and AddRange run, so with a command they record two separate changes, the
            // clear and then the append. lstNew is enumerated twice, once here and once by
            // AddRange, so it must yield the same items both times.
            if (IsSameWith(lstNew))
                return false;
            
            Clear();
            AddRange(lstNew);

            return true;
        }
    }
}
