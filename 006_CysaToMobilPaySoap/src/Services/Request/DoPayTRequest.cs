/*
 * Wraps a Models.Request.PaymentRequest for the doPayT operation; only the wrapper name doPayT
 * tells it apart from the other PaymentRequest wrappers.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "doPayT", IsWrapped = true)]
[Serializable]
public class DoPayTRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.PaymentRequest Request;

    public DoPayTRequest()
    {
    }

    public DoPayTRequest(Models.Request.PaymentRequest request)
    {
        Request = request;
    }
}
