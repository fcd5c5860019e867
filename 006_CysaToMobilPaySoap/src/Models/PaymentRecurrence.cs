/*
 * Maps the repeat settings of a payment to the Soap_Type_Payment_Recurrence type. It carries two
 * optional integers, and a null value is written as a nil element.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Recurrence")]
    public class PaymentRecurrence
    {
        #region Fields

        private int? intervalDay;
        private int? paymentNumber;

        #endregion

        #region Properties

        /// <summary>
        /// The wire name is interval_day. Nothing here checks the range, so zero or negative values
        /// are sent as given.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "interval_day",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public int? IntervalDay
        {
            get => this.intervalDay;
            set => this.intervalDay = value;
        }


        /// <summary>
        /// The wire name is payments_no, which differs from the property name.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "payments_no",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public int? PaymentNumber
        {
            get => this.paymentNumber;
            set => this.paymentNumber = value;
        }

        #endregion
    }
}
