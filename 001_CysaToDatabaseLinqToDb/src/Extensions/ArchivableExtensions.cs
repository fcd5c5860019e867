/*
 * Sets or clears the ArchivedAt timestamp on archivable entities through a LinqToDB data context.
 * Single-entity methods stamp the passed object and save it with a normal row update. By-id
 * methods build one set-based UPDATE with GetUpdatableByIdsQuery: it filters rows by key through
 * LinqToDbHelpers, finds the mapped ArchivedAt column and builds a property lambda for Set.
 * Archiving passes the current time and unarchiving passes null. Every method returns the
 * affected-row count.
 */
namespace CysaTo.Database.LinqToDb.Extensions;

using System.Linq.Expressions;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using global::LinqToDB;
using global::LinqToDB.Linq;
using global::LinqToDB.Mapping;

public static class ArchivableExtensions
{
    public static int ArchiveByIds<TEntity, TKey>(this IDataContext dataContext,
        IList<TKey> ids,
        bool useUtc = true)
        where TKey : struct
        where TEntity : class, IArchivableEntity, new()
    {
        // A null or empty id list returns 0 without touching the database.
        if (ids == null || !ids.Any())
            return 0;

        // The timestamp is read once before the query is built, so every matched row gets the same
        // value; useUtc chooses UtcNow or local Now.
        var query = GetUpdatableByIdsQuery<TEntity, TKey>(dataContext, ids, useUtc ? DateTime.UtcNow : DateTime.Now);

        // A null query, meaning the helper produced nothing to update, counts as 0 rows.
        return query?.Update() ?? 0;
    }

    public static async Task<int> ArchiveByIdsAsync<TEntity, TKey>(
        this IDataContext dataContext,
        IList<TKey> ids,
        bool useUtc = true, CancellationToken cancellationToken = default)
        where TKey : struct
        where TEntity : class, IArchivableEntity, new()
    {
        if (ids == null || !ids.Any())
            return 0;

        var query = GetUpdatableByIdsQuery<TEntity, TKey>(dataContext, ids, useUtc ? DateTime.UtcNow : DateTime.Now);

        return query == null ? 0 : await query.UpdateAsync(cancellationToken);
    }
#nullable enable
    public static int Archive<TEntity>(
        this IDataContext dataContext,
        TEntity entity,
        bool useUtc = true)
        where TEntity : class, IArchivableEntity, new()
    {
        // The caller's entity is changed before the update, so its ArchivedAt stays set even if
        // Update throws. The whole entity is written, so other pending property changes are saved
        // too.
        entity.ArchivedAt = useUtc ? DateTime.UtcNow : DateTime.Now;

        return dataContext.Update(entity);
    }

    public static async Task<int> ArchiveAsync<TEntity>(
        this IDataContext dataContext,
        TEntity entity,
        bool useUtc = true, CancellationToken cancellationToken = default)
        where TEntity : class, IArchivableEntity, new()
    {
        entity.ArchivedAt = useUtc ? DateTime.UtcNow : DateTime.Now;

        return await dataContext.UpdateAsync(entity, token: cancellationToken);
    }

    public static int UnarchiveByIds<TEntity, TKey>(
        this IDataContext dataContext,
        IList<TKey> ids)
        where TKey : struct
        where TEntity : class, IArchivableEntity, new()
    {
        if (ids == null || !ids.Any())
            return 0;

        // Passing null as the value writes NULL into ArchivedAt for every matching row.
        var query = GetUpdatableByIdsQuery<TEntity, TKey>(dataContext, ids, null);

        return query?.Update() ?? 0;
    }


    public static async Task<int> UnarchiveByIdsAsync<TEntity, TKey>(
        this IDataContext dataContext,
        IList<TKey> ids,
        CancellationToken cancellationToken = default)
        where TKey : struct
        where TEntity : class, IArchivableEntity, new()
    {
        if (ids == null || !ids.Any())
            return 0;

        var query = GetUpdatableByIdsQuery<TEntity, TKey>(dataContext, ids, null);

        return query == null ? 0 : await query.UpdateAsync(cancellationToken);
    }

    public static int Unarchive<TEntity>(
        this IDataContext dataContext,
        TEntity entity) where TEntity : class,
        IArchivableEntity, new()
    {
        // Clearing to null marks the entity as not archived; the full entity is then updated like
        // in Archive.
        entity.ArchivedAt = null;

        return dataContext.Update(entity);
    }

    public static async Task<int> UnarchiveAsync<TEntity>(
        this IDataContext dataContext,
        TEntity entity,
        CancellationToken cancellationToken = default) where TEntity : class,
        IArchivableEntity, new()
    {
        entity.ArchivedAt = null;

        return await dataContext.UpdateAsync(entity, token: cancellationToken);
    }
#nullable disable
    private static IUpdatable<TEntity> GetUpdatableByIdsQuery<TEntity, TKey>(IDataContext c, IList<TKey> ids,
        DateTime? nullableDateTime)
        where TKey : struct
        where TEntity : class, IArchivableEntity, new()
    {
        // A null result from the helper, or from AsUpdatable, is returned as null, and callers
        // turn that into 0.
        var updatable = LinqToDbHelpers.FindByIdsQueryable<TEntity, TKey>(c, ids)?.AsUpdatable();

        if (updatable == null) return null;

        // The column comes from the mapping. A missing ArchivedAt mapping throws
        // EntityArchivedAtNotFoundException rather than skipping silently.
        var column = LinqToDbHelpers.GetArchivedAtColumnDescriptor<TEntity>(c, null);

        if (column == null) throw new EntityArchivedAtNotFoundException();

        // Builds x => x.MemberName typed as DateTime? so Set can translate it into the SET clause.
        // The member must be DateTime?, otherwise Expression.Lambda throws.
        var type = Expression.Parameter(typeof(TEntity));
        var exp = Expression.Lambda<Func<TEntity, DateTime?>>(
            Expression.PropertyOrField(type, column.MemberName), type);

        return updatable.Set(exp, nullableDateTime);
    }
}
