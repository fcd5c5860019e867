/*
 * Invoice body that mirrors Models.Invoice member for member, but with dates as strings and the
 * client, products, payment and estimate key in their DTO forms. It extends DtoBase, while the
 * ClientDto and ProductDto it nests do not.
 */
using System.Collections.Generic;

namespace CysaTo.SmartBill.Dto
{
    public class InvoiceDto : DtoBase
    {
        public string CompanyVatCode { get; set; }
        public ClientDto Client { get; set; }
        public bool IsDraft { get; set; }
        public string IssueDate { get; set; }
        public string SeriesName { get; set; }
        public string Number { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public string Language { get; set; }
        public int Precision { get; set; }
        public string IssuerCnp { get; set; }
        public string IssuerName { get; set; }
        public string Aviz { get; set; }
        public string DueDate { get; set; }
        /// <summary>
        /// A nullable string, unlike IssueDate and DueDate, so it can stay unset; the model holds
        /// it as DateTime?.
        /// </summary>
        public string? DeliveryDate { get; set; }
        public string? PaymentDate { get; set; }
        public string Mentions { get; set; }
        public string Observations { get; set; }
        public bool UsePaymentTax { get; set; }
        public decimal PaymentBase { get; set; }
        public decimal ColectedTax { get; set; }
        public decimal PaymentTotal { get; set; }
        public bool UseStock { get; set; }
        public string DelegateAuto { get; set; }
        public string DelegateIdentityCard { get; set; }
        public string DelegateName { get; set; }
        public string PaymentUrl { get; set; }
        /// <summary>
        /// Nullable, so an invoice may carry no estimate reference.
        /// </summary>
        public DocumentBusinessKeyDto? Estimate { get; set; }
        /// <summary>
        /// Nullable, so an invoice can be sent with no payment attached.
        /// </summary>
        public InvoicePaymentDto? Payment { get; set; }
        public List<ProductDto> Products { get; set; }
        public bool UseEstimateDetails { get; set; }
    }
}
