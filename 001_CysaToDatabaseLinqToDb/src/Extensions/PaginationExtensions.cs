/*
 * Pages an IQueryable into a PagedResult by taking the row count from the caller or a Count query,
 * rounding the page count up, then fetching one 1-based page with Skip and Take. The async variant
 * differs only in how it loads rows.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities;
using CysaTo.Database.Abstractions.Entities.Pagination;
using LinqToDB;

namespace CysaTo.Database.LinqToDb.Extensions
{
    public static class PaginationExtensions
    {
        public static PagedResult<TEntity> GetPaged<TEntity>(
            this IQueryable<TEntity> query,
            int page, int pageSize,
            int count = -1)
            where TEntity : class, IBaseEntity, new()
        {
            // A count of -1 runs Count on the query; any other value is used as given.
            var result = new PagedResult<TEntity>
            {
                CurrentPage = page,
                PageSize = pageSize,

                RowCount = count == -1 ? query.Count() : count
            };

            // Double division keeps the remainder for Ceiling: 45 rows at 10 per page gives 4.5,
            // so 5 pages.
            double pageCount = (double)result.RowCount / pageSize;
            result.PageCount = (int)Math.Ceiling(pageCount);

            // Page 3 of size 10 skips 20 rows.
            var skip = (page - 1) * pageSize;
            result.Results = query.Skip(skip).Take(pageSize).ToList();
            return result;
        }

        public static async Task<PagedResult<T>> GetPagedAsync<T>(this IQueryable<T> query,
            int page,
            int pageSize,
            int count = -1,
            CancellationToken cancellationToken = default)
            where T : class, IBaseEntity, new()
        {
            // The Count here still runs synchronously.
            var result = new PagedResult<T>
            {
                CurrentPage = page,
                PageSize = pageSize,

                RowCount = count == -1 ? query.Count() : count
            };

            double pageCount = (double)result.RowCount / pageSize;
            result.PageCount = (int)Math.Ceiling(pageCount);

            var skip = (page - 1) * pageSize;
            // Only this fetch is awaited and takes the token.
            result.Results = await query.Skip(skip).Take(pageSize).ToListAsync(cancellationToken);
            return result;
        }
    }
}
