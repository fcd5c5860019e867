/*
 * Defines the message contract for the check-bonus reply: the unqualified checkBonusResult element
 * inside the checkBonusResponse wrapper is read into Response as a float.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "checkBonusResponse", IsWrapped = true)]
    public class CheckBonusResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "checkBonusResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Response;

        public CheckBonusResponse()
        {
        }

        public CheckBonusResponse(float checkBonusResult)
        {
            this.Response = checkBonusResult;
        }
    }
}
