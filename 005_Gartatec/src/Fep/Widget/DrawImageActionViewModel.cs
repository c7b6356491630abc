/*
 * View model behind the drawn-image actions. It deletes the image shape or switches the host model
 * view between opaque and half transparent to act as underlay or overlay.
 */
using Android.Views;

using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;

namespace Gartatec.Fep.Widget
{
    public class DrawImageActionViewModel : ShapeDataContextViewModel<Gartatec.Fep.Model.IDrawImage>
    {
        /// <summary>
        /// Underlay is reported only when alpha is exactly 1.0, the value SetUnderlay writes; the
        /// 0.5 from SetOverlay, or any other alpha, counts as not underlay.
        /// </summary>
        public bool IsUnderlay => ToolManager.Host.ModelView.Alpha == 1.0f;

        public void DeleteDrawImage()
        {
            ShapeManager.DeleteShape(Shape);
        }

        public void SetOverlay()
        {
            SetViewAphla(ToolManager.Host.ModelView, 0.5f);
        }

        public void SetUnderlay()
        {
            SetViewAphla(ToolManager.Host.ModelView, 1.0f);
        }

        void SetViewAphla(View view, float alpha)
        {
            view.Alpha = alpha;
        }
    }

}
