/*
 * Defines the message contract for the reply that changes a recurrence's interval: the unqualified
 * modifyRecurrenceIntervalResult element inside its modifyRecurrenceIntervalResponse wrapper is
 * read into Response as ResponseErrors.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "modifyRecurrenceIntervalResponse", IsWrapped = true)]
    public class ModifyRecurrenceIntervalResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "modifyRecurrenceIntervalResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public ModifyRecurrenceIntervalResponse()
        {
        }

        public ModifyRecurrenceIntervalResponse(ResponseErrors modifyRecurrenceIntervalResult)
        {
            this.Response = modifyRecurrenceIntervalResult;
        }
    }
}
