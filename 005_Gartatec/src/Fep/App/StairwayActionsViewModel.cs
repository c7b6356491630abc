/*
 * Holds the stairway context for the actions menu and performs the model changes the menu asks
 * for. ToolManager, ShapeManager and StairUnit must be set before use. Stairway, ModelContext and
 * FepModel are derived from them again on every access. ToggleActivation wraps its change in a
 * command-manager start and commit; the other methods call into the model or template manager
 * directly.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.Revertible;

namespace Gartatec.Fep.App
{
	public class StairwayActionsViewModel : ViewModel
	{
		public static StairwayActionsViewModel CreateViewModel(IViewModelStoreOwner owner)
		{
			var provider = new ViewModelProvider(owner);
			// ViewModelProvider returns the instance already in owner's store when there is one,
			// so calls with the same owner share a single object.
			return provider.Get(Java.Lang.Class.FromType(typeof(StairwayActionsViewModel))) as StairwayActionsViewModel;
		}

		public ToolManager ToolManager { get; set; }
		public ShapeManager ShapeManager { get; set; }
		public IStairUnit StairUnit { get; set; }

		public IStairway Stairway => StairUnit.Parent as IStairway;
		public ModelContext ModelContext => (ToolManager.Host as IModelToolHost).ModelContext;
		public IFepModel FepModel => ModelContext.Model as IFepModel;

		public void ToggleActivation()
		{
			using (CommandManagerDisposer disp = FepModel.CommandMgr.Start())
			{
				// The flag flip and the usage notification happen inside one started command, and
				// Commit is called before the disposer runs.
				Stairway.IsActive = !Stairway.IsActive;
				FepShape.NotifyShapeUsageDirty(Stairway, null, true);
				FepModel.CommandMgr.Commit();
			}
		}

		public void ClearPhotos()
		{
			Stairway.Photos.Clear();
		}

		public void SaveAsTemplate()
		{
			Templates.TemplateManagers.Stairway.ForceLoad();
			Templates.TemplateManagers.Stairway.Shapes.Add(Stairway);
			Templates.TemplateManagers.Stairway.Save();
		}

		public void DeleteStair()
		{
			ShapeManager.DeleteShape(Stairway);
		}
	}
}
