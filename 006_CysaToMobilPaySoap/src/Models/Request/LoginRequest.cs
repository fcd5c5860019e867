/*
 * Wraps a username and password for a login call as SOAP type Soap_Type_Payment_Request_Login;
 * both values are written unchanged as element text.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_Login")]
    public class LoginRequest
    {
        private string _userName;
        private string _password;

        /// <summary>
        /// The XML element is username in lowercase, not the property's UserName spelling, so
        /// renaming the property does not change the wire name.
        /// </summary>
        [XmlElement("username", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string UserName
        {
            get { return this._userName; }
            set { this._userName = value; }
        }

        [XmlElement("password", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }
    }
}
