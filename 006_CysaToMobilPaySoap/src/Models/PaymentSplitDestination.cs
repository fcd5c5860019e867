/*
 * Maps one split destination to the Soap_Type_Payment_SplitDestination type. It pairs an
 * identifier with the amount sent to it, and both are plain strings.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_SplitDestination")]
    public class PaymentSplitDestination
    {
        #region Fields

        private string id;
        private string amount;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlElement(
            ElementName = "id",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Id
        {
            get => this.id;
            set => this.id = value;
        }

        /// <summary>
        /// The amount is text, so it is written exactly as set. Nothing here checks that
        /// destination amounts add up to the order amount.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "amount",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Amount
        {
            get => this.amount;
            set => this.amount = value;
        }

        #endregion
    }
}
