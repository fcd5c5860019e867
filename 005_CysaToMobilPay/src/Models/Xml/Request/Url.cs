using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml.Request
{
    /// <summary>
    /// Order addresses; each null property is left out of the XML, and ReturnUrl is the only one
    /// marked required.
    /// </summary>
    [Serializable]
    public class Url
    {
        /// <summary>
        /// Optional; Url for payment confirmation
        /// </summary>
        [XmlElement("confirm")]
        public string ConfirmUrl { get; set; }

        /// <summary>
        /// Required, page for strong customer authentication of payment
        /// </summary>
        [XmlElement("return")]
        public string ReturnUrl { get; set; }

        /// <summary>
        /// Optional; Url to redirect the customer after cancel
        /// </summary>
        [XmlElement("cancel")]
        public string CancelUrl { get; set; }
    }
}
