/*
 * Email body that matches Models.EmailDocument, except that Type is a string here where the model
 * holds a DocumentType enum.
 */
namespace CysaTo.SmartBill.Dto
{
    public class EmailDocumentDto : DtoBase
    {
        public string Type { get; set; }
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
