/*
 * Maps one name/value pair to the Soap_Type_Payment_Param type. Both parts are plain strings that
 * pass through unchanged, and a null part is written as a nil element.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Param")]
    public class PaymentParameter
    {
        #region Fields

        /// <summary>
        /// This field backs the Value property, so it is written under the element name value.
        /// </summary>
        private string parameterValue;
        private string name;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlElement(
            ElementName = "name",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "value",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Value
        {
            get => this.parameterValue;
            set => this.parameterValue = value;
        }

        #endregion
    }
}
