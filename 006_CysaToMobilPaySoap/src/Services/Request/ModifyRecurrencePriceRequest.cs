/*
 * Wraps Models.Request.ModifyRecurrencePriceRequest as the body of a modifyRecurrencePrice call;
 * the wrapper element holds one unqualified request child.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "modifyRecurrencePrice", IsWrapped = true)]
[Serializable]
public class ModifyRecurrencePriceRequest
{
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public Models.Request.ModifyRecurrencePriceRequest Request;

    public ModifyRecurrencePriceRequest()
    {
    }

    /// <summary>
    /// The parameter names the qualified model type, since the bare name here would mean this
    /// wrapper.
    /// </summary>
    public ModifyRecurrencePriceRequest(Models.Request.ModifyRecurrencePriceRequest request)
    {
        Request = request;
    }
}
