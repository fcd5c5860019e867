/*
 * Holds the session, sac and order identifiers for a cancel-recurrence call, sent as SOAP type
 * Soap_Type_Payment_Request_CancelRecurrence; it has the same fields as ActionRequest without the
 * amount.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_CancelRecurrence")]
    public class CancelRecurrenceRequest
    {
        private string _sessionId;
        private string _sacId;
        private string _orderId;

        /// <summary>
        /// Element names are lowercase and Unqualified, so they are written without a namespace
        /// prefix exactly as spelled in the attribute, however the C# property is named.
        /// </summary>
        [XmlElement("sessionId", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SessionId
        {
            get { return this._sessionId; }
            set { this._sessionId = value; }
        }

        [XmlElement("sacId", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SacId
        {
            get { return this._sacId; }
            set { this._sacId = value; }
        }

        [XmlElement("orderId", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string OrderId
        {
            get { return this._orderId; }
            set { this._orderId = value; }
        }
    }
}
