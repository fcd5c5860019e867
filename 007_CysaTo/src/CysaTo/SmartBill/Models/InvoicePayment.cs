using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Models
{
    /// <summary>
    /// A payment collected together with the invoice.
    /// </summary>
    public class InvoicePayment
    {
        public decimal Value { get; set; }
        public string PaymentSeries { get; set; }
        public PaymentType Type { get; set; }
        public bool IsCash { get; set; }
    }
}
