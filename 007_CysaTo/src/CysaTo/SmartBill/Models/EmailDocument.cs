using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Models
{
    /// <summary>
    /// A kept document to send by email; Subject and BodyText are plain text.
    /// </summary>
    public class EmailDocument
    {
        public DocumentType Type { get; set; }
        public string CompanyVatCode { get; set; }
        public string SeriesName { get; set; }
        public string Number { get; set; }
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
    }
}
