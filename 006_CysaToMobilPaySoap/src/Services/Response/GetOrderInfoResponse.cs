/*
 * Defines the message contract for the order-info reply. The XML names getInfoResponse and
 * getInfoResult, not the class name, must match the service's reply for Response to be filled with
 * an OrderResponse.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "getInfoResponse", IsWrapped = true)]
    public class GetOrderInfoResponse
    {
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "getInfoResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderResponse Response;

        public GetOrderInfoResponse()
        {
        }

        public GetOrderInfoResponse(OrderResponse getInfoResult)
        {
            this.Response = getInfoResult;
        }
    }
}
