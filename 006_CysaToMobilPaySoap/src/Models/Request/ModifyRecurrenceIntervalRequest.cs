/*
 * Sends session, sac and order identifiers plus a new interval for a recurrence, as SOAP type
 * Soap_Type_Payment_Request_ModifyRecurrenceInterval; nothing here validates the values, so
 * whatever the caller sets is serialized as given.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_ModifyRecurrenceInterval")]
    public class ModifyRecurrenceIntervalRequest
    {
        private string _sessionId;
        private string _sacId;
        private string _orderId;
        /// <summary>
        /// Interval is an int? so it can be left unset; null is written as an interval element with
        /// xsi:nil instead of a zero, which keeps an unset interval distinct from an interval of 0.
        /// </summary>
        private int? _interval;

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

        [XmlElement("interval", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? Interval
        {
            get { return this._interval; }
            set { this._interval = value; }
        }
    }
}
