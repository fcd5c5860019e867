/*
 * Receives the order details returned by the service under SOAP type
 * Soap_Type_Payment_OrderResponse: text fields stay strings, and the numeric fields are nullable
 * so an absent or nil element deserializes to null. Element names mix camelCase such as sacId with
 * underscores such as is_final and image_th, so each XmlElement string must match the incoming XML
 * exactly, or that property silently stays null.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models.Response
{
    [Serializable()]
    [XmlType(TypeName = "Soap_Type_Payment_OrderResponse")]
    public class OrderResponse
    {
        private string _id;
        private string _description;
        /// <summary>
        /// Amount uses float?, so a nil element gives null, and a number such as 19.99 is parsed
        /// from culture-invariant XML form regardless of the local decimal separator.
        /// </summary>
        private float? _amount;
        /// <summary>
        /// SacId is an int? here, while the request types carry sacId as a string; response text
        /// that is not a valid integer makes deserialization throw rather than yield null.
        /// </summary>
        private int? _sacId;
        private string _sacName;
        private int? _cmpId;
        private string _cmpName;
        /// <summary>
        /// ReqInstallments is kept as a string, so its text is returned as received and not parsed.
        /// </summary>
        private string _reqInstallments;
        private int? _isFinal;
        /// <summary>
        /// Status is a nullable int; this class attaches no meaning to its values and only stores
        /// the parsed number.
        /// </summary>
        private int? _status;
        private string _currency;
        /// <summary>
        /// ImageTh and Image are plain strings taken as received from image_th and image, with no
        /// format check.
        /// </summary>
        private string _imageTh;
        private string _image;

        [XmlElement("id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [XmlElement("description", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        [XmlElement("amount", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public float? Amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }

        [XmlElement("sacId", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? SacId
        {
            get { return this._sacId; }
            set { this._sacId = value; }
        }

        [XmlElement("sacName", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SacName
        {
            get { return this._sacName; }
            set { this._sacName = value; }
        }

        [XmlElement("cmpId", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? CmpId
        {
            get { return this._cmpId; }
            set { this._cmpId = value; }
        }

        [XmlElement("cmpName", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CmpName
        {
            get { return this._cmpName; }
            set { this._cmpName = value; }
        }

        [XmlElement("reqInstallments", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string ReqInstallments
        {
            get { return this._reqInstallments; }
            set { this._reqInstallments = value; }
        }

        /// <summary>
        /// IsFinal is nullable like the other optional numbers, so a nil or missing is_final
        /// element reads as null and is told apart from 0.
        /// </summary>
        [XmlElement("is_final", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? IsFinal
        {
            get { return this._isFinal; }
            set { this._isFinal = value; }
        }

        [XmlElement("status", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public int? Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        [XmlElement("currency", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Currency
        {
            get { return this._currency; }
            set { this._currency = value; }
        }

        [XmlElement("image_th", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string ImageTh
        {
            get { return this._imageTh; }
            set { this._imageTh = value; }
        }

        [XmlElement("image", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Image
        {
            get { return this._image; }
            set { this._image = value; }
        }
    }
}
