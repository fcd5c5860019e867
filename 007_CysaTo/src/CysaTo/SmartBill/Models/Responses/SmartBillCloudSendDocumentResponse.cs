/*
 * Models a reply whose only content is an optional Status that pairs an integer Code with a
 * Message text.
 */
namespace CysaTo.SmartBill.Models.Responses
{
    public class SmartBillCloudSendDocumentResponse
    {
        public SmartBillCloudSendDocumentResponseStatus? Status { get; set; }
    }

    public class SmartBillCloudSendDocumentResponseStatus
    {
        public int Code { get; set; }
        public string? Message { get; set; }
    }
}
