/*
 * Wraps the list of destinations for a split order under the Soap_Type_Payment_Split type. It
 * holds nothing but the array.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Split")]
    public class PaymentSplit
    {
        #region Fields

        private PaymentSplitDestination[] destinations;

        #endregion

        #region Properties

        /// <summary>
        /// Two destinations are written as
        /// &lt;destinations&gt;&lt;item&gt;…&lt;/item&gt;&lt;item&gt;…&lt;/item&gt;&lt;/destinations&gt;.
        /// A null entry produces no item element, while a null array is written as a nil
        /// destinations element.
        /// </summary>
        [System.Xml.Serialization.XmlArray(
            ElementName = "destinations",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        [System.Xml.Serialization.XmlArrayItem(
            ElementName = "item",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = false
        )]
        public PaymentSplitDestination[] Destinations
        {
            get => this.destinations;
            set => this.destinations = value;
        }

        #endregion
    }
}
