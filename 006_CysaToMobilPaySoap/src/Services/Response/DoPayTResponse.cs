/*
 * Defines the message contract for the doPayT reply: the doPayTResponse wrapper's unqualified
 * doPayTResult element is read into Response as a PaymentResponse.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "doPayTResponse", IsWrapped = true)]
    public class DoPayTResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "doPayTResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PaymentResponse Response;

        public DoPayTResponse()
        {
        }

        public DoPayTResponse(PaymentResponse doPayTResult)
        {
            this.Response = doPayTResult;
        }
    }
}
