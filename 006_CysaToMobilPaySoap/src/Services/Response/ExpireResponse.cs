/*
 * Defines the message contract for the expire reply: the expireResponse wrapper's unqualified
 * expireResult element is read into Response as a ResponseErrors object.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "expireResponse", IsWrapped = true)]
    public class ExpireResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "expireResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public ExpireResponse()
        {
        }

        public ExpireResponse(ResponseErrors expireResult)
        {
            this.Response = expireResult;
        }
    }
}
