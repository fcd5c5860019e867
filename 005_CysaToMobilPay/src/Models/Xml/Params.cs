namespace CysaTo.MobilPay.Models.Xml
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This entity holds extra parameters that can be taken from request and sent back as is in confirmation response
    /// </summary>
    [Serializable()]
    public class Params
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
