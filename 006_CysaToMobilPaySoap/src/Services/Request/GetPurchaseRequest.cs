/*
 * Wraps an untyped payload for getPurchase, written as an unqualified req element, unlike the
 * request element of the other wrappers.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "getPurchase", IsWrapped = true)]
[Serializable]
public class GetPurchaseRequest
{
    /// <summary>
    /// Because the member is typed object, XmlSerializer writes the runtime type with xsi:type, and
    /// that type must be one the serializer knows.
    /// </summary>
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "req", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object Request;

    public GetPurchaseRequest()
    {
    }

    public GetPurchaseRequest(object req)
    {
        Request = req;
    }
}
