/*
 * Holds a client's identity, address, contact and bank fields, plus the IsTaxPayer and SaveToDb
 * flags. Its members match Models.Client one for one in name and type, so a field added to one
 * belongs in both.
 */
namespace CysaTo.SmartBill.Dto
{
    public class ClientDto
    {
        public string Name { get; set; }
        public string VatCode { get; set; }
        public string Code { get; set; }
        public string Address { get; set; }
        public string RegCom { get; set; }
        public bool IsTaxPayer { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Bank { get; set; }
        public string Iban { get; set; }
        public bool SaveToDb { get; set; }
    }
}
