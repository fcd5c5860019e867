/*
 * An estimate with typed values: the issue and due dates are DateTime and the products are Product
 * instances, where EstimateDto holds strings and ProductDto. Unlike Invoice, it has no payment,
 * stock or delivery fields.
 */
using System;
using System.Collections.Generic;

namespace CysaTo.SmartBill.Models
{
    public class Estimate
    {
        public string CompanyVatCode { get; set; }
        public Client Client { get; set; }
        public bool IsDraft { get; set; }
        public DateTime IssueDate { get; set; }
        public string SeriesName { get; set; }
        public string Number { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public string Language { get; set; }
        public int Precision { get; set; }
        public string IssuerCnp { get; set; }
        public string IssuerName { get; set; }
        public string Aviz { get; set; }
        /// <summary>
        /// Not nullable, so an unset due date is DateTime.MinValue rather than absent.
        /// </summary>
        public DateTime DueDate { get; set; }
        public string Mentions { get; set; }
        public string Observations { get; set; }
        public string DelegateAuto { get; set; }
        public string DelegateIdentityCard { get; set; }
        public string DelegateName { get; set; }
        public List<Product> Products { get; set; }
    }
}
