using System;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Index of a removed favourite in FavoriteProductManager.FavoriteProducts.
    /// </summary>
    public class FavoriteIndexEventArgs : EventArgs
    {
        public int Index { get; private set; }

        public FavoriteIndexEventArgs(int index)
        {
            Index = index;
        }
    }
}
