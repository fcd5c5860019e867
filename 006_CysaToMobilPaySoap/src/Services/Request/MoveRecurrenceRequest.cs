/*
 * Wraps Models.Request.MoveRecurrenceRequest as the body of a moveRecurrence call, sent as one
 * unqualified request element; the model type is qualified because it shares this class's simple
 * name.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "moveRecurrence", IsWrapped = true)]
[Serializable]
public class MoveRecurrenceRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.MoveRecurrenceRequest Request;

    public MoveRecurrenceRequest()
    {
    }

    public MoveRecurrenceRequest(Models.Request.MoveRecurrenceRequest request)
    {
        Request = request;
    }
}
