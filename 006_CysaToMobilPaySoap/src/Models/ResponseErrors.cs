/*
 * Maps an error reply to the Soap_Type_Payment_Response_Errors type. It has an action, a top-level
 * code and message, and a list of detailed ResponseError entries. Each property only stores or
 * returns its field, and a nil element reads as null.
 */
namespace CysaTo.MobilPay.Soap.Models
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Response_Errors")]
    public class ResponseErrors
    {
        #region Fields

        private string action;
        private string code;
        private string message;
        private ResponseError[] details;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlElement(
            ElementName = "action",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public string Action
        {
            get => this.action;
            set => this.action = value;
        }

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
        /// This array uses XmlElement rather than XmlArray, so its entries have no wrapper. Three
        /// errors appear as three sibling details elements directly inside the response, and each
        /// one is read into one array entry.
        /// </summary>
        [System.Xml.Serialization.XmlElement(
            ElementName = "details",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            IsNullable = true
        )]
        public ResponseError[] Details
        {
            get => this.details;
            set => this.details = value;
        }

        #endregion
    }
}
