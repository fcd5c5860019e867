/*
 * Carries a payment's 3-D Secure values as the SOAP type Soap_Type_Payment_Secure3d; XmlSerializer
 * writes each string property as an unqualified child element named by its attribute.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models;

[Serializable]
[XmlType(TypeName = "Soap_Type_Payment_Secure3d")]
public class Payment3DSecure
{
    /// <summary>
    /// IsNullable = true writes a null value as an empty element marked xsi:nil instead of leaving
    /// it out.
    /// </summary>
    [XmlElement(ElementName = "authentication_code", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string AuthenticationCode { get; set; }

    [XmlElement(ElementName = "security_level", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string SecurityLevel { get; set; }

    [XmlElement(ElementName = "txn_id", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string TxnId { get; set; }

    [XmlElement(ElementName = "md", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Md { get; set; }
}
