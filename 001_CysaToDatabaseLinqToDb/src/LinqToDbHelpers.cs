/*
 * Extension helpers that read LinqToDB mapping metadata to find the columns behind the shared
 * entity interfaces (primary key, concurrency stamp, soft delete, archive, activity, audit and
 * GDPR fields), and that build expression-tree filters on primary keys. Each column lookup takes
 * an optional EntityDescriptor; when none is given it is read from the context's MappingSchema, so
 * a caller that already holds one can pass it on, as the find methods do. The find methods resolve
 * the single primary-key column, build a typed predicate by hand and apply it to GetTable,
 * returning an unexecuted query. PrimaryKeyFilter does the same for every key column of a given
 * entity instance.
 */
#region

using System.Linq.Expressions;
using System.Reflection;

using CysaTo.Database.Abstractions.Entities;
using CysaTo.Database.Abstractions.Entities.Audit;
using CysaTo.Database.Abstractions.Entities.Gdpr;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;

using LinqToDB;
using LinqToDB.Mapping;

#endregion

namespace CysaTo.Database.LinqToDb;

/// <summary>
/// All members are static extension or helper methods with no shared state, so they can be called
/// in any order.
/// </summary>
public static class LinqToDbHelpers
{
    public static IList<ColumnDescriptor> GetPrimaryKeyColumnsDescriptors<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IBaseEntity, new()
    {
        // A supplied descriptor is used as is and is not checked against TEntity, so passing
        // another type's descriptor yields that type's columns.
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pks = entityDescriptor.Columns.Where(c => c.IsPrimaryKey).ToList();

        // Returns null rather than an empty list when no column is marked as primary key;
        // FindByIdQueryable and FindByIdsQueryable test for null, not for Count == 0.
        return pks.Count == 0 ? null : pks;
    }

