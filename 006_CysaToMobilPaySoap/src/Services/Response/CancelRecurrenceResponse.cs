/*
 * Defines the message contract for the cancel-recurrence reply: WCF reads the
 * cancelRecurrenceResponse wrapper and maps its unqualified cancelRecurrenceResult child into
 * Response as ResponseErrors.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "cancelRecurrenceResponse", IsWrapped = true)]
    public class CancelRecurrenceResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "cancelRecurrenceResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public CancelRecurrenceResponse()
        {
        }

        public CancelRecurrenceResponse(ResponseErrors cancelRecurrenceResult)
        {
            this.Response = cancelRecurrenceResult;
        }
    }
}
