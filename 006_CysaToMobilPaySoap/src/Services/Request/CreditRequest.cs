/*
 * Wraps a Models.Request.ActionRequest, the same payload type the capture and expire wrappers
 * take, as the body of a credit call, written as an unqualified request element.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "credit", IsWrapped = true)]
[Serializable]
public class CreditRequest
{
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public Models.Request.ActionRequest Request;

    public CreditRequest()
    {
    }

    public CreditRequest(Models.Request.ActionRequest request)
    {
        Request = request;
    }
}
