using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml.Request
{
    /// <summary>
    /// Base for every order sent to the gateway; XmlSerializer needs the public parameterless
    /// constructor and settable properties. Type and OrderId serialize as attributes on the root
    /// element, the rest as child elements. Derived classes add their own root and payment
    /// elements.
    /// </summary>
    [Serializable]
    public class Abstract
    {
        /// <summary>
        /// Required; Signature for current request;
        /// </summary>
        [XmlElement("signature")]
        public string Signature { get; set; }

        /// <summary>
        /// Service signature for current request
        /// </summary>
        [XmlElement("service")]
        public string Service { get; set; }

        /// <summary>
        /// Required; Type of request
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// Required;
        /// Current order ID generated from merchant account. Uniqueness of this field must be at least 30 days for one merchant.
        /// </summary>
        [XmlAttribute("id")]
        public string OrderId { get; set; }

        /// <summary>
        /// Current order timestamp, for debugging purpose
        /// </summary>
        [XmlAttribute("timestamp")]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Required; Urls for order: confirmUrl, returnUrl
        /// </summary>
        [XmlElement("url")]
        public Url Url { get; set; }

        /// <summary>
        /// Collection of name value pairs;
        /// </summary>
        [XmlArray("params")]
        [XmlArrayItem("param")]
        public ParamsCollection Params { get; set; }

        /// <summary>
        /// Confirmation response from mobilPay
        /// </summary>
        [XmlElement("mobilpay")]
        public Response.Confirm Confirm { get; set; }
    }
}
