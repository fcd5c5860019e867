/*
 * Performs an optimistic-concurrency update of a single entity through LINQ to DB. Both public
 * methods check their arguments and let BuildUpdatable compose an UPDATE. They run it
 * synchronously or asynchronously, then copy the newly generated stamp onto the in-memory entity.
 * The filter matches the primary key and the stamp value the entity was read with. For
 * soft-deletable entities it also requires DeletedAt to be null, so a row changed or deleted since
 * the read is left alone and the count is 0. The SET clause writes a new Guid stamp, the local
 * time as ModifiedAt where mapped, and the other eligible non-null columns.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities.Audit;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Linq;

namespace CysaTo.Database.LinqToDb.Extensions;

public static class ConcurrencyUpdateExtensions
{
        /// <summary>
        /// Returns the number of rows updated. A 0 means no row matched the key, stamp and
        /// soft-delete filter, and the caller must treat that as a conflict or a missing row.
        /// </summary>
        public static async Task<int> UpdateConcurrentAsync<TEntity>(this IDataContext dataContext, TEntity entity,
            CancellationToken cancellationToken = default) where TEntity : class, IConcurrentEntity, new()
        {
            LinqToDbHelpers.NullGuard(dataContext, entity);
            var (updatable, stamp) = BuildUpdatable(dataContext, entity);
            var result = await updatable.UpdateAsync(cancellationToken).ConfigureAwait(Configuration.ContinueOnCapturedContext);
            // Assigned after the update has run, whatever its count. With a count of 1 this equals
            // the value now stored in the row.
            entity.ConcurrencyStamp = stamp;
            return result;
        }

        /// <summary>
        /// Blocking counterpart of UpdateConcurrentAsync, with the same filter, SET clause and
        /// stamp write-back.
        /// </summary>
        public static int UpdateConcurrent<TEntity>(this IDataContext dataContext, TEntity entity)
            where TEntity : class, IConcurrentEntity, new()
        {
            LinqToDbHelpers.NullGuard(dataContext, entity);
            var (updatable, stamp) = BuildUpdatable(dataContext, entity);
            var result = updatable.Update();
            entity.ConcurrencyStamp = stamp;
            return result;
        }

        /// <summary>
        /// Returns the UPDATE unexecuted, together with the new stamp, so the caller can run it
        /// first and copy the stamp to the entity afterwards. Throws before any query is built when
        /// the mapping has no primary key or no concurrency-stamp column.
        /// </summary>
        private static (IUpdatable<TEntity> Updatable, Guid Stamp) BuildUpdatable<TEntity>(IDataContext c, TEntity entity)
            where TEntity : class, IConcurrentEntity, new()
        {
            var entityDescriptor = c.MappingSchema.GetEntityDescriptor(typeof(TEntity));
            var primaryKeyColumnDescriptor = LinqToDbHelpers.GetPrimaryKeyColumnDescriptor<TEntity>(c, entityDescriptor);
            if (primaryKeyColumnDescriptor == null)
            {
                throw new EntityPrimaryKeyNotFoundException();
            }
            var concurrencyStampColumnDescriptor = LinqToDbHelpers.GetConcurrencyStampColumnDescriptor<TEntity>(c, entityDescriptor);
            if (concurrencyStampColumnDescriptor == null)
            {
                throw new EntityConcurrencyStampNotFoundException();
            }
            var param = Expression.Parameter(typeof(TEntity));
            // Key and stamp are taken from the entity as it was read, so together they form the
            // optimistic-concurrency filter. Every key column is matched, so a composite key
            // updates only the entity's own row.
            var cv = concurrencyStampColumnDescriptor.MemberAccessor.GetValue(entity);
            var lambda1 = LinqToDbHelpers.PrimaryKeyFilter(entityDescriptor, param, entity);
            var lambda2 = Expression.Equal(Expression.PropertyOrField(param, concurrencyStampColumnDescriptor.MemberName),
                Expression.Constant(cv));
            Expression lambda = Expression.AndAlso(lambda1, lambda2);
            // Soft-deleted rows are excluded only when the entity implements ISoftDeleteEntity and
            // its mapping has a DeletedAt member. Otherwise the filter stays key plus stamp.
            if (entity is ISoftDeleteEntity)
            {
                var deletedAtColumnDescriptor = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == "DeletedAt");
                if (deletedAtColumnDescriptor != null)
                {
                    var lambda3 = Expression.Equal(Expression.PropertyOrField(param, deletedAtColumnDescriptor.MemberName),
                        Expression.Constant(null));
                    lambda = Expression.AndAlso(lambda, lambda3);
                }
            }
            var predicate = Expression.Lambda<Func<TEntity, bool>>(lambda, param);
            var queryable = c.GetTable<TEntity>().AsQueryable().Where(predicate);
            // A fresh Guid for each call. If two writers read the same stamp, only the first can
            // match, because its update replaces the stamp the second one filters on.
            var stamp = Guid.NewGuid();
            var p2 = Expression.Parameter(typeof(TEntity));
            IUpdatable<TEntity> updatable = queryable.Set(
                Expression.Lambda<Func<TEntity, Guid>>(Expression.Property(p2,
                    typeof(IConcurrentEntity).GetProperty(nameof(IConcurrentEntity.ConcurrencyStamp))!), p2), stamp);
            if (entity is IModifiedAtEntity)
            {
                var ma = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == "ModifiedAt");
                if (ma != null)
                {
                    // DateTime.Now is local time taken in the application, not the database clock.
                    updatable = updatable.Set(
                        Expression.Lambda<Func<TEntity, DateTime?>>(
                            Expression.Property(p2, typeof(IModifiedAtEntity).GetProperty(nameof(IModifiedAtEntity.ModifiedAt))!), p2),
                        DateTime.Now);
                }
            }
            // Copies the remaining columns; audit columns, the key, the stamp set above and
            // SkipOnUpdate columns keep their stored values.
            foreach (var columnDescriptor in entityDescriptor.Columns.Where(e => e.MemberName != "CreatedAt" &&
                                                                                 e.MemberName != Constants.ConcurrententityMemberName &&
                                                                                 e.MemberName != "ModifiedAt" &&
                                                                                 e.MemberName != "DeletedAt" &&
                                                                                 !e.IsPrimaryKey &&
                                                                                 e.SkipOnUpdate == false))
            {
                // Converting to object boxes value-type members, so one setter lambda shape fits
                // every column type.
                var setter = Expression.Lambda<Func<TEntity, object>>(
                    Expression.Convert(Expression.PropertyOrField(param, columnDescriptor.MemberName), typeof(object)), param);
                var value = columnDescriptor.MemberAccessor.GetValue(entity);
                // Null values are skipped, so setting a property to null never clears its column
                // through this method.
                if (value != null)
                {
                    updatable = updatable.Set(setter, value);
                }
            }
            return (updatable, stamp);
        }
}