    public static ColumnDescriptor GetPrimaryKeyColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IBaseEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        // With a composite key this returns only the first key column in descriptor order, and
        // null when the mapping has no key.
        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.IsPrimaryKey);

        return pk;
    }

    public static ColumnDescriptor GetPrimaryKeyColumnDescriptor<TEntity, TKey>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IPrimaryKeyEntity<TKey>, new()
        where TKey : struct
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        // Both conditions must hold: with a composite key the column mapped to the Id member is
        // returned, and if Id exists but is not marked as primary key the result is null.
        var pk = entityDescriptor.Columns.FirstOrDefault(c
            => c.IsPrimaryKey &&
               c.MemberName == nameof(IPrimaryKeyEntity<TKey>.Id)
        );

        return pk;
    }

    public static ColumnDescriptor GetConcurrencyStampColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IConcurrentEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        // Matches by CLR member name, not database column name, so a ConcurrencyStamp property
        // mapped to a differently named column is still found; null when the member is not mapped.
        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IConcurrentEntity.ConcurrencyStamp));

        return pk;
    }

    public static ColumnDescriptor GetDeletedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, ISoftDeleteEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        // Same member-name lookup as above; each of the following getters returns null when its
        // member is not part of the mapping.
        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(ISoftDeleteEntity.DeletedAt));

        return pk;
    }

    public static ColumnDescriptor GetArchivedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IArchivableEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IArchivableEntity.ArchivedAt));

        return pk;
    }

    public static ColumnDescriptor GetActiveColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IActivableEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IActivableEntity.Active));

        return pk;
    }

    public static ColumnDescriptor GetCreatedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, ICreatedAtEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(ICreatedAtEntity.CreatedAt));

        return pk;
    }

    public static ColumnDescriptor GetModifiedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IModifiedAtEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IModifiedAtEntity.ModifiedAt));

        return pk;
    }

    public static ColumnDescriptor GetCreatedByColumnDescriptor<TEntity, TUserKey>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, ICreatedByEntity<TUserKey>, new()
        where TUserKey : struct
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        // TUserKey only satisfies the interface constraint; the lookup itself depends on the
        // member name alone.
        var pk = entityDescriptor.Columns.FirstOrDefault(c
            => c.MemberName == nameof(ICreatedByEntity<TUserKey>.CreatedBy)
        );

        return pk;
    }

    public static ColumnDescriptor GetUpdatedByColumnDescriptor<TEntity, TUserKey>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IUpdatedByEntity<TUserKey>, new()
        where TUserKey : struct
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IUpdatedByEntity<TUserKey>.UpdatedBy));

        return pk;
    }

    public static ColumnDescriptor GetAnonymizedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IAnonymizableEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IAnonymizableEntity.AnonymizedAt));

        return pk;
    }

    public static ColumnDescriptor GetGdprAcceptedAtColumnDescriptor<TEntity>(
        this IDataContext dataContext,
        EntityDescriptor entityDescriptor = null
    )
        where TEntity : class, IGdprAcceptedAtEntity, new()
    {
        entityDescriptor ??= dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pk = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == nameof(IGdprAcceptedAtEntity.GdprAcceptedAt));

        return pk;
    }

    public static IQueryable<TEntity> FindByIdQueryable<TEntity>(this IDataContext dataContext, object id)
        where TEntity : class, IBaseEntity, new()
    {
        // A null id yields a null query, not an empty one, so callers must check the result before
        // enumerating it.
        if (id == null)
        {
            return null;
        }

        var entityDescriptor = dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pks = dataContext.GetPrimaryKeyColumnsDescriptors<TEntity>(entityDescriptor);

        if (pks == null)
        {
            throw new EntityPrimaryKeyNotFoundException();
        }

        // Composite keys are rejected because a single id value cannot fill more than one column.
        if (pks.Count > 1)
        {
            throw new EntityPrimaryKeyNotFoundException("Find method must have only one primary key");
        }

        var parameter = Expression.Parameter(typeof(TEntity));

        // The constant keeps the runtime type of id and is converted to the key member's type. For
        // example, id boxed as int 5 with a long key gives entity.Key == (long)5; a value that
        // cannot be converted makes Expression.Convert throw.
        var predicate = Expression.Lambda<Func<TEntity, bool>>(
            Expression.Equal(
                Expression.PropertyOrField(parameter, pks.First().MemberName),
                Expression.Convert(Expression.Constant(id), pks.First().MemberType)
            ),
            parameter
        );

        // The query is deferred; no database call happens until the caller enumerates or
        // materialises it.
        return dataContext.GetTable<TEntity>().Where(predicate);
    }

    public static IQueryable<TEntity> FindByIdsQueryable<TEntity, TKey>(
        this IDataContext dataContext,
        IList<TKey> ids
    )
        where TEntity : class, IBaseEntity, new()
        where TKey : struct
    {
        // Both a null list and an empty list return null instead of a query that matches nothing.
        if (ids == null || ids.Count == 0)
        {
            return null;
        }

        var entityDescriptor = dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));

        var pks = dataContext.GetPrimaryKeyColumnsDescriptors<TEntity>(entityDescriptor);

        if (pks == null)
        {
            throw new EntityPrimaryKeyNotFoundException();
        }

        if (pks.Count > 1)
        {
            throw new EntityPrimaryKeyNotFoundException("Find method must have only one primary key");
        }

        var parameterIds = Expression.Parameter(typeof(IList<TKey>));

        // This lambda is never compiled or run; it exists only so its body's MethodInfo for
        // ICollection<TKey>.Contains can be taken, and the default(TKey) argument only makes the
        // call well-formed.
        var lambdaIds = Expression.Lambda<Func<IList<TKey>, bool>>(
            Expression.Call(Expression.Constant(ids),
                typeof(ICollection<TKey>).GetMethod("Contains", new[] { typeof(TKey) }),
                Expression.Constant(default(TKey))
            ),
            parameterIds
        );

        // Casting Body as MethodCallExpression yields null for any other node type, which the null
        // check below turns into a MissingMethodException.
        var methodAnyOrAll = lambdaIds.Body as MethodCallExpression;

        var method = methodAnyOrAll?.Method;

        if (method == null)
        {
            throw new MissingMethodException();
        }

        var parameter = Expression.Parameter(typeof(TEntity));

        // Builds entity => ids.Contains(entity.Key) with the list embedded as a constant typed
        // IList<TKey>, so an array passed as the list is translated like any other list. The key
        // member must be a property whose type is exactly TKey, because no conversion is inserted.
        // For example, a long? key with TKey = long makes Expression.Call throw.
        var predicate = Expression.Lambda<Func<TEntity, bool>>(
            Expression.Call(Expression.Constant(ids, typeof(IList<TKey>)),
                method,
                Expression.Property(parameter, pks.First().MemberName)
            ),
            parameter
        );

        return dataContext.GetTable<TEntity>().Where(predicate);
    }

    /// <summary>
    /// Builds entity.Key1 == value1 && entity.Key2 == value2 over every primary-key column, with
    /// the values read from the given entity, so a composite key matches only that entity's row.
    /// Aggregate throws when the mapping has no primary-key column.
    /// </summary>
    internal static Expression PrimaryKeyFilter<TEntity>(EntityDescriptor entityDescriptor, ParameterExpression parameter, TEntity entity)
    {
        return entityDescriptor.Columns
            .Where(c => c.IsPrimaryKey)
            .Select(c => (Expression)Expression.Equal(Expression.PropertyOrField(parameter, c.MemberName),
                Expression.Constant(c.MemberAccessor.GetValue(entity))))
            .Aggregate(Expression.AndAlso);
    }

    /// <summary>
    /// Throws ArgumentNullException when either the context or the entity is null; the exception's
    /// parameter name is the text given here, not the argument's name.
    /// </summary>
    public static void NullGuard<TEntity>(IDataContext dc, TEntity obj)
        where TEntity : class, IBaseEntity, new()
    {
        if (dc == null)
        {
            throw new ArgumentNullException("Data Access Context");
        }

        if (obj == null)
        {
            // nameof(TEntity) evaluates to the literal "TEntity", not to the concrete entity
            // type's name.
            throw new ArgumentNullException(nameof(TEntity));
        }
    }
}
