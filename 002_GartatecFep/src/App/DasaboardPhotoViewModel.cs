/*
 * Backs a photo list screen for one project. ReloadData flattens the model's and each layer's
 * photos into DiagramPhotoSection objects in Data, and GetItem maps an adapter position back to a
 * section, room or photo according to SortType. Row counts come from each section's
 * GetCountBySortType, so a folded section contributes only its header row. Fold flags survive
 * reloads by matching sections on Shape, and IsAllExpand mirrors whether no section is folded.
 * SortTypeChanged and DataLoaded are set only after Data and the fold summary are updated.
 */
using System.Collections.Generic;
using System.Linq;

using AndroidX.Lifecycle;

using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Shapes;

namespace Gartatec.Fep.App
{
	public class DasaboardPhotoViewModel : BaseDiagramViewModel
	{
		#region Fields
		/// <summary>
		/// Starts as None, so the first list is flat and fold state is not tracked until a grouped
		/// sort is chosen.
		/// </summary>
		private DigramPhotoSortType _sortType;
		#endregion

		#region Activity Notified Properties
		/// <summary>
		/// 是否已经全部展现
		/// </summary>
		public CustomMutableLiveData<Java.Lang.Boolean> IsAllExpand { get; private set; }
		/// <summary>
		/// 排序类型已经改变
		/// </summary>
		public MutableLiveData SortTypeChanged { get; private set; }
		/// <summary>
		/// 数据已经加载
		/// </summary>
		public MutableLiveData DataLoaded { get; private set; }
		#endregion

		#region Public Properties
		public List<DiagramPhotoSection> Data { get; private set; }

