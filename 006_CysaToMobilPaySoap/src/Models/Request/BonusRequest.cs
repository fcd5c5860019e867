/*
 * Groups a PaymentAccount and a PaymentCard under the SOAP type Soap_Type_Payment_BonusRequest, so
 * the serializer nests each object's own elements inside an account and a card element.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_BonusRequest")]
    public class BonusRequest
    {
        /// <summary>
        /// Either reference may be null, and it is then written as a nil element instead of being
        /// dropped.
        /// </summary>
        private PaymentAccount _account;
        private PaymentCard _card;

        [XmlElement("account", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentAccount Account
        {
            get { return this._account; }
            set { this._account = value; }
        }

        [XmlElement("card", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentCard Card
        {
            get { return this._card; }
            set { this._card = value; }
        }
    }
}
