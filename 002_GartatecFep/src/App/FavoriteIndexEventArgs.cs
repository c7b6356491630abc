/*
 * Event data that carries a position in a list.
 */
using System;

namespace Gartatec.Fep.App
{
    public class FavoriteIndexEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
