/*
 * Wraps a Models.Request.TokenRequest in a message contract whose body is a cancelToken element
 * with one unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "cancelToken", IsWrapped = true)]
[Serializable]
public class CancelTokenRequest
{
    /// <summary>
    /// The XmlElement settings take effect only when the contract is serialized with XmlSerializer.
    /// </summary>
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public Models.Request.TokenRequest Request;

    public CancelTokenRequest()
    {
    }

    public CancelTokenRequest(Models.Request.TokenRequest request)
    {
        Request = request;
    }
}
