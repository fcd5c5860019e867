/*
 * Wraps a Models.Request.LoginRequest for the logIn operation; the class shares its simple name
 * with that model, so the field spells out Models.Request to reach it.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Services.Request;

[MessageContract(WrapperName = "logIn", IsWrapped = true)]
[Serializable]
public class LoginRequest
{
    [MessageBodyMember(Order = 0)]
    [XmlElement(ElementName = "request", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Models.Request.LoginRequest Request;

    public LoginRequest()
    {
    }

    public LoginRequest(Models.Request.LoginRequest request)
    {
        Request = request;
    }
}
