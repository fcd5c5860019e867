/*
 * Defines the message contract for the doPayS reply: the doPaySResponse wrapper's unqualified
 * doPaySResult element is read into Response as a PaymentResponse.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "doPaySResponse", IsWrapped = true)]
    public class DoPaySResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "doPaySResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PaymentResponse Response;

        public DoPaySResponse()
        {
        }

        public DoPaySResponse(PaymentResponse doPaySResult)
        {
            this.Response = doPaySResult;
        }
    }
}
