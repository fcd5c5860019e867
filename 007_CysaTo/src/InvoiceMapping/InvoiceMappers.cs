using DocumentMapping;
using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Models;
using System.Collections.Generic;
using System.Linq;

namespace InvoiceMapping
{
    internal static class InvoiceMappers
    {
        /// <summary>
        /// Converts an Invoice object to an InvoiceDto object.
        /// </summary>
        /// <param name="invoice">The Invoice object to convert.</param>
        /// <returns>An InvoiceDto object representing the converted Invoice.</returns>
        internal static InvoiceDto ToInvoiceDto(this Invoice invoice)
        {
            // DeliveryDate and PaymentDate are nullable and stay null when unset, while IssueDate
            // and DueDate are always formatted.
            return new InvoiceDto
            {
                CompanyVatCode = invoice.CompanyVatCode,
                Client = invoice.GetClientDto(),
                IsDraft = invoice.IsDraft,
                IssueDate = invoice.IssueDate.FormatDate(),
                SeriesName = invoice.SeriesName,
                Number = invoice.Number,
                Currency = invoice.Currency,
                ExchangeRate = invoice.ExchangeRate,
                Language = invoice.Language,
                Precision = invoice.Precision,
                IssuerCnp = invoice.IssuerCnp,
                IssuerName = invoice.IssuerName,
                Aviz = invoice.Aviz,
                DueDate = invoice.DueDate.FormatDate(),
                DeliveryDate = invoice.DeliveryDate.FormatNullableDate(),
                PaymentDate = invoice.PaymentDate.FormatNullableDate(),
                Mentions = invoice.Mentions,
                Observations = invoice.Observations,
                UsePaymentTax = invoice.UsePaymentTax,
                PaymentBase = invoice.PaymentBase,
                ColectedTax = invoice.ColectedTax,
                PaymentTotal = invoice.PaymentTotal,
                UseStock = invoice.UseStock,
                DelegateAuto = invoice.DelegateAuto,
                DelegateIdentityCard = invoice.DelegateIdentityCard,
                DelegateName = invoice.DelegateName,
                PaymentUrl = invoice.PaymentUrl,
                Estimate = invoice.GetDocumentBusinessKeyDto(),
                Payment = invoice.GetPaymentDto(),
                Products = invoice.GetProductListDto(),
                UseEstimateDetails = invoice.UseEstimateDetails
            };
        }

        /// <summary>
        /// Converts the invoice's Client object to a ClientDto object.
        /// </summary>
        /// <param name="invoice">The Invoice instance containing the Client object to convert.</param>
        /// <returns>The converted ClientDto object.</returns>
        private static ClientDto GetClientDto(this Invoice invoice)
        {
            // ToClientDto dereferences the client, so an invoice with no client throws here.
            return invoice.Client.ToClientDto();
        }

        /// <summary>
        /// Converts the invoice's estimate <see cref="DocumentBusinessKey"/> to a <see cref="DocumentBusinessKeyDto"/> object.
        /// </summary>
        /// <param name="invoice">The invoice containing the estimate key to convert.</param>
        /// <returns>The converted <see cref="DocumentBusinessKeyDto"/> object.</returns>
        private static DocumentBusinessKeyDto? GetDocumentBusinessKeyDto(this Invoice invoice)
        {
            // An invoice with no Estimate sends none.
            return invoice.Estimate?.ToDocumentBusinessKeyDto();
        }

        /// <summary>
        /// Converts the invoice's <see cref="InvoicePayment"/> into an <see cref="InvoicePaymentDto"/> object.
        /// </summary>
        /// <param name="invoice">The invoice containing the payment to convert.</param>
        /// <returns>The converted <see cref="InvoicePaymentDto"/> object.</returns>
        private static InvoicePaymentDto? GetPaymentDto(this Invoice invoice)
        {
            // An invoice with no Payment sends none.
            return invoice.Payment?.ToInvoicePaymentDto();
        }


        /// <summary>
        /// Converts a list of products to a list of <see cref="ProductDto"/> objects.
        /// </summary>
        /// <param name="invoice">The invoice containing the list of products.</param>
        /// <returns>A list of <see cref="ProductDto"/> objects.</returns>
        private static List<ProductDto> GetProductListDto(this Invoice invoice)
        {
            // A null Products list throws ArgumentNullException from Select; an empty list maps to
            // an empty list.
            return invoice.Products.Select(p => p.ToProductDto()).ToList();
        }
    }
}
