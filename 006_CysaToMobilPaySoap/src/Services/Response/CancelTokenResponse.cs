/*
 * Defines the message contract for the cancel-token reply: the unqualified cancelTokenResult
 * element inside the cancelTokenResponse wrapper is read as an int into Response.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "cancelTokenResponse", IsWrapped = true)]
    public class CancelTokenResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "cancelTokenResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Response;

        public CancelTokenResponse()
        {
        }

        public CancelTokenResponse(int cancelTokenResult)
        {
            this.Response = cancelTokenResult;
        }
    }
}
