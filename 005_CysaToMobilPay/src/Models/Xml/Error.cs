/*
 * Maps an XML error element: the code attribute to Code and the element's text to Message.
 */
using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    [Serializable]
    public class Error
    {
        [XmlAttribute("code")]
        public String Code { get; set; }

        [XmlText]
        public String Message { get; set; }
    }
}
