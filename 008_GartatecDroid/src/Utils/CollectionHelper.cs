/*
 * Moves the item at indexA to indexB and returns the same list; [a,b,c,d] with (0,2) becomes
 * [b,c,a,d].
 */
using System.Collections.Generic;

namespace Gartatec.Droid.Utils
{
    public static class CollectionHelper
    {
        public static IList<T> Swap<T>(this IList<T> list, int indexA, int indexB)
        {
            var tmp = list[indexA];
            list.RemoveAt(indexA);
            list.Insert(indexB, tmp);
            return list;
        }
    }
}
