using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The search and the type filter of a product list: a product is listed when it passes both
    /// (an unset one passes all). Changing either runs the list's reload.
    /// </summary>
    public class ProductPredicate
    {
        private readonly Action _changed;
        private Func<IProduct, bool> _searchPrediacate;
        private Func<IProduct, bool> _filterPrediacate;

        public ProductPredicate(Action changed)
        {
            _changed = changed;
        }

        public Func<IProduct, bool> SearchPrediacate
        {
            get { return _searchPrediacate; }
            set
            {
                _searchPrediacate = value;
                _changed?.Invoke();
            }
        }

        public Func<IProduct, bool> FilterPrediacate
        {
            get { return _filterPrediacate; }
            set
            {
                _filterPrediacate = value;
                _changed?.Invoke();
            }
        }

        public IEnumerable<IProduct> Filter(IEnumerable<IProduct> products)
        {
            return products.Where(p => (_searchPrediacate == null || _searchPrediacate(p))
                && (_filterPrediacate == null || _filterPrediacate(p)));
        }
    }
}
