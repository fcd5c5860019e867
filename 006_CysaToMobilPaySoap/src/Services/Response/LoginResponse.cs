/*
 * Defines the message contract for the login reply: the logInResponse wrapper's unqualified
 * logInResult element is read into Response.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services.Response
{
    [MessageContract(WrapperName = "logInResponse", IsWrapped = true)]
    public class LoginResponse
    {
        /// <summary>
        /// The model type shares this class's name, so the full namespace is needed to refer to it
        /// instead of this wrapper.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        [XmlElement(ElementName = "logInResult", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CysaTo.MobilPay.Soap.Models.Response.LoginResponse Response;

        public LoginResponse()
        {
        }

        public LoginResponse(CysaTo.MobilPay.Soap.Models.Response.LoginResponse logInResult)
        {
            this.Response = logInResult;
        }
    }
}
