/*
 * Wraps a Models.Request.ActionRequest as the body of a capture call: the wrapper element is
 * capture and the payload is its unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "capture", IsWrapped = true)]
[Serializable]
public class CaptureRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.ActionRequest Request;

    public CaptureRequest()
    {
    }

    public CaptureRequest(Models.Request.ActionRequest request)
    {
        Request = request;
    }
}
