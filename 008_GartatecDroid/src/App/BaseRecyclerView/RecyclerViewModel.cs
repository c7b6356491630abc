/*
 * Holds the list for a recycler screen and signals changes through an integer LiveData counter.
 * The constructor loads data, using an empty list in place of null, and sets the counter to zero.
 * Each edit snapshots List into OldList, changes List, then increments the counter, so observers
 * can diff OldList against List.
 */
using System.Collections.Generic;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.App.BaseRecyclerView
{
	public abstract class RecyclerViewModel<T> : ViewModel
	{
		private readonly MutableLiveData _mldListLoaded = new MutableLiveData(0);
		protected List<T> OldList;
		public LiveData LdListLoaded => _mldListLoaded;

		public List<T> List { get; private set; }
		public T ItemToBeEdited { get; set; }

		abstract protected List<T> LoadData();
		abstract protected DiffUtil.Callback CreateDiffCallback(List<T> oldList, List<T> newList);
		abstract protected T CopyItem(T item);
		abstract protected T CreateDefaultItem();

		protected RecyclerViewModel()
		{
			OldList = new List<T>();
			// LoadData runs inside this base constructor, before any subclass constructor body.
			List = LoadData() ?? new List<T>();
			UpdateMld(true);
		}

		public DiffUtil.DiffResult CalculateDiff()
		{
			return DiffUtil.CalculateDiff(CreateDiffCallback(OldList, List));
		}

		public virtual void AddItem(T item)
		{
			OldList = CopyList(List);
			List.Insert(0, item);
			UpdateMld();
		}

		public virtual void RemoveItem(T item)
		{
			OldList = CopyList(List);
			List.Remove(item);
			UpdateMld();
		}

		public virtual void UpdateTax(int position, T tax)
		{
			OldList = CopyList(List);
			List.RemoveAt(position);
			List.Insert(position, tax);
			UpdateMld();
		}

		public void SetEditItem(T item = default)
		{
			ItemToBeEdited = item == null ? CreateDefaultItem() : CopyItem(item);
		}

		/// <summary>
		/// Shallow: the new list shares the same items.
		/// </summary>
		protected List<T> CopyList(List<T> list)
		{
			var copy = new List<T>();
			foreach (var item in list)
			{
				copy.Add(item);
			}

			return copy;
		}

		protected void UpdateMld(bool reload = false)
		{
			// A reload resets the counter to 0; otherwise 0 becomes 1, 1 becomes 2, and so on.
			var value = reload ? 0 : (int)_mldListLoaded.Value + 1;
			_mldListLoaded.SetValue(value);
		}
	}
}
