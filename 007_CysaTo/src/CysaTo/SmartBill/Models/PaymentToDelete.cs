/*
 * Identifies a payment by company, type, date, value, client and invoice series and number; every
 * field is a scalar, with no nested client or document key.
 */
using System;
using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Models
{
    public class PaymentToDelete
    {
        public string CompanyVatCode { get; set; }
        public PaymentType PaymentType { get; set; }
        public DateTime PaymentDate { get; set; }
        public decimal PaymentValue { get; set; }
        public string ClientName { get; set; }
        public string ClientCif { get; set; }
        public string InvoiceSeries { get; set; }
        public string InvoiceNumber { get; set; }
    }
}
