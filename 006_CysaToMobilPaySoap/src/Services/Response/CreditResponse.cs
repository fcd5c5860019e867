/*
 * Defines the message contract for the credit reply: the creditResponse wrapper's unqualified
 * creditResult element is read into Response as a ResponseErrors object.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "creditResponse", IsWrapped = true)]
    public class CreditResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "creditResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public CreditResponse()
        {
        }

        public CreditResponse(ResponseErrors creditResult)
        {
            this.Response = creditResult;
        }
    }
}
