using System;

namespace Gartatec.Fep.App
{
    public class FavoriteProductEventArgs : EventArgs
    {
        public FavoriteProductInfo FavoriteProductInfo { get; private set; }

        public FavoriteProductEventArgs(FavoriteProductInfo info)
        {
            FavoriteProductInfo = info;
        }
    }
}
