/*
 * Moves a recurrence to another date, sent as SOAP type Soap_Type_Payment_Request_MoveRecurrence
 * together with the same session, sac and order identifiers as the other recurrence requests.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_MoveRecurrence")]
    public class MoveRecurrenceRequest
    {
        private string _sessionId;
        private string _sacId;
        private string _orderId;
        /// <summary>
        /// RecurrenceDate is a string, not a DateTime, so the serializer neither formats nor checks
        /// it; the element holds exactly the text the caller supplies, and the caller must produce
        /// the date format the service expects.
        /// </summary>
        private string _recurrenceDate;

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

        [XmlElement("recurrenceDate", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string RecurrenceDate
        {
            get { return this._recurrenceDate; }
            set { this._recurrenceDate = value; }
        }
    }
}
