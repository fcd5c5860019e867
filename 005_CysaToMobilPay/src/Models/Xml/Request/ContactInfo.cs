/*
 * Groups billing and shipping addresses, both of type PaymentAddress from the Soap models, written
 * as <billing> and <shipping> child elements.
 */
using System;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Models.Xml.Request
{
    [Serializable]
    public class ContactInfo
    {
        /// <summary>
        /// Billing information
        /// </summary>
        [XmlElement("billing")]
        public PaymentAddress Billing { get; set; }
        /// <summary>
        /// Shipping information
        /// </summary>
        [XmlElement("shipping")]
        public PaymentAddress Shipping { get; set; }

    }
}
