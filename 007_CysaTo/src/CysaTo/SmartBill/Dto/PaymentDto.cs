using System;
using System.Collections.Generic;
using CysaTo.SmartBill.Models;

namespace CysaTo.SmartBill.Dto
{
    /// <summary>
    /// Request shape for a payment or receipt. Amounts are decimal, so a value such as 10.05 keeps
    /// its exact cents. When left unset, decimals such as ExchangeRate and each Received amount
    /// read as zero, Precision as zero, flags as false, and strings and lists as null. IssueDate,
    /// Number and Currency are plain strings, so their formats are not checked here.
    /// </summary>
    public class PaymentDto : DtoBase
    {
        /// <summary>
        /// Codul de identificare fiscală al companiei emitente a documentului
        /// </summary>
        public string CompanyVatCode { get; set; }

        /// <summary>
        /// Stays null unless assigned; nothing here creates a default client.
        /// </summary>
        public ClientDto Client { get; set; }

        /// <summary>
        /// False by default, so the payment is not a draft unless set.
        /// </summary>
        public bool IsDraft { get; set; }

        /// <summary>
        /// Controlează factura de stoc.
        /// </summary>
        public bool UseStock { get; set; }

        /// <summary>
        /// Data emiterii documentului: format yyyy-MM-dd
        /// </summary>
        public string IssueDate { get; set; }

        /// <summary>
        /// Seria documentului
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// Numărul documentului
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Moneda în care este emis documentul.
        /// Este nevoie de activarea denumirii monedei in administrare, moneda implicita EUR
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Reprezintă cursul monedei fata de moneda principala, care de obicei este RON
        /// </summary>
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Limba în care este emis documentul
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Precizia
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// Valoarea încasării
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Detalii despre înregistrarea plăților
        /// </summary>
        public string Text { get; set; }

        public string TranslatedText { get; set; }

        /// <summary>
        /// Free text; this type enforces no fixed set of payment types.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Indică dacă plata se face cash sau card
        /// </summary>
        public bool IsCash { get; set; }

        /// <summary>
        /// Observații
        /// </summary>
        public string Observation { get; set; }

        /// <summary>
        /// Opțional, dacă plata este corespunzătoare unei facturi.
        /// </summary>
        public List<DocumentBusinessKeyDto> Invoices { get; set; }

        /// <summary>
        /// Defaults to false when the caller leaves it unset.
        /// </summary>
        public bool UseInvoiceDetails { get; set; }
 
        /// <summary>
        /// Epos. numerar
        /// </summary>
        public decimal ReceivedCash { get; set; }

        /// <summary>
        /// Epos - card
        /// </summary>
        public decimal ReceivedCard { get; set; }

        /// <summary>
        /// Epos - ORDIN DE PLATĂ
        /// </summary>
        public decimal ReceivedOrdinDePlata { get; set; }

        /// <summary>
        /// Epos - TICHETE DE MASĂ
        /// </summary>
        public decimal ReceivedTicheteMasa { get; set; }

        /// <summary>
        /// Epos - TICHETE CADOU
        /// </summary>
        public decimal ReceivedTicheteCadou { get; set; }

        /// <summary>
        /// Epos - CEC
        /// </summary>
        public decimal ReceivedCec { get; set; }

        /// <summary>
        /// Epos - CREDIT
        /// </summary>
        public decimal ReceivedCredit { get; set; }

        /// <summary>
        /// Epos - CUPON
        /// </summary>
        public decimal ReceivedCupon { get; set; }

        /// <summary>
        /// Epos - PUNCTE DE FIDELITATE
        /// </summary>
        public decimal ReceivedPuncteDeFidelitate { get; set; }

        /// <summary>
        /// Epos - BONURI VALOARE FIXA
        /// </summary>
        public decimal ReceivedBonuriValoareFixa { get; set; }

        /// <summary>
        /// Epos - MONEDA ALTERNATIVA
        /// </summary>
        public decimal ReceivedMonedaAlternativa { get; set; }

        /// <summary>
        /// Products to register for invoice
        /// </summary>
        public List<ProductDto> Products { get; set; }

        /// <summary>
        /// Used for EPOS fiscal sales to return the EPOS fiscal printer text
        /// </summary>
        public bool ReturnFiscalPrinterText { get; set; }
    }
}
