/*
 * Carries the same order data as PaymentOrder and adds a split of the amount across destinations
 * and a second, integer identifier. It is mapped to the Soap_Type_Payment_OrderSplit type.
 * Properties only pass values to and from their fields, with no validation. Every element is
 * unqualified, and a null member is written as a nil element. The addresses are exposed as Billing
 * and Shipping, while the XML names match PaymentOrder. The products array treats null entries
 * differently from PaymentOrder.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    /// <summary>
    /// This XmlType string is the name the XML carries. A class rename does not change it.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_OrderSplit")]
    public class PaymentOrderSplit
    {
        #region Fields

        private string description;
        private float? amount;
        private string currency;
        private PaymentAddress billing;
        private PaymentAddress shipping;
        private int? installments;
        private string installmentsSelection;
        private float? bonusPoints;
        private PaymentProduct[] products;
        private PaymentSplit split;
        private PaymentRecurrence recurrence;
        /// <summary>
        /// intId and id are separate values with no link between them in this class. Setting one
        /// never updates the other.
        /// </summary>
        private int? intId;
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
            ElementName = "amount",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public float? Amount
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
            ElementName = "billing",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentAddress Billing
        {
            get => this.billing;
            set => this.billing = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "shipping",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentAddress Shipping
        {
            get => this.shipping;
            set => this.shipping = value;
        }

        /// <summary>
        /// A null count is written as a nil installments element. A value of 3 is written as
        /// &lt;installments&gt;3&lt;/installments&gt;.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "installments",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public int? Installments
        {
            get => this.installments;
            set => this.installments = value;
        }
		
        [System.Xml.Serialization.XmlElement(
            ElementName = "installments_sel",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string InstallmentsSelection
        {
            get => this.installmentsSelection;
            set => this.installmentsSelection = value;
        }
		
        [System.Xml.Serialization.XmlElement(
            ElementName = "bonuspoints",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public float? BonusPoints
        {
            get => this.bonusPoints;
            set => this.bonusPoints = value;
        }

        /// <summary>
        /// Unlike PaymentOrder, the items here are not nullable, so a null entry in the array
        /// produces no item element. An array of three with one null entry is written as two items,
        /// and reading it back gives an array of two.
        /// </summary>
        [System.Xml.Serialization.XmlArray(
            ElementName = "products",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        [System.Xml.Serialization.XmlArrayItem(
            ElementName = "item",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = false
        )]
        public PaymentProduct[] Products
        {
            get => this.products;
            set => this.products = value;
        }

        /// <summary>
        /// The split element holds a PaymentSplit, whose destinations list each receiving id and
        /// its amount. A null split is written as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "split",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentSplit Split
        {
            get => this.split;
            set => this.split = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "recurrence",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentRecurrence Recurrence
        {
            get => this.recurrence;
            set => this.recurrence = value;
        }

        /// <summary>
        /// The wire name is int_id, and it is read into an int?. Non-numeric text in that element
        /// makes deserialization fail rather than being stored.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "int_id",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public int? IntId
        {
            get => this.intId;
            set => this.intId = value;
        }

        #endregion
    }
}
