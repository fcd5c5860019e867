/*
 * An invoice total with its paid and unpaid amounts, matching Models.PaymentStatus.
 */
namespace CysaTo.SmartBill.Dto
{
    public class PaymentStatusDto
    {
        public decimal InvoiceTotalAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal UnpaidAmount { get; set; }
    }
}
