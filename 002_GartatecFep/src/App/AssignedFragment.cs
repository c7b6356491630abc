/*
 * Lists the other non-addon products already in the project model that share the given product's
 * assign type, as replacement candidates. Picking a row returns it through the base class, and the
 * row menu is switched off.
 */
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.Widget;
using Gartatec.ValvoLio;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class AssignedFragment : BaseReplaceProductFragment
    {
        public static AssignedFragment NewInstance(string projectId, IProduct product)
        {
            return new AssignedFragment(projectId, product);
        }

        public AssignedFragment(string projectId, IProduct prodcut) : base(projectId, prodcut)
        {
        }

        protected override List<IProduct> LoadData()
        {
            // IsSameWith removes the product being replaced, so it is never offered as its own
            // replacement.
            return _fepModel.Products.Where(p => !p.IsAddon && p.AssignType == _product.AssignType && !p.IsSameWith(_product)).ToList();
        }

        protected override bool IsMenuEnable(int position)
        {
            return false;
        }
    }
}
