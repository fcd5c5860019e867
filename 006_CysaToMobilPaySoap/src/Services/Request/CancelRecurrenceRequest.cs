/*
 * Wraps a Models.Request.CancelRecurrenceRequest in a System.ServiceModel message contract, so the
 * body becomes a cancelRecurrence element holding it as one unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "cancelRecurrence", IsWrapped = true)]
[Serializable]
public class CancelRecurrenceRequest
{
    /// <summary>
    /// Models.Request is spelled out because the bare name would resolve to this wrapper class
    /// itself.
    /// </summary>
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.CancelRecurrenceRequest Request;

    public CancelRecurrenceRequest()
    {
    }

    public CancelRecurrenceRequest(Models.Request.CancelRecurrenceRequest request)
    {
        Request = request;
    }
}
