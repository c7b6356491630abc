/*
 * Extends IToolHost with the model, views and product data that tools read, plus callbacks through
 * which tools report touches and selections.
 */
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.Tools
{
    public interface IModelToolHost : IToolHost
    {
        ModelContext ModelContext { get; }
        Android.Views.View DrawingView { get; }
        ToolView ToolView { get; }
        IProductDatabase ProductDatabase { get; }
        void TapShape(IShape shape, Point2d point);
        void LongPressShape(IShape shape, Point2d point);
        void HighLightRollCut(ICut cut);
        /// <summary>
        /// Has an empty default body, so a host that does not implement it ignores the call.
        /// </summary>
        public void SelectPlanRegion(IPlanRegion planRegion) { }
    }
}
