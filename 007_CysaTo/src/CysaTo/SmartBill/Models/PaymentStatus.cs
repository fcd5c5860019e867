/*
 * An invoice total with paid and unpaid amounts, all decimals, matching PaymentStatusDto.
 */
namespace CysaTo.SmartBill.Models
{
    public class PaymentStatus
    {
        public decimal InvoiceTotalAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal UnpaidAmount { get; set; }
    }
}
