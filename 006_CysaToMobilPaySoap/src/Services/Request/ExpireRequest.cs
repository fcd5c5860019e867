/*
 * Wraps a Models.Request.ActionRequest as the body of an expire call, sent as an unqualified
 * request child of the expire wrapper element.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "expire", IsWrapped = true)]
[Serializable]
public class ExpireRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.ActionRequest Request;

    public ExpireRequest()
    {
    }

    public ExpireRequest(Models.Request.ActionRequest request)
    {
        Request = request;
    }
}
