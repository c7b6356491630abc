/*
 * Exposes the layers of one project's model to the layers screen and changes them. Each changing
 * method updates the ModelContext inherited from BaseDiagramViewModel and then sets _mldLayers.
 * That tells observers of LdLayers to read Layers again, which is rebuilt from the model on every
 * read.
 */
using Android.OS;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.ShapeDetails.LayerDetails;
using Gartatec.Utilities;
using System;
using System.Linq;

namespace Gartatec.Fep.App.Layers
{
    public class LayersViewModel : BaseDiagramViewModel
    {
        private class LayersViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly string _projectId;

            public LayersViewModelFactory(string projectId)
            {
                _projectId = projectId;
            }

            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new LayersViewModel(_projectId);
            }
        }

        /// <summary>
        /// ViewModelProvider keeps one instance per owner, so projectId is used only when the first
        /// instance is made; later calls return that instance.
        /// </summary>
        public static LayersViewModel Create(IViewModelStoreOwner owner, string projectId)
        {
            var factory = new LayersViewModelFactory(projectId);
            var viewModelProvider = new ViewModelProvider(owner, factory);
            return viewModelProvider.Get(Java.Lang.Class.FromType(typeof(LayersViewModel))) as LayersViewModel;
        }

        public MutableLiveData _mldLayers = new MutableLiveData();
        public LiveData LdLayers => _mldLayers;

        public LayersViewModel(string projectId) : base(projectId)
        {
            // LiveData notifies observers on every SetValue even if the number repeats, so the
            // millisecond value works as a refresh signal.
            _mldLayers.SetValue(DateTime.UtcNow.Millisecond);
        }

        public ILayer GetLayer(int index)
        {
            return ModelContext[index].Layer;
        }

        /// <summary>
        /// Builds new items on each read and marks only the one at SelectedLayerIndex; e.g. with
        /// three layers and index 1, only the second item has IsSelected set.
        /// </summary>
        public System.Collections.Generic.List<LayerItem> Layers => ModelContext.Model.Layers.Select((l, i) => new LayerItem(l)
        {
            IsSelected = i == SelectedLayerIndex
        }).ToList();
        public int SelectedLayerIndex => ModelContext.SelectedLayerIndex;

        public int LayerCount => ModelContext.LayerCount;

        public void AddLayer(string name)
        {
            ILayer layer = FepShapeFactory.Instance.CreateLayer(name, Shape.Settings.DefaultLayerSize);
            ModelContext.AddLayer(layer);
            var context = ModelContext[ModelContext.LayerCount - 1];
            // The new layer sits last and copies the selected layer's coordinate scale and offset,
            // so both are shown with the same mapping.
            context.Coordinate.Scale = ModelContext.SelectedLayer.Coordinate.Scale;
            context.Coordinate.Offset = ModelContext.SelectedLayer.Coordinate.Offset;
            _mldLayers.SetValue(DateTime.UtcNow.Millisecond);
        }

        public void RemoveLayer(int index)
        {
            ModelContext.RemoveLayer(index);
            _mldLayers.SetValue(DateTime.UtcNow.Millisecond);
        }

        public void SelectLayer(int index)
        {
            ModelContext.SelectedLayerIndex = index;
            _mldLayers.SetValue(DateTime.UtcNow.Millisecond);
        }

        public void UpdateLayer(ILayer layer, LayerDetailData info)
        {
            LayerHelper.UpdateInfo(layer, info);
            _mldLayers.SetValue(DateTime.UtcNow.Millisecond);
        }
    }
}
