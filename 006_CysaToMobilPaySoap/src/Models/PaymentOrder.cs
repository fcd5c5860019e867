/*
 * Holds one payment order as a plain data holder that XmlSerializer turns into the
 * Soap_Type_Payment_Order SOAP type and back. Each property only reads or writes its private
 * field, so nothing is checked, converted or defaulted here: what the caller sets is what goes
 * into the XML. The attributes fix each element name and write every element without a namespace
 * prefix. Because every member is marked nullable, a null member is written as an empty element
 * with xsi:nil="true" instead of being left out.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    /// <summary>
    /// The XmlType string, not the C# class name, is the type name in the XML. Renaming the class
    /// leaves the wire format unchanged, but editing this string changes it.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Order")]
    public class PaymentOrder
    {
        #region Fields

        /// <summary>
        /// XmlSerializer ignores these private fields and reads only the public properties, so the
        /// order of the fields has no effect on the XML.
        /// </summary>
        private string description;
        private float? amount;
        private string currency;
        private PaymentAddress billingAddress;
        private PaymentAddress shippingAddress;
        private int? installments;
        private string installmentsSelection;
        private float? bonusPoints;
        private PaymentProduct[] products;
        private PaymentRecurrence recurrence;
        private string id;

        #endregion

        #region Properties

        /// <summary>
        /// No Order is set on any element, so the serializer's member order decides where each
        /// element is written. Moving a property can therefore move its element in the request.
        /// </summary>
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

        /// <summary>
        /// Null is written as &lt;amount xsi:nil="true"/&gt;, and 25.5f is written as
        /// &lt;amount&gt;25.5&lt;/amount&gt;. Reading back a nil or missing element leaves the
        /// property null.
        /// </summary>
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

        /// <summary>
        /// The property name and the wire name differ. BillingAddress goes out as billing and
        /// ShippingAddress as shipping, so either property can be renamed without changing the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "billing",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentAddress BillingAddress
        {
            get => this.billingAddress;
            set => this.billingAddress = value;
        }

        [System.Xml.Serialization.XmlElement(
            ElementName = "shipping",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentAddress ShippingAddress
        {
            get => this.shippingAddress;
            set => this.shippingAddress = value;
        }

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
		
        /// <summary>
        /// The wire name is installments_sel. The string passes through untouched, separate from
        /// the int? installments count.
        /// </summary>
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
        /// The array gets a wrapper element, so two products become
        /// &lt;products&gt;&lt;item&gt;…&lt;/item&gt;&lt;item&gt;…&lt;/item&gt;&lt;/products&gt;.
        /// The array and its items are both nullable, so a null array is written as a nil products
        /// element and a null entry as a nil item. The number of items in the XML therefore matches
        /// the array length.
        /// </summary>
        [System.Xml.Serialization.XmlArray(
            ElementName = "products",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        [System.Xml.Serialization.XmlArrayItem(
            ElementName = "item",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public PaymentProduct[] Products
        {
            get => this.products;
            set => this.products = value;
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

        #endregion
    }
}
