using Android.Content;
using Gartatec.Droid.DetailItems;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Base of the product editor forms: the item list bound to the product being edited, and
    /// whether its type may still be changed (only while a product is being created).
    /// </summary>
    public abstract class BaseEditProductLayout : DetailItemsLayout<IProduct>
    {
        public bool CanChangeProductType { get; set; }

        protected BaseEditProductLayout(Context context) : base(context)
        {
        }
    }
}
