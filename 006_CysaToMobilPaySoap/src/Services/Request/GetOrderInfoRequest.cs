/*
 * Wraps a Models.Request.OrderRequest as the body of the getInfo operation; the XML uses the
 * wrapper name getInfo, not the class name, around one unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "getInfo", IsWrapped = true)]
[Serializable]
public class GetOrderInfoRequest
{
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public Models.Request.OrderRequest Request;

    public GetOrderInfoRequest()
    {
    }

    public GetOrderInfoRequest(Models.Request.OrderRequest request)
    {
        Request = request;
    }
}
