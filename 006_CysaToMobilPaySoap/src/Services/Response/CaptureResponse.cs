/*
 * Defines the message contract for the capture reply: the captureResponse wrapper's unqualified
 * captureResult element is read into Response as a ResponseErrors object.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "captureResponse", IsWrapped = true)]
    public class CaptureResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "captureResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public CaptureResponse()
        {
        }

        public CaptureResponse(ResponseErrors captureResult)
        {
            this.Response = captureResult;
        }
    }
}
