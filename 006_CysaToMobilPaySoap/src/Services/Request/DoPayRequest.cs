/*
 * Wraps a Models.Request.PaymentRequest as the body of a doPay call; the message is a doPay
 * wrapper element with one unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "doPay", IsWrapped = true)]
[Serializable]
public class DoPayRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.PaymentRequest Request;

    public DoPayRequest()
    {
    }

    public DoPayRequest(Models.Request.PaymentRequest request)
    {
        Request = request;
    }
}
