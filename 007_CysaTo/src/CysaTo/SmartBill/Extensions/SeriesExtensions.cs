using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Enums;
using CysaTo.SmartBill.Models;
using System;

namespace CysaTo.SmartBill.Extensions
{
    /// <summary>
    /// Provides extension methods for SeriesInfoDto to convert it to SeriesInfo.
    /// </summary>
    public static class SeriesExtensions
    {
        /// <summary>
        /// Converts a SeriesInfoDto object to a SeriesInfo object.
        /// </summary>
        /// <param name="seriesInfoDto">The SeriesInfoDto object to convert.</param>
        /// <returns>The converted SeriesInfo object.</returns>
        public static SeriesInfo ToSeriesInfo(this SeriesInfoDto seriesInfoDto)
        {
            // Type is parsed ignoring case, so "invoice" and "INVOICE" both give Invoice; a null
            // type throws NullReferenceException and an unknown one throws ArgumentException.
            return new SeriesInfo
            {
                Name = seriesInfoDto.Name,
                NextNumber = seriesInfoDto.NextNumber,
                Type = (SeriesType)Enum.Parse(typeof(SeriesType), seriesInfoDto.Type.ToUpper(), true)
            };
        }
    }
}
