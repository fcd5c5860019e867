/*
 * Anonymizes personal data in two ways: by ids, where it loads the matching rows and issues one
 * column-targeted update per row, or for a single in-memory entity, where it rewrites the entity's
 * properties and then saves the whole entity. Both ways first merge the caller's property list
 * through MergeAnonymizableProperties and throw when the merged list is empty. String values are
 * replaced through their Anonymize extension. A property declared as Cnp that holds a long gets
 * Cnp.GenerateAnonymousCnp(). Null values are left as they are, and every anonymized row also gets
 * AnonymizedAt stamped with the current time.
 */
using CysaTo.Database.Abstractions.Entities.Gdpr;
using CysaTo.Database.Abstractions.Exceptions;
using CysaTo.Common.Extensions;
using CysaTo.Common.Validators;
using LinqToDB;
using LinqToDB.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace CysaTo.Database.LinqToDb.Extensions
{
    public static class GdprExtensions
    {
        #region AnonymizeByIds

        /// <summary>
        /// Returns the sum of the row counts of the per-entity updates; for example, three ids that
        /// each match one row give 3, and ids that match nothing add nothing.
        /// </summary>
        public static int AnonymizeByIds<TEntity, TKey>(this IDataContext dataContext, IList<TKey> ids, IList<AnonymizableProperty> propertyNames)
            where TEntity : class, IAnonymizableEntity, new()
            where TKey : struct
        {
            // Null or empty ids return 0 before the property list is checked, so an empty property
            // list raises no exception on this path.
            if (ids == null || !ids.Any())
                return 0;

            // Throws when no anonymizable properties remain after merging, and this happens before
            // any query runs.
            var (query, mergedProperties) = GetMergedQueryable<TEntity, TKey>(dataContext, ids, propertyNames);

            if (query == null)
                return 0;

            int updatedRows = 0;
            // All matches are loaded first and each gets its own UPDATE, so the cost is one select
            // plus one round trip per entity.
            foreach (var entity in query.ToList())
            {
                var updatable = GetUpdatable(dataContext, entity, mergedProperties, true);

                updatedRows += updatable.Update();
            }

            return updatedRows;
        }

        /// <summary>
        /// Works like AnonymizeByIds, with the same checks and the same summed count; the token is
        /// passed to the load and to each update.
        /// </summary>
        public static async Task<int> AnonymizeByIdsAsync<TEntity, TKey>(this IDataContext dataContext, IList<TKey> ids, IList<AnonymizableProperty> propertyNames, CancellationToken cancellationToken = default)
            where TEntity : class, IAnonymizableEntity, new()
            where TKey : struct
        {
            if (ids == null || !ids.Any())
                return 0;

            var (query, mergedProperties) = GetMergedQueryable<TEntity, TKey>(dataContext, ids, propertyNames);

            if (query == null)
                return 0;

            int updatedRows = 0;
            foreach (var entity in await query.ToListAsync(cancellationToken).ConfigureAwait(false))
            {
                var updatable = GetUpdatable(dataContext, entity, mergedProperties, true);

                updatedRows += await updatable.UpdateAsync(cancellationToken).ConfigureAwait(false);
            }

            return updatedRows;
        }

        /// <summary>
        /// Merges the properties and builds the id query; a null query is passed through so that
        /// both callers can return 0.
        /// </summary>
        private static (IQueryable<TEntity>?, List<AnonymizableProperty>) GetMergedQueryable<TEntity, TKey>(this IDataContext c, IList<TKey> ids, IList<AnonymizableProperty> properties)
            where TEntity : class, IAnonymizableEntity, new()
            where TKey : struct
        {
            var mergedProperties = properties.MergeAnonymizableProperties<TEntity>();
            if (!mergedProperties.Any())
                throw new EntityNoAnonymizablePropertiesException();

            var query = c.FindByIdsQueryable<TEntity, TKey>(ids);
            if (query == null)
                return (null, mergedProperties);

            return (query!, mergedProperties);
        }
        #endregion

        #region Anonymize

        /// <summary>
        /// Changes the passed entity in memory before saving, so the caller's object keeps the
        /// anonymized values even if Update throws; returns the row count reported by Update for
        /// the whole entity.
        /// </summary>
        public static int Anonymize<TEntity>(this IDataContext dataContext, TEntity entity, IList<AnonymizableProperty> propertyNames)
         where TEntity : class, IAnonymizableEntity, new()
        {
            entity.AnonymizeEntity(propertyNames);
            return dataContext.Update(entity);
        }

        public static async Task<int> AnonymizeAsync<TEntity>(this IDataContext dataContext, TEntity entity, IList<AnonymizableProperty> propertyNames, CancellationToken cancellationToken = default)
            where TEntity : class, IAnonymizableEntity, new()
        {
            entity.AnonymizeEntity(propertyNames);
            return await dataContext.UpdateAsync(entity, token: cancellationToken).ConfigureAwait(false);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Builds an update that targets one row by its primary key and sets only the anonymized
        /// columns and AnonymizedAt, using values computed from the loaded entity.
        /// </summary>
        private static IUpdatable<TEntity> GetUpdatable<TEntity>(this IDataContext c, TEntity entityToAnonymize, List<AnonymizableProperty> properties, bool useUtcForAnonymize = true)
            where TEntity : class, IAnonymizableEntity, new()
        {
            var entityDescriptor = c.MappingSchema.GetEntityDescriptor(typeof(TEntity));

            // AnonymizedAt must be a mapped column, or EntityNoAnonymizablePropertiesException is
            // thrown.
            var anonymizedAtProp = entityDescriptor.Columns
                .FirstOrDefault(c => c.MemberName == nameof(IAnonymizableEntity.AnonymizedAt));

            if (anonymizedAtProp == null)
                throw new EntityNoAnonymizablePropertiesException();

            var entityDescriptor2 = c.GetPrimaryKeyColumnDescriptor<TEntity>(entityDescriptor);
            if (entityDescriptor2 == null)
                throw new EntityPrimaryKeyNotFoundException();

            // The key value is read by reflection on the runtime type, using the member name of
            // the mapped primary key column.
            var globalIdProperty = entityToAnonymize.GetType().GetProperty(entityDescriptor2.MemberName);
            if (globalIdProperty == null)
                throw new EntityPrimaryKeyNotFoundException();

            var globalIdValue = globalIdProperty.GetValue(entityToAnonymize);

            var updatable = c.FindByIdQueryable<TEntity>(globalIdValue)?.AsUpdatable();
            if (updatable == null)
                throw new EntityPrimaryKeyNotFoundException();

            var parameter = Expression.Parameter(typeof(TEntity));

            foreach (var anonymizableProperty in properties)
            {
                var columnDescriptor = entityDescriptor.Columns.FirstOrDefault(c => c.MemberName == anonymizableProperty.PropertyName);
                // Properties without a mapped column yield null here and are skipped, as are null
                // values, so a null is never overwritten.
                var currentValue = columnDescriptor?.MemberAccessor.GetValue(entityToAnonymize);

                if (currentValue != null)
                {
                    // The member is boxed to object so that one lambda type serves every column;
                    // the replacement value is then typed object as well.
                    var setter = Expression.Lambda<Func<TEntity, object>>(Expression.Convert(Expression.PropertyOrField(parameter, anonymizableProperty.PropertyName), typeof(object)), parameter);

                    if (anonymizableProperty.PropertyType == typeof(string))
                    {
                        if (currentValue is string currentValueString)
                        {
                            updatable = updatable.Set(setter, currentValueString.Anonymize());
                        }
                    }
                    else if (anonymizableProperty.PropertyType == typeof(Cnp) && currentValue is long)
                    {
                        updatable = updatable.Set(setter, Cnp.GenerateAnonymousCnp());
                    }
                }
            }

            // The AnonymizedAt member must be of type DateTime? for Expression.Lambda to build
            // this typed lambda; otherwise it throws.
            var anonymizedAtSetter = Expression.Lambda<Func<TEntity, DateTime?>>(Expression.PropertyOrField(parameter, anonymizedAtProp.MemberName), parameter);
            // The by-ids path passes true and stamps UTC, as the single-entity path does by default.
            updatable = updatable.Set(anonymizedAtSetter, useUtcForAnonymize ? DateTime.UtcNow : DateTime.Now);
            return updatable;
        }

        /// <summary>
        /// Rewrites the entity's properties in place through reflection; nothing is saved here.
        /// </summary>
        private static void AnonymizeEntity<TEntity>(this TEntity entityToAnonymize, IList<AnonymizableProperty> anonymizableProperties, bool useUtcForAnonymize = true)
            where TEntity : class, IAnonymizableEntity, new()
        {
            var mergedProperties = anonymizableProperties.MergeAnonymizableProperties<TEntity>();
            if (!mergedProperties.Any())
            {
                throw new EntityNoAnonymizablePropertiesException();
            }

            var entityType = entityToAnonymize.GetType();
            var anonymizeAtProp = entityType.GetProperty(nameof(IAnonymizableEntity.AnonymizedAt));

            if (anonymizeAtProp == null)
            {
                throw new EntityAnonymizedAtNotFoundException();
            }

            // The timestamp is set before the values, so it is stamped even when every listed
            // property is null or missing.
            anonymizeAtProp.SetValue(entityToAnonymize, useUtcForAnonymize ? DateTime.UtcNow : DateTime.Now);

            foreach (var anonymizableProperty in mergedProperties)
            {
                // Names with no matching public property on the runtime type are skipped silently.
                var foundProp = entityType.GetProperty(anonymizableProperty.PropertyName);
                if (foundProp == null)
                    continue;

                var currentValue = foundProp.GetValue(entityToAnonymize);

                if (currentValue == null)
                    continue;

                if (anonymizableProperty.PropertyType == typeof(string))
                {
                    if(currentValue is string currentValueString)
                    {
                        foundProp.SetValue(entityToAnonymize, currentValueString.Anonymize());
                    }
                    continue;
                }
                else if (anonymizableProperty.PropertyType == typeof(Cnp) && currentValue is long)
                {
                    // As in GetUpdatable, only long values of a property declared as Cnp are
                    // regenerated.
                    foundProp.SetValue(entityToAnonymize, Cnp.GenerateAnonymousCnp());
                    continue;
                }
            }
        }
        #endregion
    }
}
