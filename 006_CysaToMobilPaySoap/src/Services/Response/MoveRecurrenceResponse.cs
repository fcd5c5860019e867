/*
 * Reads the reply of moveRecurrence: the moveRecurrenceResponse wrapper element holds one
 * unqualified moveRecurrenceResult child, deserialized into a ResponseErrors from the Models
 * namespace.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Soap.Services.Response;

[MessageContract(WrapperName = "moveRecurrenceResponse", IsWrapped = true)]
public class MoveRecurrenceResponse
{
    [XmlElement(ElementName = "moveRecurrenceResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public ResponseErrors Response;

    public MoveRecurrenceResponse()
    {
    }

    public MoveRecurrenceResponse(ResponseErrors moveRecurrenceResult)
    {
        Response = moveRecurrenceResult;
    }
}
