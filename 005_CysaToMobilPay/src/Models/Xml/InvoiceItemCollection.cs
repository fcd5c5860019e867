using System;
using System.Collections.Generic;

namespace CysaTo.MobilPay.Models.Xml
{
    using System.Collections;

    /// <summary>
    /// This collection holds invoice items list
    /// 
    /// There's default array indexer for accessing invoice options by index.
    /// </summary>
    [Serializable]
    public class InvoiceItemCollection : CollectionBase
    {
        /// <summary>
        /// It adds invoice item
        /// </summary>
        /// <param name="item"><see cref="InvoiceItem"/> object</param>
        /// <returns></returns>
        public int Add(InvoiceItem item)
        {
            return this.List.Add(item);
        }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException; an element that is not an
        /// InvoiceItem yields null.
        /// </summary>
        public InvoiceItem this[int index] => this.List[index] as InvoiceItem;
    }
}
