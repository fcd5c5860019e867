/*
 * Defines the message contract for the split-payment reply: the doPaySplitResponse wrapper's
 * unqualified doPaySplitResult element is read into Response as the same PaymentResponse the other
 * payment calls use.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "doPaySplitResponse", IsWrapped = true)]
    public class DoPaySplitResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "doPaySplitResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PaymentResponse Response;

        public DoPaySplitResponse()
        {
        }

        public DoPaySplitResponse(PaymentResponse doPaySplitResult)
        {
            this.Response = doPaySplitResult;
        }
    }
}
