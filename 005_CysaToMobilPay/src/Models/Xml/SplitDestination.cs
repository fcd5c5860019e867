using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    /// <summary>
    /// Holds split payment destination
    /// </summary>
    [Serializable()]
    public class SplitDestination
    {
        /// <summary>
        /// Merchant id that has to receive money
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Amount to be transfered
        /// </summary>
        [XmlAttribute("amount")]
        public decimal Amount { get; set; }
    }
}
