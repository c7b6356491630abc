/*
 * Writes edited stairway info back to a stair unit inside one command transaction and marks the
 * unit's usage as dirty.
 */
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.Revertible;

namespace Gartatec.Fep.Dialogs;

public class StairDetailViewModel : ShapeDetailViewModel<IStairUnit, StairwayInfo>
{
    /// <summary>
    /// The unit's parent, or null if the parent is not an IStairway.
    /// </summary>
    public IStairway Stairway => Shape.Parent as IStairway;

    public static StairDetailViewModel CreateViewModel(IViewModelStoreOwner owner)
    {
        return new ViewModelProvider(owner).Get(Class.FromType(typeof(StairDetailViewModel))) as StairDetailViewModel;
    }

    public override bool SaveShape(StairwayInfo info)
    {
        // The command scope is disposed at the end of the method, after Commit.
        using var _ = Model.CommandMgr.Start();
        StairwayHelper.UpdateStairway(Shape, info);

        FepShape.NotifyShapeUsageDirty(Shape, null, true);
            
        Model.CommandMgr.Commit();
            
        return true;
    }
}
