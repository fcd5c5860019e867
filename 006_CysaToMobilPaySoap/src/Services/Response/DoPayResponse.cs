/*
 * Defines the message contract for the doPay reply: the doPayResponse wrapper's unqualified
 * doPayResult element is read into Response as a PaymentResponse.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "doPayResponse", IsWrapped = true)]
    public class DoPayResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "doPayResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PaymentResponse Response;

        public DoPayResponse()
        {
        }

        public DoPayResponse(PaymentResponse doPayResult)
        {
            this.Response = doPayResult;
        }
    }
}
