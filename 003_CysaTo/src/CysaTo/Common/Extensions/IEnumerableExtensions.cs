/*
 * Adds a LINQ-style helper that returns a sequence's first element, or null when it is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace CysaTo.Common.Extensions
{
    public static class IEnumerableExtensions
    {
        #region Public Methods

        public static T FirstOrNull<T>(this IEnumerable<T> items) where T: class
        {
            // An empty sequence becomes a single null element, so FirstOrDefault returns null.
            return items.DefaultIfEmpty().FirstOrDefault();
        }

        #endregion
    }
}
