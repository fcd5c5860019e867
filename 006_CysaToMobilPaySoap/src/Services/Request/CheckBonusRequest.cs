/*
 * Wraps a Models.Request.BonusRequest as the body of a checkBonus call, sent as one unqualified
 * request element inside the checkBonus wrapper.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "checkBonus", IsWrapped = true)]
[Serializable]
public class CheckBonusRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.BonusRequest Request;

    public CheckBonusRequest()
    {
    }

    public CheckBonusRequest(Models.Request.BonusRequest request)
    {
        Request = request;
    }
}
