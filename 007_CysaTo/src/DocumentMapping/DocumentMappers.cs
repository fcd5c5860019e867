using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Enums;
using CysaTo.SmartBill.Extensions;
using CysaTo.SmartBill.Models;
using System;
using System.Linq;
using System.Text;

namespace DocumentMapping
{
    internal static class DocumentMappers
    {
        /// <summary>
        /// Formats as year-month-day with four-digit year, e.g. 5 March 2024 becomes "2024-03-05";
        /// the time part is dropped.
        /// </summary>
        internal static string? FormatDate(this DateTime i)
            => i.ToString("yyyy-MM-dd");
        /// <summary>
        /// A null date stays null rather than becoming an empty string.
        /// </summary>
        internal static string? FormatNullableDate(this DateTime? i)
            => i?.FormatDate();

        /// <summary>
        /// Converts an EmailDocument object into an EmailDocumentDto object.
        /// </summary>
        /// <param name="i">The EmailDocument object to be converted.</param>
        /// <returns>The converted EmailDocumentDto object.</returns>
        internal static EmailDocumentDto ToEmailDocumentDto(this EmailDocument i)
        {
            // Subject and BodyText are sent Base64-encoded over UTF-8 while the addresses and
            // identifiers go as plain text; a null or empty subject or body is passed through
            // unencoded.
            return new EmailDocumentDto
            {
                Type = i.Type.ToDocumentString(),
                CompanyVatCode = i.CompanyVatCode,
                Number = i.Number,
                Bcc = i.Bcc,
                BodyText = i.BodyText.EncodeBase64(),
                Cc = i.Cc,
                SeriesName = i.SeriesName,
                Subject = i.Subject.EncodeBase64(),
                To = i.To,
            };
        }

        /// <summary>
        /// Only Invoice maps to "invoice"; every other DocumentType value, including ones added
        /// later, becomes "estimate".
        /// </summary>
        private static string ToDocumentString(this DocumentType i)
        {
            return i switch
            {
                DocumentType.Invoice => "invoice",
                _ => "estimate",
            };
        }

        /// <summary>
        /// Converts a DocumentBusinessKey object into a DocumentBusinessKeyDto object.
        /// </summary>
        /// <param name="i">The DocumentBusinessKey object to convert.</param>
        /// <returns>A DocumentBusinessKeyDto object representing the converted DocumentBusinessKey object.</returns>
        internal static DocumentBusinessKeyDto ToDocumentBusinessKeyDto(this DocumentBusinessKey i)
        {
            // Dereferences i, so a null key throws NullReferenceException.
            return new DocumentBusinessKeyDto
            {
                SeriesName = i.SeriesName,
                Number = i.Number
            };
        }

        /// <summary>
        /// Converts a Client object to a ClientDto object.
        /// </summary>
        /// <param name="i">The Client object to convert.</param>
        /// <returns>The converted ClientDto object.</returns>
        internal static ClientDto ToClientDto(this Client i)
        {
            return new ClientDto
            {
                Name = i.Name,
                VatCode = i.VatCode,
                Code = i.Code,
                Address = i.Address,
                RegCom = i.RegCom,
                IsTaxPayer = i.IsTaxPayer,
                Contact = i.Contact,
                Phone = i.Phone,
                City = i.City,
                County = i.County,
                Country = i.Country,
                Email = i.Email,
                Bank = i.Bank,
                Iban = i.Iban,
                SaveToDb = i.SaveToDb
            };
        }

        /// <summary>
        /// Converts an Estimate object into an EstimateDto object.
        /// </summary>
        /// <param name="i">The Estimate object to convert.</param>
        /// <returns>An EstimateDto object representing the converted Estimate object.</returns>
        internal static EstimateDto ToEstimateDto(this Estimate i)
        {
            // Products is enumerated without a null check, so a null product list throws; an empty
            // list yields an empty list. DueDate goes through the non-nullable formatter and is
            // always sent.
            return new EstimateDto
            {
                CompanyVatCode = i.CompanyVatCode,
                Client = i.Client.ToClientDto(),
                IsDraft = i.IsDraft,
                IssueDate = i.IssueDate.FormatDate(),
                SeriesName = i.SeriesName,
                Number = i.Number,
                Currency = i.Currency,
                ExchangeRate = i.ExchangeRate,
                Language = i.Language,
                Precision = i.Precision,
                IssuerCnp = i.IssuerCnp,
                IssuerName = i.IssuerName,
                Aviz = i.Aviz,
                DueDate = i.DueDate.FormatDate(),
                Mentions = i.Mentions,
                Observations = i.Observations,
                DelegateAuto = i.DelegateAuto,
                DelegateIdentityCard = i.DelegateIdentityCard,
                DelegateName = i.DelegateName,
                Products = i.Products.Select(p => p.ToProductDto()).ToList()
            };
        }

        /// <summary>
        /// Converts a Product object into a ProductDto object.
        /// </summary>
        /// <param name="i">The Product object to convert.</param>
        /// <returns>The converted ProductDto object.</returns>
        internal static ProductDto ToProductDto(this Product i)
        {
            // DiscountType is sent as its numeric enum value, or null when unset.
            var x = new ProductDto
            {
                Name = i.Name,
                Description = i.Description,
                Code = i.Code,
                TranslatedName = i.TranslatedName,
                TranslatedMeasuringUnit = i.TranslatedMeasuringUnit,
                NumberOfItems = i.NumberOfItems,
                MeasuringUnitName = i.MeasuringUnitName,
                Currency = i.Currency,
                Quantity = i.Quantity,
                Price = i.Price,
                IsTaxIncluded = i.IsTaxIncluded,
                TaxName = i.TaxName,
                TaxPercentage = i.TaxPercentage,
                ExchangeRate = i.ExchangeRate,
                SaveToDb = i.SaveToDb,
                WarehouseName = i.WarehouseName,
                IsService = i.IsService,
                IsDiscount = i.IsDiscount,
                DiscountType = (int?)i.DiscountType,
                DiscountPercentage = i.DiscountPercentage,
                DiscountValue = i.DiscountValue,
                DiscountTaxValue = i.DiscountTaxValue
            };

            return x;
        }

        /// <summary>
        /// Converts an <see cref="InvoicePayment"/> object into an <see cref="InvoicePaymentDto"/> object.
        /// </summary>
        /// <param name="i">The <see cref="InvoicePayment"/> object to convert.</param>
        /// <returns>The converted <see cref="InvoicePaymentDto"/> object.</returns>
        internal static InvoicePaymentDto? ToInvoicePaymentDto(this InvoicePayment i)
        {
            // Despite the nullable return type this always builds a DTO and throws on a null
            // payment; Type uses the service's payment labels from ToSbcString.
            return new InvoicePaymentDto
            {
                Value = i.Value,
                PaymentSeries = i.PaymentSeries,
                Type = i.Type.ToSbcString(),
                IsCash = i.IsCash
            };
        }

        /// <summary>
        /// Null and empty input are returned unchanged; any other non-Base64 text makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        internal static string? DecodeBase64(this string? i)
        {
            if(string.IsNullOrEmpty(i)) { return i; }
            // Bytes are read as UTF-8, matching EncodeBase64, so the two calls round-trip.
            byte[] data = Convert.FromBase64String(i);
            return Encoding.UTF8.GetString(data);
        }
        internal static string? EncodeBase64(this string? i)
        {
            // Example: "Ab" becomes UTF-8 bytes 0x41 0x62 and then "QWI=".
            if(string.IsNullOrEmpty(i)) { return i; }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(i));
        }
    }
}
