namespace CysaTo.SmartBill.Dto
{
    /// <summary>
    /// Identifies an existing payment by its type, date, value, client and invoice. PaymentDate is
    /// a plain string with no format check, and PaymentValue defaults to zero, so an unset value
    /// cannot be told apart from an explicit zero.
    /// </summary>
    public class PaymentToDeleteDto : DtoBase
    {
        /// <summary>
        /// Codul de identificare fiscală al companiei emitente a documentului
        /// </summary>
        public string CompanyVatCode { get; set; }

        /// <summary>
        /// Tipul pentru document
        /// </summary>
        public string PaymentType { get; set; }

        /// <summary>
        /// Data plății
        /// </summary>
        public string PaymentDate { get; set; }

        /// <summary>
        /// Valoarea plății
        /// </summary>
        public decimal PaymentValue { get; set; }

        /// <summary>
        /// Denumirea cumpărătorului
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// Codul de identificare fiscală al companiei cumpărătoare
        /// </summary>
        public string ClientCif { get; set; }

        /// <summary>
        /// Seria facturii de aducere la plată
        /// </summary>
        public string InvoiceSeries { get; set; }

        /// <summary>
        /// Numărul facturii de aducere la plată
        /// </summary>
        public string InvoiceNumber { get; set; }
    }
}
