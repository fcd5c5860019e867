/*
 * Wraps a Models.Request.PaymentRequest for the doPayS operation; it matches DoPayRequest in shape
 * and differs only in the wrapper element name.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "doPayS", IsWrapped = true)]
[Serializable]
public class DoPaySRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.PaymentRequest Request;

    public DoPaySRequest()
    {
    }

    public DoPaySRequest(Models.Request.PaymentRequest request)
    {
        Request = request;
    }
}
