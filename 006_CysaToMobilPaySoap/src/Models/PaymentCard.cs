/*
 * Carries card details as the SOAP type Soap_Type_Payment_Card; XmlSerializer writes each string
 * property as an unqualified, nillable child element named by its attribute.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models;

[Serializable]
[XmlType(TypeName = "Soap_Type_Payment_Card")]
public class PaymentCard
{
    [XmlElement(ElementName = "card_holder_name", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string CardHolderName { get; set; }

    [XmlElement(ElementName = "number", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Number { get; set; }

    /// <summary>
    /// Expiry month and year are strings, so the serializer sends them exactly as set, with no
    /// padding or range check.
    /// </summary>
    [XmlElement(ElementName = "exp_month", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string ExpiryMonth { get; set; }

    [XmlElement(ElementName = "exp_year", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string ExpiryYear { get; set; }

    [XmlElement(ElementName = "cvv2", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Cvv2 { get; set; }
}
