using System.Collections.Generic;

namespace CysaTo.MobilPay.Models.Xml
{
    using System.Collections;

    /// <summary>
    /// It holds extra parameters to be passed to order
    /// </summary>
    public class ParamsCollection : CollectionBase
    {
        /// <summary>
        /// It adds parameters to request
        /// </summary>
        /// <param name="parameters"><see cref="Params" /> object</param>
        /// <returns></returns>
        public int Add(Params parameters)
        {
            // Returns the zero-based index of the added entry; a null entry throws
            // ArgumentNullException from CollectionBase.
            return this.List.Add(parameters);
        }

        /// <summary>
        /// Indexer for parameter
        /// </summary>
        public Params this[int index] => this.List[index] as Params;
    }
}
