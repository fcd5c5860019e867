/*
 * Enumerates three lengths whose numeric values equal their digit counts: 4, 6, 8.
 */
namespace CysaTo.Common.Generators
{
    public enum CodeLength : short
    {
        FourDigits = 4,
        SixDigits = 6,
        EightDigits = 8
    }
}
