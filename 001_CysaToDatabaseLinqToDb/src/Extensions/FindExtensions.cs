/*
 * Loads entities by primary key, one or many, by taking the query from FindByIdQueryable or
 * FindByIdsQueryable and executing it. A null id, or a null or empty id list, returns at once
 * without touching the database. A null query from the builders is treated as no match, giving
 * null or an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities;
using LinqToDB;

namespace CysaTo.Database.LinqToDb.Extensions;

    public static class FindExtensions
    {
        public static TEntity? FindById<TEntity>(this IDataContext dataContext, object id)
            where TEntity : class, IBaseEntity, new()
        {
            if (id == null)
            {
                return null;
            }

            var query = dataContext.FindByIdQueryable<TEntity>(id);
            // The null-conditional covers a builder that returns no query. FirstOrDefault yields
            // null when no row has the id.
            return query?.FirstOrDefault();
        }

        public static async Task<TEntity?> FindByIdAsync<TEntity>(this IDataContext dataContext, object id,
            CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            if (id == null)
            {
                return null;
            }
            var query = dataContext.FindByIdQueryable<TEntity>(id);
            return query == null ? null : await query.FirstOrDefaultAsync(cancellationToken);
        }
        
    public static IList<TEntity> FindByIds<TEntity, TKey>(this IDataContext dataContext, IList<TKey> ids)
        where TEntity : class, IBaseEntity, new()
        where TKey : struct
    {
        // Each empty result is a new List, so a caller may add to it without affecting other
        // calls.
        if (ids is null || ids.Count == 0)
        {
            return new List<TEntity>();
        }

        var query = dataContext.FindByIdsQueryable<TEntity, TKey>(ids);

        return query != null ? query.ToList() : new List<TEntity>();
    }
   

    /// <summary>
    /// Same contract as FindByIds, but ids is declared nullable and the list is materialised
    /// asynchronously.
    /// </summary>
    public static async Task<IList<TEntity>> FindByIdsAsync<TEntity, TKey>(this IDataContext dataContext, IList<TKey>? ids,
        CancellationToken cancellationToken = default)
        where TEntity : class, IBaseEntity, new()
        where TKey : struct
    {
        if (ids is null || ids.Count == 0)
        {
            return new List<TEntity>();
        }

        var query = dataContext.FindByIdsQueryable<TEntity, TKey>(ids);

        return query != null ? await query.ToListAsync(cancellationToken) : new List<TEntity>();
    }
}
