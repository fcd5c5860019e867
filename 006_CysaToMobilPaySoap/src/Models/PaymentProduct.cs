/*
 * Describes one product line, written as an item inside an order's products list under the
 * Soap_Type_Payment_Product type. Each property only stores or returns its field. Element names
 * match the lower-case property names, and any null member is written as a nil element. The
 * members differ in type: amount is text, quantity is an integer and vat is a float.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Product")]
    public class PaymentProduct
    {
        #region Fields

        private string name;
        private string description;
        private string info;
        private string group;
        /// <summary>
        /// Amount is a string here, while the order's amount is a float?. Whatever text the caller
        /// sets, such as "19.90" or "19,90", is written exactly as given, with no numeric
        /// formatting or check.
        /// </summary>
        private string amount;
        private string currency;
        /// <summary>
        /// A null quantity is written as a nil element. A value of 2 is written as
        /// &lt;quantity&gt;2&lt;/quantity&gt;, and non-integer text fails on read.
        /// </summary>
        private int? quantity;
        /// <summary>
        /// Vat is a float?, so a value of 19f is written as &lt;vat&gt;19&lt;/vat&gt;. Nothing here
        /// checks the range or how the value relates to amount.
        /// </summary>
        private float? vat;
        private string id;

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
            ElementName = "description",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Description
        {
            get => this.description;
            set => this.description = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "info",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Info
        {
            get => this.info;
            set => this.info = value;
        }

        /// <summary>
        /// Group and info are free strings sent unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "group",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Group
        {
            get => this.group;
            set => this.group = value;
        }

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

        [System.Xml.Serialization.XmlElement(
            ElementName = "currency",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Currency
        {
            get => this.currency;
            set => this.currency = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "quantity",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public int? Quantity
        {
            get => this.quantity;
            set => this.quantity = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "vat",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public float? Vat
        {
            get => this.vat;
            set => this.vat = value;
        }

        #endregion
    }
}
