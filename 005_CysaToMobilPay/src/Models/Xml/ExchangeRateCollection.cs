using System.Collections.Generic;

namespace CysaTo.MobilPay.Models.Xml
{
    using System.Collections;

    /// <summary>
    /// This collection holds exchange rates list.
    /// 
    /// There's default array indexer for accessing exchange rates by index.
    /// </summary>
    public class ExchangeRateCollection : CollectionBase
    {
        /// <summary>
        /// It adds <see cref="ExchangeRate" /> in the collection.
        /// </summary>
        /// <param name="exchangeRate">Exchange rate object</param>
        /// <returns></returns>
        public int Add(ExchangeRate exchangeRate)
        {
            // Returns the zero-based index the rate was stored at, usable with the indexer;
            // CollectionBase rejects a null rate with ArgumentNullException.
            return this.List.Add(exchangeRate);
        }

        /// <summary>
        /// Indexer to get an ExchangeRate element
        /// </summary>
        public ExchangeRate this[int index] => this.List[index] as ExchangeRate;
    }
}
