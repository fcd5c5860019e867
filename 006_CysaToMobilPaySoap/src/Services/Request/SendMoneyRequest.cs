/*
 * Wraps a PaymentRequest, the same model the doPay wrappers use, as the body of a sendMoney call;
 * the using directive for Models.Request lets the field name it unqualified.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Request;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "sendMoney", IsWrapped = true)]
[Serializable]
public class SendMoneyRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public PaymentRequest Request;

    public SendMoneyRequest()
    {
    }

    public SendMoneyRequest(PaymentRequest request)
    {
        Request = request;
    }
}
