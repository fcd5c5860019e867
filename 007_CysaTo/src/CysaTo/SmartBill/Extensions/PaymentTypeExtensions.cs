using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Extensions
{
    /// <summary>
    /// Labels are the exact strings the service expects, including the diacritic in "Ordin de
    /// plată".
    /// </summary>
    public static class PaymentTypeExtensions
    {
        /// <summary>
        /// Converts the <see cref="PaymentType"/> enum value to its corresponding SBC string representation.
        /// </summary>
        /// <param name="type">The <see cref="PaymentType"/> enum value.</param>
        /// <returns>The SBC string representation of the <see cref="PaymentType"/> enum value.</returns>
        public static string ToSbcString(this PaymentType type)
        {
            // Any PaymentType not listed, including values added later, falls back to "Alta
            // incasare".
            return type switch
            {
                PaymentType.Chitanta => "Chitanta",
                PaymentType.Bon => "Bon",
                PaymentType.Card => "Card",
                PaymentType.Cec => "Cec",
                PaymentType.BiletOrdin => "Bilet ordin",
                PaymentType.OrdinPlata => "Ordin de plată",
                PaymentType.MandatPostal => "Mandat postal",
                _ => "Alta incasare",
            };
        }
    }
}
