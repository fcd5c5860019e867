/*
 * Carries the payment credentials for one transaction under the Soap_Type_Payment_Transaction
 * type. These are a customer id, a payment token, a secret code, card details and 3-D Secure data.
 * Each property only stores or returns its field, and any null member is written as a nil element.
 * The element names use camelCase, except secure3d.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Transaction")]
    public class PaymentTransaction
    {
        #region Fields

        /// <summary>
        /// This plain string is written as element text like the other members.
        /// </summary>
        private string secretCode;
        private PaymentCard card;
        private Payment3DSecure secure3D;
        private string customerId;
        private string paymentToken;

        #endregion

        #region Properties

        /// <summary>
        /// The element name keeps the camelCase customerId spelling. Changing its case changes the
        /// XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "customerId",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string CustomerId
        {
            get => this.customerId;
            set => this.customerId = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "paymentToken",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string PaymentToken
        {
            get => this.paymentToken;
            set => this.paymentToken = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "secretCode",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string SecretCode
        {
            get => this.secretCode;
            set => this.secretCode = value;
        }

        /// <summary>
        /// The card and secure3d elements hold nested types. Leaving either null writes a nil
        /// element rather than dropping it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "card",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentCard Card
        {
            get => this.card;
            set => this.card = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "secure3d",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public Payment3DSecure Secure3D
        {
            get => this.secure3D;
            set => this.secure3D = value;
        }

        #endregion
    }
}
