/*
 * Event data that carries one favourite product entry.
 */
using System;

namespace Gartatec.Fep.App
{
    public class FavoriteProductEventArgs : EventArgs
    {
        public FavoriteProductInfo FavoriteProductInfo { get; set; }
    }
}
