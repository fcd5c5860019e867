/*
 * Maps an exchange rate XML element for XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    [Serializable]
    public class ExchangeRate
    {
        /// <summary>
        /// The element text must parse as an XML decimal, or deserialization throws.
        /// </summary>
        [XmlText]
        public decimal Rate { get; set; }

        [XmlAttribute("currency")]
        public String Currency { get; set; }
    }
}
