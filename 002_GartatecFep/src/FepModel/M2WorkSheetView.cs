using System.Collections.Generic;
using Gartatec.Fep.FepModel.WorkSheet;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// A worksheet view whose rows are the flattened group tree; a delayed reload is posted to the
    /// UI thread.
    /// </summary>
    public class M2WorkSheetView : FepWorkSheetView
    {
        // Set before the base constructor runs, because it fills Items.
        private readonly List<IWorkViewItem> _items = new List<IWorkViewItem>();

        public M2WorkSheetView(IFepWorkSheet ws, bool listenEvents, CurrencySymbolType cst)
            : base(ws, listenEvents, cst)
        {
        }

        public override IList<IWorkViewItem> Items => _items;

        protected override void BeginInvoke(ViewItemReloader method)
        {
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => method());
        }
    }
}
