/*
 * Holds three XML-serializable request shapes for a SOAP payment service: a standard payment
 * request, a split-payment request and a token request. Each class keeps private fields behind
 * plain properties, and no logic runs on get or set. XmlSerializer attributes on the properties
 * fix the element names, the unqualified namespace form and whether a null is written as a nil
 * element. The payment and split shapes share the account, transaction and params elements, and
 * differ only in the type behind the order element.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Type = System.Type;

namespace CysaTo.MobilPay.Soap.Models.Request
{
    /// <summary>
    /// XmlType sets the schema type name used for this class, which can differ from the C# class
    /// name.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Soap_Type_Payment_Request")]
    public class PaymentRequest
    {
        private PaymentAccount account;

        private PaymentOrder order;

        private PaymentTransaction transaction;
        private PaymentParameter[] parameters;

        /// <summary>
        /// With IsNullable true, a null value is still written, as an element carrying
        /// xsi:nil="true", and is not left out.
        /// </summary>
        [XmlElement(ElementName = "account", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentAccount Account
        {
            get { return account; }
            set { account = value; }
        }

        [XmlElement(ElementName = "order", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentOrder Order
        {
            get { return order; }
            set { order = value; }
        }

        [XmlElement(ElementName = "transaction", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        /// <summary>
        /// The array becomes a params wrapper that holds one item element per entry. The wrapper
        /// itself can be nil, but the items are not marked nillable.
        /// </summary>
        [XmlArrayItem(ElementName = "item", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        [XmlArray(ElementName = "params", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentParameter[] Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "Soap_Type_Payment_RequestSplit")]
    public class SplitRequest
    {
        private PaymentAccount account;

        private PaymentOrderSplit orderSplit;

        private PaymentTransaction transaction;
        private PaymentParameter[] parameters;

        [XmlElement(ElementName = "account", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentAccount Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// This uses the same order element name as PaymentRequest.Order, so on the wire the two
        /// requests differ only in what the split order type contains.
        /// </summary>
        [XmlElement(ElementName = "order", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentOrderSplit OrderSplit
        {
            get { return orderSplit; }
            set { orderSplit = value; }
        }

        [XmlElement(ElementName = "transaction", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        [XmlArrayItem(ElementName = "item", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        [XmlArray(ElementName = "params", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentParameter[] Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }

    [Serializable]
    [XmlType(TypeName = "Soap_Type_Payment_Request_Token")]
    public class TokenRequest
    {
        private PaymentAccount account;
        private string token;

        [XmlElement(ElementName = "account", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public PaymentAccount Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// The token is sent as a plain string element, and a null token becomes a nil element.
        /// </summary>
        [XmlElement(ElementName = "token", Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public string Token
        {
            get { return token; }
            set { token = value; }
        }
    }
}
