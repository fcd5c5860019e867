/*
 * Asks for an order by nesting a PaymentAccount alongside the IntId and MerchantId strings, as
 * SOAP type Soap_Type_Payment_OrderRequest.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_OrderRequest")]
    public class OrderRequest
    {
        private PaymentAccount _account;
        private string _intId;
        private string _merchantId;

        [XmlElement("account", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentAccount Account
        {
            get { return this._account; }
            set { this._account = value; }
        }

        /// <summary>
        /// These element names use underscores, int_id and merchant_id, unlike the camelCase names
        /// in the other request types, so any rename must keep these exact strings.
        /// </summary>
        [XmlElement("int_id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string IntId
        {
            get { return this._intId; }
            set { this._intId = value; }
        }

        [XmlElement("merchant_id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string MerchantId
        {
            get { return this._merchantId; }
            set { this._merchantId = value; }
        }
    }
}
