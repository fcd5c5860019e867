/*
 * Carries the four values of a payment action call, serialized by XmlSerializer under the SOAP
 * type name Soap_Type_Payment_Request_Action; each property only reads and writes its backing
 * field, with no checks.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Request_Action")]
    public class ActionRequest
    {
        private string _sessionId;
        private string _sacId;
        private string _orderId;
        /// <summary>
        /// Amount is a nullable float so it can be left unset; because IsNullable is true, a null
        /// amount is written as an amount element marked xsi:nil rather than being omitted.
        /// </summary>
        private float? _amount;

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

        [XmlElement("amount", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public float? Amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }
    }
}
