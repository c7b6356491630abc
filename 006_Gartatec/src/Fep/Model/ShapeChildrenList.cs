using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Revertible;
using System.Diagnostics;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Revertible ShapeChildrenList, used for operation shape list such as add/remove shapes
	/// from layer.
	/// </summary>
	/// <typeparam name="T">Shape Class</typeparam>
	public class ShapeChildrenList<T> : RevertibleList<T> where T : IShape
	{
		/// <summary>
		/// Invariant: every non-null item has Parent equal to the owner and is unparented when it
		/// leaves. Each change records redo and undo delegates that replay these parent changes
		/// alongside the list change.
		/// </summary>
		IShape _owner;
		/// <summary>
		/// The constructor, shape is required for its owner reference, and same reference added to
		/// changed shape's parent.
		/// </summary>
		/// <param name="owner"></param>
		public ShapeChildrenList(IShape owner)
		{
			_owner = owner;
		}
		#region Overloads
		/// <summary>
		/// Current revertible area, NOT ready for global 
		/// </summary>
		public override IRevertibleArea RevertibleArea
		{
			// Changes land in the owner's model, so the owner must be non-null and belong to a
			// model whenever the list is modified.
			get
			{
				// override method to use this as area, only for operations current list don't correct operations
				// outside of the list, like modify shape's pararmeters.
				return _owner.Model;
			}
		}
		/// <summary>
		/// Shape for owner
		/// </summary>
		public IShape Owner
		{
			get { return _owner; }
		}
		protected override Command ModifyCommand
		{
			get
			{
				// Every mutating call below fetches its command here, so this owner call runs
				// before any change.
				Shape.NotModifyShapeEverInModel(_owner);
				return base.ModifyCommand;
			}
		}
		protected override Command LazyCommand
		{
			get
			{
				Shape.NotModifyShapeEverInModel(_owner);
				return base.LazyCommand;
			}
		}
		bool VerifyNewShapeToAdd(T newItem, bool allowThis)
		{
			// if item is null, return true to allow which set it to null anyway.
			if (newItem == null || newItem.Parent == null || (allowThis && newItem.Parent == Owner)) return true;
			return false;
		}
		/// <summary>
		/// Exists only in DEBUG builds; calls vanish from release builds. The rule it enforces:
		/// top-level shapes go only into layers, and layers hold only top-level shapes.
		/// </summary>
		[Conditional("DEBUG")]
		void VerifyTopLevel(T newItem)
		{
			if (newItem == null) return;
			bool bNewTop = newItem is ITopLevelShape;
			bool ownerTop = _owner is ILayer;
			if (bNewTop != ownerTop)
				throw new ShapeException("TopLeveShape can only be added to layer, layer can only contains TopLevelShape");
		}
		void VerifyShapeToRemove(T item)
		{
			if (item != null && item.Parent != Owner)
				throw new ShapeException("Shape is not a child of list's owner.");
		}
		void SetItemsParent(IList<T> items, IShape parent)
		{
			for (int i=0; i < items.Count; i++)
			{
				T t = items[i];
				if (t != null) t.Parent = parent;
			}
		}
		/// <summary>
		/// Covers positions index to index + count - 1 and reads the items from the list, so it
		/// must run before they are removed.
		/// </summary>
		void SetItemsParent(IList<T> items, int index, int count, IShape parent)
		{
			for (int i=index; i < index + count; i++)
			{
				T t = items[i];
				if (t != null) t.Parent = parent;
			}
		}

		public override T this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				// The same reference is a no-op, and no command is recorded.
				if ((object)base[index] == (object)value)
					return;
				if (!VerifyNewShapeToAdd(value, true))
					return;
				Command c = ModifyCommand;
				T old = base[index];
				// Only if old differs from value can old remove bcs its parent may be assigned
				// to value after restored (if value is its parent)
				// And also old is not in the list yet.
				bool removeOldParent = old != null  && IndexOf(old, 0, index) < 0 && IndexOf(old, index + 1) < 0;
				// value's earlier parent is captured so that undo can hand it back.
				IShape valueParent = value == null ? null : value.Parent;
				if (c != null) 
				{
					c.AddChange(
						delegate
						{
							if (removeOldParent) { old.Parent = null; }
							if (value != null) value.Parent = Owner;
						},
						delegate
						{
							if (value != null) value.Parent = valueParent;
							if (old != null) old.Parent = Owner;
						});
				}
				if (removeOldParent) old.Parent = null;
				if (value != null) value.Parent = Owner;
				SetItem(c, index, value);
			}
		}

		/// <summary>
		/// Add a new item to list
		/// </summary>
		/// <param name="item">The object to add to the end of the List</param>
		public override void Add(T item)
		{
			if (!VerifyNewShapeToAdd(item, false)) return;
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate
					{
						item.Parent = Owner;
					},
					delegate
					{
						item.Parent = null;
					});
			}
			// The parent is set before the list changes. Undo sets it to null, since only unowned
			// shapes get this far.
			item.Parent = Owner;
			Add(c, item);
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the List.
		/// </summary>
		/// <param name="collection">The collection whose elements should be added to the end of the List.</param>
		public override void AddRange(IEnumerable<T> collection)
		{
			// Clone all items to new collection to make sure underlaying list attached to undo/redo operation
			// will not be messed up outside
			List<T> items = new List<T>();
			foreach (T t in collection)
			{
				// Duplicates within the collection and rejected shapes are dropped. An empty
				// result records no command.
				if (VerifyNewShapeToAdd(t, false) && !items.Contains(t)) items.Add(t);
			}
			if (items.Count == 0) return;
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate 
					{
						SetItemsParent(items, Owner);
					},
					delegate
					{
						SetItemsParent(items, null);
					});
			}
			SetItemsParent(items, Owner);
			AddRange(c, items);
		}

		/// <summary>
		/// Removes all elements from the List.
		/// </summary>
		public override void Clear()
		{
			if (Count == 0) return;
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate
					{
						// These delegates read the list's contents when they run, not a snapshot.
						SetItemsParent(this, null);
					},
					delegate
					{
						SetItemsParent(this, Owner);
					});
			}
			// Parents are cleared while the items are still in the list.
			SetItemsParent(this, null);
			Clear(c);
		}
		/// <summary>
		/// Insertx an element into the List at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert.</param>
		/// <remarks>For detail, see Add()</remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than 0.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is greater than System.Collections.Generic.List&lt;T&gt;.Count </exception>
		public override void Insert(int index, T item)
		{
			if (!VerifyNewShapeToAdd(item, false)) return;
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate {
						item.Parent = Owner;
					},
					delegate {
						item.Parent = null;
					});
			}
			item.Parent = Owner;
			Insert(c, index, item);
		}
		/// <summary>
		/// Inserts the elements of a collection into the List at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
		/// <param name="collection">The collection whose elements should be inserted into the List.</param>
		/// <exception cref="System.ArgumentNullException">collection is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than 0.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is greater than System.Collections.Generic.List&lt;T&gt;.Count </exception>
		public override void InsertRange(int index, IEnumerable<T> collection)
		{
			// Clone all items to new collection to make sure underlaying list attached to undo/redo operation
			// will not be messed up outside
			List<T> items = new List<T>();
			foreach (T t in collection)
			{
				if (VerifyNewShapeToAdd(t, false) && !items.Contains(t)) items.Add(t);
			}
			if (items.Count == 0) return;
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate 
					{
						SetItemsParent(items, Owner);
					},
					delegate
					{
						SetItemsParent(items, null);
					});
			}
			SetItemsParent(items, Owner);
			InsertRange(c, index, items);
		}
		/// <summary>
		/// Removes the element at the specified index of the List.
		/// </summary>
		/// <param name="index"></param>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than 0.<para/>-or-.
		/// <para/>index is equal to or greater than System.Collections.Generic.List&lt;T&gt;.Count.<para/>
		/// </exception>
		public override void RemoveAt(int index)
		{
			// Do item outside the lambda to return a valid value, or later call
			// after removed will return null.
			T item = this[index];
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate 
					{
						item.Parent = null;
					},
					delegate
					{
						item.Parent = Owner;
					});
			}
			// Set to null.
			item.Parent = null;
			RemoveAt(c, index);
		}
		/// <summary>
		/// Removes a range of elements from the List.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than 0.<para/>- or -
		/// <para/>count is less than 0.<para/>- or -
		/// <para/>index and count do not denote a valid range of elements in the List.</exception>
		public override void RemoveRange(int index, int count)
		{
			Command c = ModifyCommand;
			if (c != null) 
			{
				c.AddChange(
					delegate 
					{
						// Like Clear, these act on whatever sits at index to index + count - 1 at
						// the time they run.
						SetItemsParent(this, index, count, null);
					},
					delegate
					{
						SetItemsParent(this, index, count, Owner);
					});
			}
			// Must come before base.RemoveRange, because it reads the items by position.
			SetItemsParent(this, index, count, null);
			base.RemoveRange(index, count);
		}
		/// <summary>
		/// Update current list item to target list item. 
		/// </summary>
		/// <param name="lstTarget">List comprared to</param>
		/// <returns>true if different</returns>
		public override bool Update(IEnumerable<T> lstTarget)
		{
			if (IsSameWith(lstTarget))
				return (false);
			List<T> tempAdded = new List<T>();
			// Dictionary keys cannot be null, so a null in lstTarget or in this list throws
			// ArgumentNullException.
			Dictionary<T, object> dic = new Dictionary<T, object>();
			foreach (T t in lstTarget)
			{
				if (dic.ContainsKey(t)) continue;	// don't add same item twice
				tempAdded.Add(t);
				dic[t] = null;
			}
			List<T> removed = new List<T>();
			// removed holds current items missing from the target. added holds target items not
			// now in the list, with their earlier parents kept for undo.
			for (int i = 0; i < this.Count; i++)
			{
				T t = this[i]; 
				if(!dic.ContainsKey(t)) removed.Add(t);
			}
			Dictionary<T, object> dicRestore = new Dictionary<T, object>();
			for (int i = 0; i < Count; i++) dicRestore[this[i]] = null;
			List<T> added = new List<T>();
			List<IShape> addedParent = new List<IShape>();
			foreach (T t in tempAdded)
			{
				if (!dicRestore.ContainsKey(t))
				{
					// Unlike Add, items owned by another shape are taken over here. Undo gives
					// them back the parent recorded in addedParent.
					added.Add(t);
					addedParent.Add(t == null ? null : t.Parent);
				}
			}
			Command c = ModifyCommand;
			// Same set of shapes, differing only in order or duplicates. Parents are already
			// correct, so only the list is rebuilt.
			if (removed.Count == 0 && added.Count == 0)
			{	// if same, just clear all and re-add
				Clear(c);
				IList<T> actualAdded = new List<T>(tempAdded);
				AddRange(c, actualAdded);
				return true;
			}
			if (c != null)
			{
				c.AddChange(
				delegate
				{
					SetItemsParent(removed, null);
					SetItemsParent(added, Owner);
				},
				delegate
				{
					SetItemsParent(removed, Owner);
					for (int i = 0; i < added.Count; i++)
					{
						T t = added[i];
						t.Parent = addedParent[i];
					}
				});
			}
			SetItemsParent(removed, null);
			SetItemsParent(added, Owner);
			// The list is rebuilt in target order, with duplicates removed.
			Clear(c);
			AddRange(c, tempAdded);
			return true;
		}
		#endregion
	}
}
