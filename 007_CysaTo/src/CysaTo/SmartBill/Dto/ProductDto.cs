/*
 * Product line body that matches Models.Product, except that DiscountType is an int code rather
 * than an enum; quantity, price, tax and exchange rate are decimals.
 */
namespace CysaTo.SmartBill.Dto
{
    public class ProductDto
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string TranslatedName { get; set; }
        public string TranslatedMeasuringUnit { get; set; }
        /// <summary>
        /// Nullable, unlike Quantity, so it can be left out.
        /// </summary>
        public int? NumberOfItems { get; set; }
        public string MeasuringUnitName { get; set; }
        public string Currency { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool IsTaxIncluded { get; set; }
        public string TaxName { get; set; }
        public decimal TaxPercentage { get; set; }
        public decimal ExchangeRate { get; set; }
        public bool SaveToDb { get; set; }
        public string WarehouseName { get; set; }
        public bool IsService { get; set; }
        public bool IsDiscount { get; set; }
        /// <summary>
        /// A nullable int here where the model holds a DiscountType? enum, and null means no type
        /// was given.
        /// </summary>
        public int? DiscountType { get; set; }
        public decimal? DiscountPercentage { get; set; }
        public decimal? DiscountValue { get; set; }
        public decimal? DiscountTaxValue { get; set; }
    }
}
