/*
 * Wraps the model type of the same simple name as the body of a modifyRecurrenceInterval call,
 * sent as an unqualified request element.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "modifyRecurrenceInterval", IsWrapped = true)]
[Serializable]
public class ModifyRecurrenceIntervalRequest
{
    /// <summary>
    /// Models.Request is spelled out because the bare name would resolve to this wrapper class
    /// itself.
    /// </summary>
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public Models.Request.ModifyRecurrenceIntervalRequest Request;

    public ModifyRecurrenceIntervalRequest()
    {
    }

    public ModifyRecurrenceIntervalRequest(Models.Request.ModifyRecurrenceIntervalRequest request)
    {
        Request = request;
    }
}
