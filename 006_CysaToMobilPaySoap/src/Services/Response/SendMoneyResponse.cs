/*
 * Reads the reply of sendMoney: the sendMoneyResult child of the sendMoneyResponse wrapper is
 * deserialized into a PaymentResponse, and the field name Response never appears in the XML.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response;

[MessageContract(WrapperName = "sendMoneyResponse", IsWrapped = true)]
public class SendMoneyResponse
{
    [XmlElement(ElementName = "sendMoneyResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Order = 0)]
    public PaymentResponse Response;

    public SendMoneyResponse()
    {
    }

    public SendMoneyResponse(PaymentResponse sendMoneyResult)
    {
        Response = sendMoneyResult;
    }
}