		public DigramPhotoSortType SortType
		{
			get
			{
				return _sortType;
			}
			// Order matters: SortTypeChanged observers hear first, then IsAllExpand is recomputed
			// for the new mode, and DataLoaded comes last so a rebind sees consistent rows.
			// Assigning the current value does nothing.
			set
			{
				if (_sortType != value)
				{
					_sortType = value;
					SortTypeChanged.SetValue(Java.Lang.Boolean.True);
					UpdateExpandStatus();
					DataLoaded.SetValue(Java.Lang.Boolean.True);
				}
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// ViewModelProvider returns the instance already stored for owner when there is one, so
		/// projectId only reaches the factory the first time.
		/// </summary>
		public static DasaboardPhotoViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
		{
			var factory = new DashboardPhotoViewModelFactory(projectId);
			return new ViewModelProvider(owner, factory)
				.Get(Java.Lang.Class.FromType(typeof(DasaboardPhotoViewModel))) as DasaboardPhotoViewModel;
		}


		private class DashboardPhotoViewModelFactory
			: Java.Lang.Object, ViewModelProvider.IFactory
		{
			private readonly string _projectId;
			public DashboardPhotoViewModelFactory(string projectId)
			{
				_projectId = projectId;
			}

			/// <summary>
			/// Ignores the requested class and always builds this view model.
			/// </summary>
			public Java.Lang.Object Create(Java.Lang.Class p0)
			{
				return new DasaboardPhotoViewModel(_projectId);
			}
		}
		#endregion

		#region Constructors
		public DasaboardPhotoViewModel(string projectId) :
			base(projectId)
		{
			IsAllExpand = new CustomMutableLiveData<Java.Lang.Boolean>();
			DataLoaded = new MutableLiveData();
			Data = new List<DiagramPhotoSection>();

			SortTypeChanged = new CustomMutableLiveData<Java.Lang.Boolean>();

			_sortType = DigramPhotoSortType.None;
		}
		#endregion

		#region Methods
		public object GetItem(int position)
		{
			if (SortType == DigramPhotoSortType.Tab)
			{
				return GetItemByLayer(position);
			}
			else if (SortType == DigramPhotoSortType.Room)
			{
				return GetItemByRoom(position);
			}
			else
			{
				return GetItemByNone(position);
			}
		}

		/// <summary>
		/// Walks the sections, adding up each one's row count. Inside the matching section the
		/// first row is the header and the rest are photos. E.g. with A unfolded with 2 photos (3
		/// rows) and then B folded (1 row), position 2 gives A.Photos[1] and position 3 gives B.
		/// </summary>
		private object GetItemByLayer(int position)
		{
			int index = 0;
			foreach (var section in Data)
			{
				int count = section.GetCountBySortType(SortType);
				if (position < index + count)
				{
					// is section
					if (position == index)
					{
						return section;
					}
					else
					{
						return section.Photos[position - index - 1];
					}
				}
				index += count;
			}
			return null;
		}

		private object GetItemByRoom(int position)
		{
			int index = 0;
			foreach (var section in Data)
			{
				int count = section.GetCountBySortType(SortType);
				if (position < count + index)
				{
					// is section
					if (position == index)
					{
						return section;
					}
					// Model sections have no rooms, so their rows are resolved as in the Tab
					// layout.
					if (section.Shape is IModel)
					{
						return section.Photos[position - index - 1];
					}
					// Steps past the layer header, then each room takes 1 + its photo count rows.
					// E.g. for an unfolded layer at 0 with rooms of 2 and 1 photos, position 4
					// passes the first room (rows 1 to 3) and returns the second room's header.
					index++;

					foreach (var room in section.Rooms)
					{
						if (position < room.Count + index)
						{
							// room
							if (index == position)
							{
								return room;
							}
							else
							{
								return room.Photos[position - index - 1];
							}
						}
						index += room.Count;
					}
				}
				index += count;
			}
			return null;
		}

		/// <summary>
		/// A flat list with no header rows and no folding: positions run through every section's
		/// photos in order, and sections with null Photos are skipped.
		/// </summary>
		private object GetItemByNone(int position)
		{
			int index = 0;
			foreach (var section in Data)
			{
				if (section.Photos != null)
				{
					int count = section.Photos.Count;
					if (position < count + index)
					{
						return section.Photos[position - index];
					}
					index += count;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the sections before recomputing IsAllExpand so the summary reflects the new
		/// fold flags, then signals DataLoaded.
		/// </summary>
		public void ReloadData()
		{
			ReloadPhotoData();
			UpdateExpandStatus();
			DataLoaded.SetValue(Java.Lang.Boolean.True);
		}

		public void UpdateExpandStatus()
		{
			if (SortType == DigramPhotoSortType.None)
			{
				return;
			}
			// All is true on an empty Data, so having no sections reads as fully expanded.
			var oldValue = Data.All(d => !d.IsFold);
			((MutableLiveData)IsAllExpand).SetValue(oldValue);
		}

		/// <summary>
		/// If everything was expanded, every section is folded and IsAllExpand becomes false;
		/// otherwise every section is unfolded. Relies on IsAllExpand already holding a value from
		/// UpdateExpandStatus.
		/// </summary>
		public void ExpandOrCollapseAll()
		{
			var oldValue = (bool)IsAllExpand.GetValue();
			foreach (DiagramPhotoSection section in Data)
			{
				section.IsFold = oldValue;
			}
			((MutableLiveData)IsAllExpand).SetValue(!oldValue);
			DataLoaded.SetValue(Java.Lang.Boolean.True);
		}

		private void ReloadPhotoData()
		{
			var sections = new List<DiagramPhotoSection>();

			// The model's own photos form a leading section only when it has any.
			if (FepModel.Photos.Count > 0)
			{
				var modelSection = new DiagramPhotoSection()
				{
					Shape = FepModel,
					Photos = FepModel.Photos.Select(p => new DiagramPhotoItem(FepModel, p)).ToList()
				};
				sections.Add(modelSection);
			}

			foreach (ILayer layer in FepModel.Layers)
			{
				var list = layer.GetLayerPhotos();

				// Rooms are the distinct photo shapes on the layer that have photos. Each becomes
				// a header followed by its photos.
				var layerSection = new DiagramPhotoSection()
				{
					Shape = layer,
					Photos = list.Select(l => new DiagramPhotoItem(l.Value, l.Key)).ToList(),
					Rooms = list.Select(l => l.Value)
						.Distinct()
						.Where(ps => ps.Photos.Count > 0)
						.Select(p => new DiagramPhotoRoom(p)).ToList()
				};
				// Layers without photos are left out.
				if (layerSection.Photos.Count > 0)
				{
					sections.Add(layerSection);

				}
			}

			// Must run before Data is cleared, because it copies fold flags from the sections
			// still in Data.
			ToggleFoldStatus(sections);

			Data.Clear();
			Data.AddRange(sections);
		}

		private void ToggleFoldStatus(IList<DiagramPhotoSection> sections)
		{
			if (SortType == DigramPhotoSortType.None)
			{	
				return;
			}

			foreach (var section in sections)
			{	
				// Matching is by Shape reference, so a shape not seen before keeps the default
				// unfolded state.
				var oldSection = Data.FirstOrDefault(d => d.Shape == section.Shape);
				if (oldSection != null)
				{	
					section.IsFold = oldSection.IsFold;
				}
			}
		}
		#endregion
	}
}
