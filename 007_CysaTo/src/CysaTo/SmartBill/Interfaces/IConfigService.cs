/*
 * Asynchronous contract for reading the document series and taxes tied to a cif, each returned as
 * a list; the series type filter is optional.
 */
using CysaTo.SmartBill.Enums;
using CysaTo.SmartBill.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IConfigService
    {
        Task<IList<SeriesInfo>> GetSeriesAsync(string cif,
                                         SeriesType? seriesType = null);

        Task<IList<Tax>> GetTaxesAsync(string cif);
    }
}
