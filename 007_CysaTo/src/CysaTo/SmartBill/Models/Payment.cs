/*
 * A payment document: client, series and number, value and type, and a breakdown of the amounts
 * received by each means of payment, each a decimal that starts at zero. Invoices may list invoice
 * keys by series and number, and Products is a separate list.
 */
using System;
using System.Collections.Generic;
using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Models
{
    public class Payment
    {
        public string CompanyVatCode { get; set; }
        public Client Client { get; set; }
        public bool IsDraft { get; set; }
        public bool UseStock { get; set; }
        public DateTime IssueDate { get; set; }
        public string SeriesName { get; set; }
        public string Number { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public string Language { get; set; }
        public int Precision { get; set; }
        public decimal Value { get; set; }
        public string Text { get; set; }
        public string TranslatedText { get; set; }
        public PaymentType Type { get; set; }
        public bool IsCash { get; set; }
        public string Observation { get; set; }
        /// <summary>
        /// A nullable list, so code that reads it must handle null as well as empty.
        /// </summary>
        public List<DocumentBusinessKey>? Invoices { get; set; }
        public bool UseInvoiceDetails { get; set; }
        /// <summary>
        /// The received amounts start at zero, and nothing here checks that they add up to Value.
        /// </summary>
        public decimal ReceivedCash { get; set; }
        public decimal ReceivedCard { get; set; }
        public decimal ReceivedOrdinDePlata { get; set; }
        public decimal ReceivedTicheteMasa { get; set; }
        public decimal ReceivedTicheteCadou { get; set; }
        public decimal ReceivedCec { get; set; }
        public decimal ReceivedCredit { get; set; }
        public decimal ReceivedCupon { get; set; }
        public decimal ReceivedPuncteDeFidelitate { get; set; }
        public decimal ReceivedBonuriValoareFixa { get; set; }
        public decimal ReceivedMonedaAlternativa { get; set; }
        public List<Product> Products { get; set; }
        /// <summary>
        /// Only a flag; this type has no field to hold any returned text.
        /// </summary>
        public bool ReturnFiscalPrinterText { get; set; }
    }
}
