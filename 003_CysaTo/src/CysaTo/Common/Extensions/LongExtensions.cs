/*
 * Counts decimal digits and ignores the sign: -120 gives 3, and 0 gives 1.
 */
namespace CysaTo.Common.Extensions
{
    public static class LongExtensions
    {
        public static int NumberOfDigits(this long number)
        {
            return number.ToString().TrimStart('-').Length;
        }
    }
}
