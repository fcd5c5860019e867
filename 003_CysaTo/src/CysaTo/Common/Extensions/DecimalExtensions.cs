/*
 * Formats with group separators, no decimals for whole values, otherwise exactly two decimals.
 */
using System;

namespace CysaTo.Common.Extensions
{
    public static class DecimalExtensions
    {
        public static string ToCurrencyString(this decimal d)
        {
            var r = decimal.Truncate(d);
            return d.ToString(d.Equals(r) ? "N0" : "N2");
        }
    }
}
