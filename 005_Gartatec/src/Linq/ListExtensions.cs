using System.Collections.Generic;

namespace Gartatec.Linq
{
    /// <summary>
    /// List helpers the measurers use beside System.Linq.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The element before the last one: of points A, B, C it gives B.
        /// </summary>
        public static T LastButOne<T>(this IReadOnlyList<T> list)
        {
            return list[list.Count - 2];
        }
    }
}
