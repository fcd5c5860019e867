/*
 * Maps one error entry to the Soap_Type_Payment_Response_Error type as a message and a code, both
 * strings.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Response_Error")]
    public class ResponseError
    {
        #region Fields

        private string message;
        private string code;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlElement(
            ElementName = "message",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Message
        {
            get => this.message;
            set => this.message = value;
        }

        /// <summary>
        /// Code is a string, so codes with letters or leading zeros are kept exactly as received.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "code",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Code
        {
            get => this.code;
            set => this.code = value;
        }

        #endregion
    }
}
