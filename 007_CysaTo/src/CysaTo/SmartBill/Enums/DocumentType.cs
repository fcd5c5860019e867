/*
 * Two document kinds, Invoice and Estimate, with default enum values 0 and 1.
 */
namespace CysaTo.SmartBill.Enums
{
    public enum DocumentType
    {
        Invoice,
        Estimate
    }
}
