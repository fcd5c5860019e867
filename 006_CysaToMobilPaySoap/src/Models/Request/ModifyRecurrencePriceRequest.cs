/*
 * Has the same shape as the interval request but carries a new price, under SOAP type
 * Soap_Type_Payment_Request_ModifyRecurrencePrice; the properties only store and return their
 * fields.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_ModifyRecurrencePrice")]
    public class ModifyRecurrencePriceRequest
    {
        private string _sessionId;
        private string _sacId;
        private string _orderId;
        /// <summary>
        /// Price is a nullable float; when null it becomes a nil price element, and when set the
        /// serializer writes the float in culture-invariant XML number form, so 12.5 is sent as
        /// 12.5 whatever the local decimal separator.
        /// </summary>
        private float? _price;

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

        [XmlElement("price", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public float? Price
        {
            get { return this._price; }
            set { this._price = value; }
        }
    }
}
