/*
 * Top-level payment reply under SOAP type Soap_Type_Payment_Response, combining the order, the
 * errors, a hash string, the transaction details and a list of parameters; each part is
 * deserialized into its own type, and any part missing from the XML stays null.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Response
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Response")]
    public class PaymentResponse
    { 
        private PaymentOrder _order;
        private ResponseErrors _errors;
        /// <summary>
        /// Hash is stored as the raw string from the hash element; nothing in this class computes
        /// or compares it.
        /// </summary>
        private string _hash;
        private TransactionResponse _transaction;
        private PaymentParameter[] _parameters;

        [XmlElement("order", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentOrder Order
        {
            get { return this._order; }
            set { this._order = value; }
        }

        [XmlElement("errors", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public ResponseErrors Errors
        {
            get { return this._errors; }
            set { this._errors = value; }
        }

        [XmlElement("hash", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Hash
        {
            get { return this._hash; }
            set { this._hash = value; }
        }

        [XmlElement("transaction", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public TransactionResponse Transaction
        {
            get { return this._transaction; }
            set { this._transaction = value; }
        }

        /// <summary>
        /// The params element wraps the array, with one item element per PaymentParameter; a nil
        /// params element gives a null array, so callers must check for null before iterating.
        /// </summary>
        [XmlArray(ElementName = "params", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        [XmlArrayItem(ElementName = "item", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public PaymentParameter[] Parameters
        {
            get { return this._parameters; }
            set { this._parameters = value; }
        }
    }
}
