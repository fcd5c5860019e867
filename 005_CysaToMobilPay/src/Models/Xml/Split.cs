using System;
using System.Collections.Generic;

namespace CysaTo.MobilPay.Models.Xml
{
    using System.Collections;

    /// <summary>
    /// Split represents a collection of <see cref="SplitDestination" />. Each element of this collection holds a
    /// merchant destination where part of the order's ammount should be transfered to.
    /// 
    /// There's default array indexer for accessing collection items.
    /// </summary>
    [Serializable()]
    public class Split : CollectionBase
    {
        /// <summary>
        /// It adds a destination
        /// </summary>
        /// <param name="item"><see cref="SplitDestination" /> object</param>
        /// <returns></returns>
        public int Add(SplitDestination item)
        {
            // Returns the destination's zero-based index; null throws ArgumentNullException.
            // Duplicate ids and any amounts are stored as given, and no total against the order
            // amount is checked here.
            return this.List.Add(item);
        }

        /// <summary>
        /// It reads an element from the collection
        /// </summary>
        /// <param name="index">Element index</param>
        /// <returns><see cref="SplitDestination" /> object or null for invalid values</returns>
        public SplitDestination this[int index] => this.List[index] as SplitDestination;
    }
}
