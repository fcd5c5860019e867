/*
 * Maps the login reply type Soap_Type_Payment_Response_Login, which carries a single id string
 * read from the id element.
 */
namespace CysaTo.MobilPay.Soap.Models.Response
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "Soap_Type_Payment_Response_Login")]
    public class LoginResponse
    {
        #region Fields

        private string id;

        #endregion

        #region Properties

        /// <summary>
        /// A nil or missing id element leaves this property null after reading.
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

        #endregion
    }
}
