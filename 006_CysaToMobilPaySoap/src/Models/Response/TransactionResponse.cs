/*
 * Holds the transaction part of a payment reply, as SOAP type
 * Soap_Type_Payment_Response_Transaction: an id, amount and currency, a payment URL and a running
 * payment count, each read straight from its element.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Response
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_Response_Transaction")]
    public class TransactionResponse
    {
        private string _id;
        private float? _amount;
        private string _currency;
        /// <summary>
        /// PaymentUrl is the raw string from the paymentUrl element; it is not parsed into a Uri,
        /// so its text is kept exactly as received.
        /// </summary>
        private string _paymentUrl;
        /// <summary>
        /// CurrentPaymentCount reads current_payment_count; as an int? it stays null when the
        /// element is missing or nil, which a caller must check before using it as a count.
        /// </summary>
        private int? _currentPaymentCount;

        [XmlElement("id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [XmlElement("amount", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public float? Amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }

        [XmlElement("currency", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Currency
        {
            get { return this._currency; }
            set { this._currency = value; }
        }

        [XmlElement("paymentUrl", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string PaymentUrl
        {
            get { return this._paymentUrl; }
            set { this._paymentUrl = value; }
        }

        [XmlElement("current_payment_count", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? CurrentPaymentCount
        {
            get { return this._currentPaymentCount; }
            set { this._currentPaymentCount = value; }
        }
    }
}
