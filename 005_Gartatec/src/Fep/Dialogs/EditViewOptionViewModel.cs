/*
 * Holds the ViewOption being edited in a lifecycle-scoped ViewModel. ViewOptionData is an editable
 * snapshot of that option's visibility flags plus the grid flag. Save copies the snapshot back
 * onto the same ViewOption and publishes it to DrawerManager and Setting. Grid visibility is not
 * stored in ViewOption; it lives in Setting.IsShowGrid behind GridVisible. ViewOption must be
 * assigned before Save is called.
 */
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.Drawing;
using Gartatec.ValvoLio.Setting;
using Gartatec.Revertible;

namespace Gartatec.Fep.Dialogs
{
    public class EditViewOptionViewModel : ViewModel
    {
        public ViewOption ViewOption { get; set; }
        
        /// <summary>
        /// Forwards to Setting.IsShowGrid; the setter is private, so in this class only Save
        /// changes it.
        /// </summary>
        public bool GridVisible
        {
            get => Setting.IsShowGrid;
            private set => Setting.IsShowGrid = value;
        }

        /// <summary>
        /// ViewModelProvider returns the same instance for the same owner while that owner lives,
        /// so every caller that passes the same activity shares one ViewOption.
        /// </summary>
        public static EditViewOptionViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(EditViewOptionViewModel))) as EditViewOptionViewModel;
        }

        /// <summary>
        /// Mutates the existing ViewOption in place, field by field, rather than creating a new
        /// one; any other holder of that object sees the changes immediately.
        /// </summary>
        public void Save(ViewOptionData data)
        {
            ViewOption viewOption = ViewOption;


            viewOption.ProductSummaryVisible = data.ProductSummaryVisible;
            viewOption.PlanImageVisible = data.PlanImageVisible;

            viewOption.DimensionVisible = data.DimensionVisible;
            viewOption.WallSectionVisible = data.WallSectionVisible;
            viewOption.WallVisible = data.WallVisible;
            viewOption.LabelVisible = data.LabelVisible;
            viewOption.AssignmentVisible = data.AssignmentVisible;

            viewOption.CutDimensionVisible = data.CutDimensionVisible;
            viewOption.SeamVisible = data.SeamVisible;
            viewOption.CutLabelVisible = data.CutLabelVisible;

            viewOption.StartPointVisible = data.StartPointVisible;
            viewOption.LayoutDirectionVisible = data.LayoutDirectionVisible;

            viewOption.TextureVisible = data.TextureVisible;

            viewOption.SelfCovingVisible = data.SelfCovingVisible;

            // Grid visibility goes to Setting, not into the ViewOption.
            GridVisible = data.GridVisile;


            // Assigned to both so drawing and the stored setting use the updated option.
            DrawerManager.ViewOption = viewOption;
            Setting.ViewOption = viewOption;
        }
    }

    /// <summary>
    /// A detached copy: editing it changes nothing until it is passed to Save.
    /// </summary>
    public class ViewOptionData
    {
        public bool ProductSummaryVisible { get; set; }
        public bool GridVisile { get; set; }

        public bool PlanImageVisible { get; set; }

        public bool DimensionVisible{ get; set; }


        public bool WallSectionVisible{ get; set; }
        public bool WallVisible{ get; set; }
        public bool LabelVisible{ get; set; }
        public bool AssignmentVisible{ get; set; }

        public bool CutDimensionVisible{ get; set; }
        public bool SeamVisible{ get; set; }
        public bool CutLabelVisible{ get; set; }
        
        public bool StartPointVisible{ get; set; }
        public bool LayoutDirectionVisible{ get; set; }
        public bool TextureVisible{ get; set; }

        public bool SelfCovingVisible { get; set; }

        /// <summary>
        /// gridVisible is a separate argument because ViewOption has no grid flag.
        /// </summary>
        public ViewOptionData(ViewOption option, bool gridVisible)
        {
            ProductSummaryVisible = option.ProductSummaryVisible;
            GridVisile = gridVisible;
            PlanImageVisible = option.PlanImageVisible;

            DimensionVisible = option.DimensionVisible;

            WallSectionVisible = option.WallSectionVisible;
            WallVisible = option.WallVisible;
            LabelVisible = option.LabelVisible;
            AssignmentVisible = option.AssignmentVisible;

            CutDimensionVisible = option.CutDimensionVisible;
            SeamVisible = option.SeamVisible;
            CutLabelVisible = option.CutLabelVisible;

            StartPointVisible = option.StartPointVisible;
            LayoutDirectionVisible = option.LayoutDirectionVisible;

            TextureVisible = option.TextureVisible;

            SelfCovingVisible = option.SelfCovingVisible;
        }
    }
}
