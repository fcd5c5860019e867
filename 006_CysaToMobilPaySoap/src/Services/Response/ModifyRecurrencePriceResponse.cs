/*
 * Defines the message contract for the reply that changes a recurrence's price: the unqualified
 * modifyRecurrencePriceResult element inside its modifyRecurrencePriceResponse wrapper is read
 * into Response as ResponseErrors.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "modifyRecurrencePriceResponse", IsWrapped = true)]
    public class ModifyRecurrencePriceResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "modifyRecurrencePriceResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseErrors Response;

        public ModifyRecurrencePriceResponse()
        {
        }

        public ModifyRecurrencePriceResponse(ResponseErrors modifyRecurrencePriceResult)
        {
            this.Response = modifyRecurrencePriceResult;
        }
    }
}
