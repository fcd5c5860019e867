/*
 * Carries a payment's value, series, type and cash flag as plain settable properties.
 */
using System;

namespace CysaTo.SmartBill.Dto
{
    public class InvoicePaymentDto
    {
        public decimal Value { get; set; }

        public string PaymentSeries { get; set; }
        public string Type { get; set; }

        public bool IsCash { get; set; }
    }
}
