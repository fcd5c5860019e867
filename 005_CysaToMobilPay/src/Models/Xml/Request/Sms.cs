using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml.Request
{
    /// <summary>
    /// SMS order sharing the "order" root with Card. Msisdn has no XmlElement, so it serializes
    /// under its property name.
    /// </summary>
    [Serializable]
    [XmlRoot("order")]
    public class Sms : Abstract
    {
        ///<summary>
        /// Phone number
        /// </summary>
        public string Msisdn { get; set; }

        /// <summary>
        /// Details about invoice for billing; Currency must be EUR or USD (for cards charged in euro or dollars)
        /// </summary>
        [XmlElement("invoice")]
        public Invoice Invoice { get; set; }
    }
}
