/*
 * Carries account and callback data for a payment as the SOAP type Soap_Type_Payment_Account.
 * XmlSerializer maps each string property to the unqualified child element named in its attribute.
 * Every element is nillable, so a null property goes out as xsi:nil instead of being dropped.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Soap.Models;

[Serializable]
[XmlType(TypeName = "Soap_Type_Payment_Account")]
public class PaymentAccount
{
    [XmlElement(ElementName = "id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Id { get; set; }

    [XmlElement(ElementName = "user_name", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string UserName { get; set; }

    [XmlElement(ElementName = "hash", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Hash { get; set; }

    [XmlElement(ElementName = "customer_ip", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string CustomerIp { get; set; }

    [XmlElement(ElementName = "confirm_url", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string ConfirmUrl { get; set; }

    /// <summary>
    /// Only ElementName fixes the wire name return3d_url, so the property can be renamed without
    /// changing the XML.
    /// </summary>
    [XmlElement(ElementName = "return3d_url", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Return3DSecureUrl { get; set; }
}
