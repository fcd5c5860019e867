using CysaTo.Database.Abstractions.Entities;
using LinqToDB;
using LinqToDB.Common;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using LinqToDB.Mapping;

namespace CysaTo.Database.LinqToDb.Extensions
{
    public static class UpdateWithEntityExtensions
    {
        /// <summary>
        /// Updates an entity in the database and returns the updated entity.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity to update.</typeparam>
        /// <param name="dc">The data context.</param>
        /// <param name="obj">The entity to update.</param>
        /// <returns>The updated entity.</returns>
        public static TEntity? UpdateWithEntity<TEntity>(this IDataContext dc, TEntity obj)
            where TEntity : class, IBaseEntity, new()
        {
            LinqToDbHelpers.NullGuard(dc, obj);

            var entityDescriptor = dc.MappingSchema.GetEntityDescriptor(typeof(TEntity));
            var parameter = Expression.Parameter(typeof(TEntity));

            // Throws when the mapping has no primary-key column. Every key column goes into the
            // read-back filter, so a composite key reads back the updated row itself.
            // Built before the update, so a key member that cannot be resolved throws before
            // anything is written.
            var keyFilter = LinqToDbHelpers.PrimaryKeyFilter(entityDescriptor, parameter, obj);

            // The count of affected rows. Zero means no stored row matched, and the method then
            // returns null without querying.
            var updated = dc.Update(obj);

            return updated == 0
                ? null
                : dc
                    .GetTable<TEntity>()
                    .Where(Expression.Lambda<Func<TEntity, bool>>(keyFilter, parameter))
                    .FirstOrDefault();
        }

        /// <summary>
        /// Same steps as UpdateWithEntity; the token is passed to both the update and the
        /// read-back.
        /// </summary>
        public static async Task<TEntity?> UpdateWithEntityAsync<TEntity>(
            this IDataContext dc,
            TEntity obj,
            CancellationToken cancellationToken = default
        ) where TEntity : class, IBaseEntity, new()
        {
            LinqToDbHelpers.NullGuard(dc, obj);

            var entityDescriptor = dc.MappingSchema.GetEntityDescriptor(typeof(TEntity));
            var parameter = Expression.Parameter(typeof(TEntity));

            var keyFilter = LinqToDbHelpers.PrimaryKeyFilter(entityDescriptor, parameter, obj);

            // Follows the library-wide setting for resuming on the captured context.
            var updated = await dc.UpdateAsync(obj, token: cancellationToken)
                .ConfigureAwait(Configuration.ContinueOnCapturedContext);

            return updated == 0
                ? null
                : await dc
                    .GetTable<TEntity>()
                    .Where(Expression.Lambda<Func<TEntity, bool>>(keyFilter, parameter))
                    .FirstOrDefaultAsync(cancellationToken)
                    .ConfigureAwait(Configuration.ContinueOnCapturedContext);
        }
    }
}
