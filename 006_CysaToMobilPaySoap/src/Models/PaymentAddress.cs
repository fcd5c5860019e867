/*
 * Carries a postal address plus contact name, phone and email as the SOAP type
 * Soap_Type_Payment_Address. XmlSerializer writes each string property as an unqualified, nillable
 * child element named by its attribute, so a null value is sent as xsi:nil rather than dropped.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CysaTo.MobilPay.Soap.Models;

[Serializable]
[XmlType(TypeName = "Soap_Type_Payment_Address")]
public class PaymentAddress
{
    [XmlElement(ElementName = "country", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Country { get; set; }

    [XmlElement(ElementName = "county", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string County { get; set; }

    [XmlElement(ElementName = "city", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string City { get; set; }

    [XmlElement(ElementName = "address", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Address { get; set; }

    [XmlElement(ElementName = "postal_code", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string PostalCode { get; set; }

    [XmlElement(ElementName = "first_name", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string FirstName { get; set; }

    [XmlElement(ElementName = "last_name", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string LastName { get; set; }

    /// <summary>
    /// The property is PhoneNumber but the element is phone; the XML depends only on ElementName,
    /// not on the C# name.
    /// </summary>
    [XmlElement(ElementName = "phone", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string PhoneNumber { get; set; }

    [XmlElement(ElementName = "email", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
    public string Email { get; set; }
}
