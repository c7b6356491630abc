/*
 * Base for view models bound to one project. Its constructor loads the project's info and takes
 * its ModelContext from the app's project pool; subclasses pass their project ID through to it.
 * Each subclass has its own factory, because a factory constructs one concrete type.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Projects;
using Gartatec.Fep.ViewModels;
using Gartatec.Utilities;
using System;

namespace Gartatec.Fep.App.ViewModels
{
    public class BaseDiagramViewModel : ViewModel
    {
        private class BaseDiagramViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly string _projectId;

            public BaseDiagramViewModelFactory(string projectId)
            {
                _projectId = projectId;
            }

            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new BaseDiagramViewModel(_projectId);
            }
        }

        public static BaseDiagramViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
        {
            var factory = new BaseDiagramViewModelFactory(projectId);
            var viewModelProvider = new ViewModelProvider(owner, factory);
            return viewModelProvider.Get(Java.Lang.Class.FromType(typeof(BaseDiagramViewModel))) as BaseDiagramViewModel;
        }

        public string ProjectId { get; private set; }
        public ProjectInfo Project { get; private set; }
        public ModelContext ModelContext { get; private set; }
        public IFepModel FepModel { get; private set; }
        /// <summary>
        /// Evaluated on every read, so it reflects the account state at that moment.
        /// </summary>
        public bool CanShareProject => M2AccountHelper.CanShareProject();

        public BaseDiagramViewModel(string projectId)
        {
            ProjectId = projectId;
            Project = AppContext.Default.ProjectManager.LoadProjectInfo(projectId);
            ModelContext = AppContext.Default.ProjectPool.Get(projectId);
            // FepModel is null when the pool's model is not an IFepModel.
            FepModel = ModelContext.Model as IFepModel;
        }
    }
}
