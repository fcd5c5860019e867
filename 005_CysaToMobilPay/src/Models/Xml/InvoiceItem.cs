using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    /// <summary>
    /// One invoice line
    /// </summary>
    [Serializable]
    public class InvoiceItem
    {
        /// <summary>
        /// Product code
        /// </summary>
        [XmlElement("code")]
        public string Code { get; set; }

        /// <summary>
        /// Product name
        /// </summary>
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Quantity bought
        /// </summary>
        [XmlElement("quantity")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Unit price
        /// </summary>
        [XmlElement("price")]
        public decimal Price { get; set; }
    }
}
