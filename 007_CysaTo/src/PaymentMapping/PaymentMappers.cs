using DocumentMapping;
using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Extensions;
using CysaTo.SmartBill.Models;
using CysaTo.SmartBill.Models.Responses;
using System.Collections.Generic;
using System.Linq;

namespace PaymentMapping
{
    internal static class PaymentMappers
    {
        /// <summary>
        /// Converts an instance of <see cref="Payment"/> to a <see cref="PaymentDto"/>.
        /// </summary>
        /// <param name="i">The <see cref="Payment"/> instance to convert.</param>
        /// <returns>A new instance of <see cref="PaymentDto"/> with the converted properties.</returns>
        internal static PaymentDto ToPaymentDto(this Payment i)
        {
            // Type is sent as the service's label, as for invoice payments and deletions.
            return new PaymentDto
            {
                CompanyVatCode = i.CompanyVatCode,
                Client = ToClientDto(i.Client),
                IsDraft = i.IsDraft,
                UseStock = i.UseStock,
                IssueDate = i.IssueDate.FormatDate(),
                SeriesName = i.SeriesName,
                Number = i.Number,
                Currency = i.Currency,
                ExchangeRate = i.ExchangeRate,
                Language = i.Language,
                Precision = i.Precision,
                Value = i.Value,
                Text = i.Text,
                TranslatedText = i.TranslatedText,
                Type = i.Type.ToSbcString(),
                IsCash = i.IsCash,
                Observation = i.Observation,
                Invoices = ToInvoices(i.Invoices),
                UseInvoiceDetails = i.UseInvoiceDetails,
                ReceivedCash = i.ReceivedCash,
                ReceivedCard = i.ReceivedCard,
                ReceivedOrdinDePlata = i.ReceivedOrdinDePlata,
                ReceivedTicheteMasa = i.ReceivedTicheteMasa,
                ReceivedTicheteCadou = i.ReceivedTicheteCadou,
                ReceivedCec = i.ReceivedCec,
                ReceivedCredit = i.ReceivedCredit,
                ReceivedCupon = i.ReceivedCupon,
                ReceivedPuncteDeFidelitate = i.ReceivedPuncteDeFidelitate,
                ReceivedBonuriValoareFixa = i.ReceivedBonuriValoareFixa,
                ReceivedMonedaAlternativa = i.ReceivedMonedaAlternativa,
                Products = ToProductListDto(i),
                ReturnFiscalPrinterText = i.ReturnFiscalPrinterText
            };
        }

        /// <summary>
        /// Converts a <see cref="SmartBillCloudResponse"/> to an instance of <see cref="SmartBillCloudResponse"/> with base64 decoded message.
        /// </summary>
        /// <param name="i">The <see cref="SmartBillCloudResponse"/> to convert.</param>
        /// <returns>A new instance of <see cref="SmartBillCloudResponse"/>.</returns>
        internal static SmartBillCloudResponse CopyResponseBase(this SmartBillCloudResponse i)
        {
            // Only Message is Base64-decoded; Url is not copied and comes back null. A Message
            // that is not valid Base64 throws FormatException.
            return new SmartBillCloudResponse
            {
                ErrorText = i.ErrorText,
                Id = i.Id,
                Message = i.Message?.DecodeBase64(),
                Number = i.Number,
                Series = i.Series
            };
        }

        /// <summary>
        /// Converts a PaymentToDelete object to a PaymentToDeleteDto object.
        /// </summary>
        /// <param name="i">The PaymentToDelete object to convert.</param>
        /// <returns>A new instance of PaymentToDeleteDto with the values from the PaymentToDelete object.</returns>
        internal static PaymentToDeleteDto ToPaymentToDeleteDto(this PaymentToDelete i)
        {
            // PaymentDate goes through the non-nullable formatter and always yields a
            // year-month-day string; the type uses the service's Romanian payment labels.
            return new PaymentToDeleteDto
            {
                PaymentType = i.PaymentType.ToSbcString(),
                PaymentDate = i.PaymentDate.FormatDate(),
                PaymentValue = i.PaymentValue,
                CompanyVatCode = i.CompanyVatCode,
                ClientCif = i.ClientCif,
                ClientName = i.ClientName,
                InvoiceNumber = i.InvoiceNumber,
                InvoiceSeries = i.InvoiceSeries
            };
        }

        /// <summary>
        /// Converts a <see cref="PaymentStatusDto"/> object to a <see cref="PaymentStatus"/> object.
        /// </summary>
        /// <param name="i">The <see cref="PaymentStatusDto"/> object to convert.</param>
        /// <returns>A <see cref="PaymentStatus"/> object that represents the converted values.</returns>
        internal static PaymentStatus ToPaymentStatusModel(this PaymentStatusDto i)
        {
            return new PaymentStatus
            {
                InvoiceTotalAmount = i.InvoiceTotalAmount,
                PaidAmount = i.PaidAmount,
                UnpaidAmount = i.UnpaidAmount
            };
        }

        /// <summary>
        /// Converts a Client object to a ClientDto object.
        /// </summary>
        /// <param name="i">The Client object to convert.</param>
        /// <returns>The converted ClientDto object.</returns>
        private static ClientDto ToClientDto(Client i)
        {
            // Forwards to the DocumentMappers extension; a null client throws there.
            return i.ToClientDto();
        }

        /// <summary>
        /// Converts a list of DocumentBusinessKey objects to a list of DocumentBusinessKeyDto objects.
        /// </summary>
        /// <param name="i">The list of DocumentBusinessKey objects to convert.</param>
        /// <returns>A list of DocumentBusinessKeyDto objects.</returns>
        private static List<DocumentBusinessKeyDto>? ToInvoices(List<DocumentBusinessKey>? i)
        {
            // A null invoice list stays null; an empty list becomes an empty list. The lambda
            // parameter hides the method parameter of the same name.
            return i?.Select(i => i.ToDocumentBusinessKeyDto()).ToList();
        }

        /// <summary>
        /// Converts a Payment object to a list of ProductDto objects.
        /// </summary>
        /// <param name="i">The Payment object to convert.</param>
        /// <returns>A list of ProductDto objects or null if the input Payment object is null.</returns>
        private static List<ProductDto>? ToProductListDto(Payment i)
        {
            // A null payment or a null Products list, as on a receipt against an invoice, gives null.
            return i?.Products?.Select(p => p.ToProductDto()).ToList();
        }
    }
}
