using Android.Content;
using Android.Graphics;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Base of the product editor forms: the item list bound to the product being edited, whether
    /// its type may still be changed (only while a product is being created), and the colour
    /// picker its colour item opens.
    /// </summary>
    public abstract class BaseEditProductLayout : DetailItemsLayout<IProduct>
    {
        public bool CanChangeProductType { get; set; }

        protected DetailItemLauncher<Color?> PickColorLauncher { get; private set; }

        protected BaseEditProductLayout(Context context) : base(context)
        {
        }

        public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {
            // Registered before the host starts, as the result API requires.
            PickColorLauncher = new DetailItemLauncher<Color?>(action => creator.RegisterForActivityResult(
                new PickColorContract(), new PickColorCallback(action)));
        }
    }
}
