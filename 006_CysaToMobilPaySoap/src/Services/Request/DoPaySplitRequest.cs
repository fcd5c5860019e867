/*
 * Wraps a Models.Request.SplitRequest as the body of a doPaySplit call, written as one unqualified
 * request element inside the doPaySplit wrapper.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "doPaySplit", IsWrapped = true)]
[Serializable]
public class DoPaySplitRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.SplitRequest Request;

    public DoPaySplitRequest()
    {
    }

    public DoPaySplitRequest(Models.Request.SplitRequest request)
    {
        Request = request;
    }
}
