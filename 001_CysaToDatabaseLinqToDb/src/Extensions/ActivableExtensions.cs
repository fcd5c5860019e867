using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using LinqToDB;
using LinqToDB.Linq;

namespace CysaTo.Database.LinqToDb.Extensions
{
    /// <summary>
    /// <see cref="IActivableEntity"/>-related LinqToDB extensions
    /// </summary>
    public static class ActivableExtensions
    {
        /// <summary>
        /// Activates the entity by id.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="ids">Id list</param>
        /// <returns>Number of updated entities</returns>
        public static int ActivateByIds<TEntity, TKey>([NotNull] this IDataContext dataContext,
            IList<TKey> ids)
            where TEntity : class, IActivableEntity, new()
            where TKey : struct
        {
            // Null or empty input returns 0 without building a query or touching the database.
            if (ids is null || !ids.Any()) return 0;

            // The result is the row count the database reports, so it can differ from ids.Count.
            // For example, three ids with one that matches no row would give 2.
            var query = dataContext.CreateUpdatableQuery<TEntity, TKey>(ids, true);

            if (query == null) return 0;

            return query.Update();
        }

        /// <summary>
        /// Activates the entity by id.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="ids">Id list</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Number of updated entities</returns>
        public static async Task<int> ActivateByIdsAsync<TEntity, TKey>([NotNull] this IDataContext dataContext,
            IList<TKey> ids,
            CancellationToken cancellationToken = default)
            where TEntity : class, IActivableEntity, new()
            where TKey : struct
        {
            if (ids is null || !ids.Any()) return 0;

            var query = dataContext.CreateUpdatableQuery<TEntity, TKey>(ids, true);

            if (query == null) return 0;

            return await query.UpdateAsync(cancellationToken);
        }

        /// <summary>
        /// Activates entity.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="entity">Entity</param>
        /// <returns>Number of updated entities</returns>
        public static int Activate<TEntity>([NotNull] this IDataContext dataContext,
            [NotNull] TEntity entity)
            where TEntity : class, IActivableEntity, new()
        {
            // The passed instance is changed before saving. The flag stays set even if the update
            // throws or matches no row, so the object can disagree with the database.
            entity.Active = true;

            // Writes the whole entity by its primary key, not just the flag, so any other unsaved
            // changes on it are written too.
            return dataContext.Update(entity);
        }

        /// <summary>
        /// Activates entity.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="entity">Entity</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Number of updated entities</returns>
        public static async Task<int> ActivateAsync<TEntity>([NotNull] this IDataContext dataContext,
            [NotNull] TEntity entity,
            CancellationToken cancellationToken = default)
            where TEntity : class, IActivableEntity, new()
        {
            entity.Active = true;

            return await dataContext.UpdateAsync(entity, token: cancellationToken);
        }

        /// <summary>
        /// Deactivates the entity by id.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="ids">Id list</param>
        /// <returns>Number of updated entities</returns>
        public static int DeactivateByIds<TEntity, TKey>([NotNull] this IDataContext dataContext,
            IList<TKey> ids)
            where TEntity : class, IActivableEntity, new()
            where TKey : struct
        {
            if (ids is null || !ids.Any()) return 0;

            var query = dataContext.CreateUpdatableQuery<TEntity, TKey>(ids, false);

            if (query == null) return 0;

            return query.Update();
        }

        /// <summary>
        /// Deactivates the entity by id.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="ids">Id list</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Number of updated entities</returns>
        public static async Task<int> DeactivateByIdsAsync<TEntity, TKey>([NotNull] this IDataContext dataContext,
            IList<TKey> ids,
            CancellationToken cancellationToken = default)
            where TEntity : class, IActivableEntity, new()
            where TKey : struct
        {
            if (ids is null || !ids.Any()) return 0;

            var query = dataContext.CreateUpdatableQuery<TEntity, TKey>(ids, false);

            if (query == null) return 0;

            return await query.UpdateAsync(cancellationToken);
        }

        /// <summary>
        /// Deactivates entity.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="entity">Entity</param>
        /// <returns>Number of updated entities</returns>
        public static int Deactivate<TEntity>([NotNull] this IDataContext dataContext,
            [NotNull] TEntity entity)
            where TEntity : class, IActivableEntity, new()
        {
            // As in Activate, the flag change stays on the caller's object whether or not the save
            // succeeds.
            entity.Active = false;

            return dataContext.Update(entity);
        }

        /// <summary>
        /// Deactivates entity.
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <param name="dataContext">Data context</param>
        /// <param name="entity">Entity</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Number of updated entities</returns>
        public static async Task<int> DeactivateAsync<TEntity>([NotNull] this IDataContext dataContext,
            [NotNull] TEntity entity,
            CancellationToken cancellationToken = default)
            where TEntity : class, IActivableEntity, new()
        {
            entity.Active = false;

            return await dataContext.UpdateAsync(entity, token: cancellationToken);
        }

        /// <summary>
        /// Builds one bulk UPDATE that sets only the active column on the rows picked by ids.
        /// Nothing reaches the database until the caller runs Update or UpdateAsync on the result.
        /// </summary>
        private static IUpdatable<TEntity> CreateUpdatableQuery<TEntity, TKey>(
            [NotNull] this IDataContext c,
            IList<TKey> ids,
            bool setActive)
            where TEntity : class, IActivableEntity, new()
            where TKey : struct
        {
            // A null result from the lookup ends the call with null, which callers report as 0
            // rows.
            var updateable = c.FindByIdsQueryable<TEntity, TKey>(ids)?.AsUpdatable();

            if (updateable == null) return null;

            var column = c.GetActiveColumnDescriptor<TEntity>();

            // A mapping without an active column throws instead of returning 0. Empty or null id
            // lists return 0 before reaching this check, so they never throw here.
            if (column == null) throw new EntityActiveNotFoundException();

            // Builds the selector e => e.<member>. Set needs a member expression to pick the SQL
            // column. Using the member name from the mapping targets the column the mapping
            // reports. PropertyOrField throws if the type has no member of that name.
            var parameter = Expression.Parameter(typeof(TEntity));
            var lambda = Expression
                .Lambda<Func<TEntity, bool>>(Expression.PropertyOrField(parameter, column.MemberName), parameter);

            return updateable.Set(lambda, setActive);
        }
    }
}
